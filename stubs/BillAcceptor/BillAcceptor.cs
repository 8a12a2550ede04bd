// Stand-in of the bill acceptor on the serial line that HardLock reads: it opens a pseudo-terminal
// and links it under the port name HardLock opens (COM0..COM9, opened as a path on Linux) in the
// player's working folder. It sends the bill codes it is given, one a line (HardLock reads codes 1
// to 7 as bills); a code is one character, so the dongle's four-character heartbeat is never sent.
//   dotnet run --project stubs/BillAcceptor -- [--dir <player's folder>] [--port COM0]
// then type a code a line (e.g. 4 for a bill of 10).
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

public sealed class BillAcceptor : IDisposable
{
    [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
    [DllImport("libc")] static extern int grantpt(int fd);
    [DllImport("libc")] static extern int unlockpt(int fd);
    [DllImport("libc")] static extern IntPtr ptsname(int fd);
    [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
    [DllImport("libc")] static extern int close(int fd);
    [DllImport("libc", SetLastError = true)] static extern nint write(int fd, byte[] buffer, nint count);

    const int O_RDWR = 2, O_NOCTTY = 0x100;
    readonly int master, slave;
    public readonly string Link;

    public BillAcceptor(string folder, string port = "COM0")
    {
        master = posix_openpt(O_RDWR | O_NOCTTY);
        if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
            throw new IOException("no pseudo-terminal: " + Marshal.GetLastPInvokeError());
        string device = Marshal.PtrToStringAnsi(ptsname(master));
        // Kept open so that the line stays up while HardLock has the port closed.
        slave = open(device, O_RDWR | O_NOCTTY);
        Link = Path.GetFullPath(Path.Combine(folder, port));
        File.Delete(Link);
        File.CreateSymbolicLink(Link, device);
    }

    /// <summary>Sends one bill code as a line.</summary>
    public void Send(string code)
    {
        if (code.Length != 1) throw new ArgumentException("a bill code is one character: " + code);
        Write(Encoding.ASCII.GetBytes(code + "\n"));
    }

    /// <summary>Sends bytes as they are (an acceptor's reply on a line that a test opens itself).</summary>
    public void Write(params byte[] bytes)
    {
        if (write(master, bytes, bytes.Length) != bytes.Length) throw new IOException("not sent: " + Marshal.GetLastPInvokeError());
    }

    public void Dispose()
    {
        File.Delete(Link);
        close(slave);
        close(master);
    }

    public static int Main(string[] args)
    {
        string folder = ".", port = "COM0";
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--dir") folder = args[i + 1];
            else if (args[i] == "--port") port = args[i + 1];
        }
        using var device = new BillAcceptor(folder, port);
        Console.WriteLine("bill acceptor at " + device.Link + "; a code a line (1-7)");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { device.Send(line.Trim()); Console.WriteLine("sent " + line.Trim()); }
            catch (ArgumentException e) { Console.WriteLine(e.Message); }
        }
        return 0;
    }
}
