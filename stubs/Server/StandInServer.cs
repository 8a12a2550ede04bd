// Stand-in of the operator's game server and of the PIX payment service (not the real ones):
// the endpoints the program calls, and the operator's own calls under operator/.
using System.IO.Compression;

namespace StandIn.Server;

public static class StandInServer
{
    public static WebApplication Build(string[] args, string dataFile = null)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.SetMinimumLevel(LogLevel.Warning).AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);
        var app = builder.Build();
        dataFile ??= app.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "data.json");
        var s = new State(dataFile);
        var gate = new SemaphoreSlim(1, 1);

        // One request at a time; every request but the operator's is recorded.
        app.Use(async (ctx, next) =>
        {
            await gate.WaitAsync();
            try
            {
                var path = ctx.Request.Path.Value.TrimStart('/');
                if (!path.StartsWith("operator/"))
                {
                    if (ctx.Request.HasFormContentType)
                    {
                        var form = await ctx.Request.ReadFormAsync();
                        s.Calls.Add(path + " " + string.Join("&", form.Select(kv => kv.Key + "=" + Uri.EscapeDataString(kv.Value.ToString()))));
                    }
                    else s.Calls.Add(path + ctx.Request.QueryString.Value);
                }
                await next();
            }
            finally { gate.Release(); }
        });

        MapGame(app, s);
        MapPix(app, s);
        MapOperator(app, s);
        return app;
    }

    static string Q(HttpRequest r, string key) => r.Query[key].ToString();

    static IResult Text(string text) => Results.Text(text);

    static void MapGame(WebApplication app, State s)
    {
        app.MapGet("/verificar_parametros.php", (HttpRequest r) => Text(s.Find(Q(r, "idprod"))?.Row() ?? "NA#"));

        app.MapGet("/verificar_status.php", (HttpRequest r) =>
            Text((s.Find(Q(r, "idprod"))?.Status ?? "OFF") + "#" + s.Version));

        app.MapGet("/verificar_realtime.php", (HttpRequest r) =>
        {
            var d = s.Find(Q(r, "idprod"));
            if (d == null) return Text("SC#OFF#0#0");
            string credit = "SC";
            if (d.Status == "ON" && d.Credits.Count > 0)
            {
                int c = d.Credits.Dequeue();
                credit = c.ToString();
                d.Transactions.Add(c == -7 ? (2, "PAGAMENTO REMOTO") : (1, State.Money(c)));
            }
            return Text($"{credit}#{d.Status}#0#{d.Destrava}");
        });

        app.MapGet("/travar_acumulado.php", (HttpRequest r) =>
        {
            if (s.Find(Q(r, "idprod")) is { } d) d.Destrava = 0;
            return Text("OK");
        });

        app.MapGet("/travar_bonus_bau.php", (HttpRequest r) =>
        {
            if (s.Find(Q(r, "idprod")) is { } d) d.BonusStatus = 0;
            return Text("OK");
        });

        app.MapGet("/sendleiturarealtime.php", (HttpRequest r) =>
        {
            var id = Q(r, "idprod");
            if (s.Find(id) is { } d)
            {
                d.Entrada = int.TryParse(Q(r, "entrada"), out var e) ? e : d.Entrada;
                d.Saida = int.TryParse(Q(r, "saida"), out var o) ? o : d.Saida;
            }
            s.Record(id, "leitura", $"entrada={Q(r, "entrada")}&saida={Q(r, "saida")}&entrada_virtual={Q(r, "entrada_virtual")}&saida_virtual={Q(r, "saida_virtual")}");
            return Text("OK#");
        });

        app.MapGet("/sendleiturarealtime_dbsync.php", (HttpRequest r) =>
        {
            s.Record(Q(r, "idprod"), "dbsync", $"creditos={Q(r, "creditos")}&apostado={Q(r, "apostado")}&premiado={Q(r, "premiado")}");
            return Text("OK#");
        });

        app.MapPost("/add_crashlog.php", async (HttpRequest r) =>
        {
            var f = await r.ReadFormAsync();
            s.Record(f["idprod"], "crashlog", $"platform={f["platform"]}&version={f["version"]}&text={Uri.EscapeDataString(f["text"].ToString())}");
            return Text("OK");
        });

        // V: login or password empty; NC: wrong login/password, or a user without pontos; C#ponto#...
        app.MapGet("/verificausernew.php", (HttpRequest r) =>
        {
            string login = Q(r, "login"), passwd = Q(r, "passwd");
            if (login == "" || passwd == "") return Text("V");
            var u = s.Users.FirstOrDefault(u => u.Login == login && u.Password == passwd);
            if (u == null || u.Pontos.Count == 0) return Text("NC");
            return Text("C#" + string.Join('#', u.Pontos.Select(p => p.Name)));
        });

        // C: newly registered; U#entrada#saida (whole units): the device was already registered.
        app.MapGet("/cadastrar.php", (HttpRequest r) =>
        {
            string id = Q(r, "idprod"), dono = Q(r, "dono"), ponto = Q(r, "ponto");
            var u = s.Users.FirstOrDefault(u => u.Login == dono);
            if (u == null || !u.Pontos.Any(p => p.Name == ponto)) return Text("NC");
            if (s.Find(id) is { } d) return Text($"U#{d.Entrada / 100}#{d.Saida / 100}");
            s.Register(id, dono, ponto);
            return Text("C");
        });

        // V: empty; NC: wrong ponto/password; C#owner: newly registered; U#entrada#saida: known device.
        app.MapGet("/cadastrar_webgl.php", (HttpRequest r) =>
        {
            string id = Q(r, "idprod"), idponto = Q(r, "idponto"), passwd = Q(r, "passwd");
            if (id == "" || idponto == "" || passwd == "") return Text("V");
            var owner = s.Users.FirstOrDefault(u => u.Pontos.Any(p => (p.Id == idponto || p.Name == idponto) && p.Password == passwd));
            if (owner == null) return Text("NC");
            if (s.Find(id) is { } d) return Text($"U#{d.Entrada / 100}#{d.Saida / 100}");
            s.Register(id, owner.Login, owner.Pontos.First(p => p.Id == idponto || p.Name == idponto).Name);
            return Text("C#" + owner.Login);
        });

        app.MapPost("/add_usuario.php", async (HttpRequest r) =>
        {
            var f = await r.ReadFormAsync();
            string nome = f["nome"], cpf = f["cpf"], email = f["email"], senha = f["senha"];
            if (string.IsNullOrEmpty(nome) || string.IsNullOrEmpty(cpf) || string.IsNullOrEmpty(email) || string.IsNullOrEmpty(senha))
                return Text("Todos os campos são obrigatórios!#");
            if (senha != f["repita_senha"]) return Text("As senhas não conferem!#");
            if (s.Users.Any(u => u.Cpf == cpf || u.Login == cpf)) return Text("CPF já cadastrado!#");
            if (s.Users.Any(u => u.Email == email)) return Text("E-mail já cadastrado!#");
            s.Users.Add(new User { Login = cpf, Password = senha, Name = nome, Cpf = cpf, Email = email, PixKey = f["chavepix"] });
            return Text("Cadastro realizado com sucesso!#" + s.Users.Count);
        });

        // A prepaid code is used once: its amount is queued as credit for the device.
        app.MapGet("/busca_pre_pago.php", (HttpRequest r) =>
        {
            var code = Q(r, "codigo_pre");
            if (!s.Prepaid.Remove(code, out var amount)) return Text("null");
            s.Find(Q(r, "idprod"))?.Credits.Enqueue(amount);
            return Text(amount.ToString());
        });

        // tipo 1: entries, tipo 2: exits; the last ten, newest first; NULL when none.
        app.MapGet("/pesquisaUltimasTransacoes.php", (HttpRequest r) =>
        {
            int tipo = Q(r, "tipo") == "2" ? 2 : 1;
            var list = s.Find(Q(r, "idprod"))?.Transactions.Where(t => t.Tipo == tipo).Select(t => t.Text).Reverse().Take(10).ToList();
            return Text(list is { Count: > 0 } ? string.Join('#', list) : "NULL");
        });
    }

    static void MapPix(WebApplication app, State s)
    {
        app.MapPost("/pix/gerar-pix", async (HttpRequest r) =>
        {
            var f = await r.ReadFormAsync();
            var id = "pix" + (s.Deposits.Count + 1);
            s.Deposits[id] = (f["idprod"], f["valor"], false);
            return Results.Json(new { @object = "pix", id, status = "PENDING" });
        });

        app.MapPost("/pix/gerar-qrcode", async (HttpRequest r) =>
        {
            var id = (await r.ReadFormAsync())["id"].ToString();
            if (!s.Deposits.TryGetValue(id, out var dep)) return Results.NotFound(new { @object = "error", id });
            var payload = $"PIX-STANDIN:{id}:{dep.Device}:{dep.Valor}";
            // The image is a fixed blank white 8 x 8 PNG and the payload is a plain text string,
            // unlike a real PIX service, which returns a scannable QR code of a PIX copy-and-paste
            // code.
            return Results.Json(new { @object = "qrcode", id, payload, encodedImage = Convert.ToBase64String(BlankPng(8)) });
        });

        // The caller treats any HTTP error as "not paid": 402 unless the operator marked it paid.
        app.MapPost("/pix/transfere-pix", async (HttpRequest r) =>
        {
            var f = await r.ReadFormAsync();
            string cpf = f["cpf"], value = f["value"];
            if (!s.PixPaid.Contains(cpf))
                return Results.Json(new { @object = "transfer", status = "UNPAID" }, statusCode: 402);
            s.Find(cpf)?.Transactions.Add((2, State.Money(State.ParseAmount(value))));
            return Results.Json(new { @object = "transfer", status = "PAID", value });
        });
    }

    static void MapOperator(WebApplication app, State s)
    {
        app.MapPost("/operator/device", (HttpRequest r) =>
        {
            var id = Q(r, "id");
            var d = s.Find(id) ?? s.Register(id, "", "");
            d.Status = Q(r, "status") == "OFF" ? "OFF" : "ON";
            return Text("OK");
        });

        app.MapPost("/operator/credit", (HttpRequest r) =>
        {
            if (s.Find(Q(r, "id")) is not { } d || !int.TryParse(Q(r, "amount"), out var n)) return Results.Text("NA", statusCode: 404);
            d.Credits.Enqueue(n);
            return Text("OK");
        });

        app.MapPost("/operator/destrava", (HttpRequest r) =>
        {
            if (s.Find(Q(r, "id")) is not { } d || !int.TryParse(Q(r, "value"), out var n)) return Results.Text("NA", statusCode: 404);
            d.Destrava = n;
            return Text("OK");
        });

        app.MapPost("/operator/bonus", (HttpRequest r) =>
        {
            if (s.Find(Q(r, "id")) is not { } d || !int.TryParse(Q(r, "status"), out var n)) return Results.Text("NA", statusCode: 404);
            d.BonusStatus = n;
            return Text("OK");
        });

        // Marks PIX paid for an id as the PIX screen sends it (cpf and idprod: the username): its
        // transfers are paid, and its pending deposits are queued as credit for a device of that id.
        app.MapPost("/operator/pix/paid", (HttpRequest r) =>
        {
            var id = Q(r, "id");
            s.PixPaid.Add(id);
            foreach (var (key, dep) in s.Deposits.Where(kv => kv.Value.Device == id && !kv.Value.Paid).ToList())
            {
                s.Find(id)?.Credits.Enqueue((int)State.ParseAmount(dep.Valor));
                s.Deposits[key] = dep with { Paid = true };
            }
            return Text("OK");
        });

        app.MapGet("/operator/calls", () => Text(string.Join('\n', s.Calls)));

        app.MapGet("/operator/readings", (HttpRequest r) =>
            Text(string.Join('\n', s.Records.GetValueOrDefault(Q(r, "id")) ?? new List<string>())));
    }

    // A blank white PNG of size x size pixels (8-bit greyscale).
    static byte[] BlankPng(int size)
    {
        var raw = new byte[size * (size + 1)];
        for (int i = 0; i < raw.Length; i++) raw[i] = (byte)(i % (size + 1) == 0 ? 0 : 255);
        var zipped = new MemoryStream();
        using (var z = new ZLibStream(zipped, CompressionLevel.Optimal)) z.Write(raw);
        var header = new byte[13];
        header[3] = (byte)size; header[7] = (byte)size; header[8] = 8; // width, height, bit depth; colour type 0
        var png = new MemoryStream();
        png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        Chunk(png, "IHDR", header);
        Chunk(png, "IDAT", zipped.ToArray());
        Chunk(png, "IEND", Array.Empty<byte>());
        return png.ToArray();
    }

    static void Chunk(Stream png, string type, byte[] data)
    {
        var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
        png.Write(BigEndian((uint)data.Length));
        png.Write(body);
        uint crc = 0xFFFFFFFF;
        foreach (var b in body)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
        }
        png.Write(BigEndian(~crc));
    }

    static byte[] BigEndian(uint v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
}
