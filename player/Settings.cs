// The player's settings, from arguments (--server, --prefs, --version, --product) or the
// environment (GAME_SERVER, GAME_PREFS, GAME_VERSION, GAME_PRODUCT).
using System;

public class Settings
{
    public string Server = "http://127.0.0.1:8080/";
    public string Prefs = "playerprefs.json";
    public string Version = "1.0";
    public string Product = "Terminal";

    public static Settings From(string[] args)
    {
        var s = new Settings();
        s.Server = Pick(args, "--server", "GAME_SERVER", s.Server);
        s.Prefs = Pick(args, "--prefs", "GAME_PREFS", s.Prefs);
        s.Version = Pick(args, "--version", "GAME_VERSION", s.Version);
        s.Product = Pick(args, "--product", "GAME_PRODUCT", s.Product);
        if (!s.Server.EndsWith("/")) s.Server += "/";
        return s;
    }

    static string Pick(string[] args, string flag, string env, string fallback)
    {
        int i = Array.IndexOf(args, flag);
        if (i >= 0 && i + 1 < args.Length) return args[i + 1];
        return Environment.GetEnvironmentVariable(env) ?? fallback;
    }
}
