// Stand-in of the operator's game server and of the PIX payment service (not the real ones).
// Start: dotnet run --project stubs/Server -- --urls http://127.0.0.1:8080 [--data file.json]
namespace StandIn.Server;

public static class Program
{
    public static void Main(string[] args) => StandInServer.Build(args).Run();
}
