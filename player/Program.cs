// The host's part: starts the program as the Unity player would and reads typed commands.
using System;
using System.Globalization;

public static class Program
{
    public static int Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var host = new Host(Settings.From(args));
        host.Start();
        Console.WriteLine("Started. Commands: key, hold, click, drag, type, wait, show, scene, quit.");
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null)
            Console.Write(host.Execute(line));
        host.Stop();
        return 0;
    }
}
