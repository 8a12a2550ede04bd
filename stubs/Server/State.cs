// Stand-in of the operator's game server (not the real one): the state it keeps in memory,
// seeded from data.json.
using System.Globalization;
using System.Text.Json;

namespace StandIn.Server;

public class Ponto
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string Password { get; set; }
}

public class User
{
    public string Login { get; set; }
    public string Password { get; set; }
    public string Name { get; set; }
    public string Cpf { get; set; }
    public string Email { get; set; }
    public string PixKey { get; set; }
    public List<Ponto> Pontos { get; set; } = new();
}

public class Device
{
    public string Id { get; set; }
    public string Owner { get; set; }
    public string Ponto { get; set; }
    public string Status { get; set; } = "ON";
    public string Params { get; set; }          // the '#'-separated row; null: no parameters
    public int Destrava { get; set; }           // row field 13
    public int BonusStatus { get; set; }        // row field 62
    public int Entrada { get; set; }            // cents, from the last reading
    public int Saida { get; set; }
    public Queue<int> Credits { get; } = new();
    public List<(int Tipo, string Text)> Transactions { get; } = new();

    public string Row()
    {
        if (Params == null) return "NA#";
        var f = Params.Split('#');
        if (f.Length <= 62) return Params;   // a row the operator left short is sent as it is
        f[13] = Destrava.ToString();
        f[62] = BonusStatus.ToString();
        return string.Join('#', f);
    }
}

public class SeedData
{
    public string Version { get; set; } = "1.0";
    public string DefaultParams { get; set; }
    public List<User> Users { get; set; } = new();
    public List<Device> Devices { get; set; } = new();
    public Dictionary<string, int> Prepaid { get; set; } = new();
}

public class State
{
    public string Version;
    public string DefaultParams;
    public List<User> Users;
    public Dictionary<string, Device> Devices = new();
    public Dictionary<string, int> Prepaid;
    public List<string> Calls = new();
    public Dictionary<string, List<string>> Records = new();
    public Dictionary<string, (string Device, string Valor, bool Paid)> Deposits = new();
    public HashSet<string> PixPaid = new();

    public State(string dataFile)
    {
        var seed = JsonSerializer.Deserialize<SeedData>(File.ReadAllText(dataFile),
            new JsonSerializerOptions(JsonSerializerDefaults.Web));
        Version = seed.Version;
        DefaultParams = seed.DefaultParams;
        Users = seed.Users;
        Prepaid = seed.Prepaid;
        foreach (var d in seed.Devices)
        {
            if (d.Params != null && d.Params.Split('#').Length > 62)
            {
                var f = d.Params.Split('#');
                d.Destrava = int.Parse(f[13]);
                d.BonusStatus = int.Parse(f[62]);
            }
            Devices[d.Id] = d;
        }
    }

    public Device Find(string id) => id != null && Devices.TryGetValue(id, out var d) ? d : null;

    public Device Register(string id, string owner, string ponto)
    {
        var d = new Device { Id = id, Owner = owner, Ponto = ponto, Params = DefaultParams };
        Devices[id] = d;
        return d;
    }

    // Kind "crashlog" keeps every entry; other kinds keep only the last one.
    public void Record(string id, string kind, string text)
    {
        if (!Records.TryGetValue(id ?? "", out var list)) Records[id ?? ""] = list = new();
        if (kind != "crashlog") list.RemoveAll(l => l.StartsWith(kind + " "));
        list.Add(kind + " " + text);
    }

    public static string Money(decimal v) => "R$ " + v.ToString("0.00", CultureInfo.InvariantCulture).Replace('.', ',');

    public static decimal ParseAmount(string s) =>
        decimal.TryParse((s ?? "").Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out var v) ? v : 0;
}
