// Starts the server stand-in in this process and the program through the player's host, as a
// user does with `dotnet run`: the tests type the same commands.
using System.Net.Http;
using Microsoft.Extensions.DependencyInjection;
using StandIn.Server;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public sealed class Harness : IDisposable
{
    static readonly HttpClient http = new HttpClient();
    readonly Microsoft.AspNetCore.Builder.WebApplication server;
    readonly string prefs = Path.GetTempFileName();
    public readonly string Address;
    public readonly List<string> Logs = new List<string>();
    public Host Host;

    public Harness(string prefsJson = "{}", string version = "1.0", string address = null)
    {
        server = StandInServer.Build(new[] { "--urls", "http://127.0.0.1:0" });
        server.StartAsync().Wait();
        Address = server.Services.GetRequiredService<Microsoft.AspNetCore.Hosting.Server.IServer>().Features.Get<Microsoft.AspNetCore.Hosting.Server.Features.IServerAddressesFeature>().Addresses.First() + "/";
        File.WriteAllText(prefs, prefsJson);
        Runtime.LogWriter = null;
        Host = new Host(new Settings { Server = address ?? Address, Prefs = prefs, Version = version });
        Host.Start();
        Application.logMessageReceived += (text, stack, type) => Logs.Add(type + ": " + text);
    }

    /// <summary>Types the commands, one a line; returns what they printed.</summary>
    public string Type(params string[] commands) { return string.Concat(commands.Select(Host.Execute)); }

    public string Show() { return Host.Show(); }

    public string ActiveScene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

    /// <summary>The operator's side of the server stand-in.</summary>
    public string Operator(string call, bool post = true)
    {
        var url = Address + "operator/" + call;
        var response = post ? http.PostAsync(url, null).Result : http.GetAsync(url).Result;
        return response.Content.ReadAsStringAsync().Result;
    }

    public void Dispose()
    {
        Host.Stop();
        server.StopAsync().Wait();
        server.DisposeAsync().AsTask().Wait();
        File.Delete(prefs);
    }
}
