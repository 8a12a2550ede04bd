// HardLock reading a bill from the bill-acceptor stand-in, in a player started as a user
// starts it; the other bill-acceptor driver (AutoDetectSerialPort), on a line of the stand-in that
// the test opens itself, since the driver takes only the ports the system lists.
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DeviceTests
{
    static object Call(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
    }

    static object Field(object target, string field, object value = null)
    {
        var f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
        if (value != null) f.SetValue(target, value);
        return f.GetValue(target);
    }

    [Fact]
    public void BillOnHardLocksLineLightsTheNoteiroWhileTheLockPanelStays()
    {
        using var h = new Harness();
        var folder = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(folder, "prefs.json"), "{\"username\":\"operador\",\"dispositivo\":\"TERM01\"}");
        var device = new BillAcceptor(folder);
        var start = new ProcessStartInfo("dotnet") { WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (var arg in new[] { Path.Combine(AppContext.BaseDirectory, "player.dll"), "--server", h.Address, "--prefs", "prefs.json" }) start.ArgumentList.Add(arg);
        start.Environment["LD_PRELOAD"] = Path.Combine(AppContext.BaseDirectory, "modemlines.so");
        using var player = Process.Start(start);
        var logs = player.StandardError.ReadToEndAsync();

        player.StandardInput.WriteLine("wait 0.2\nshow");
        while (!player.StandardOutput.ReadLine().StartsWith("scenes:")) { }
        device.Send("4");
        player.StandardInput.WriteLine("wait 0.2\nshow\nquit");
        Assert.True(player.WaitForExit(20000));
        var shows = player.StandardOutput.ReadToEnd().Split("scenes:");

        Assert.DoesNotContain("txtValor", shows[0]);
        Assert.Contains("txtValor: R$ 0,00", shows[1]);
        Assert.Contains("txtHardLock: HARDLOCK NÃO ENCONTRADO!", shows[1]);
        Assert.Contains("[Log] Conectado a com COM0", logs.Result);
        Assert.Contains("[Log] 4\n", logs.Result);
        device.Dispose();
        Directory.Delete(folder, true);
    }

    [Fact]
    public void AcceptorDriverFramesItsCommandsAndCreditsANoteChannel()
    {
        using var h = new Harness();
        h.Type("wait 1");
        using var device = new BillAcceptor(Path.GetTempPath(), "COM-test-" + Environment.ProcessId);
        using var line = new SerialPort(device.Link, 9600);
        line.Open();
        var driver = new GameObject("noteiroSSP").AddComponent<AutoDetectSerialPort>();
        Field(driver, "serialPort", line);

        Assert.Equal(0xAEE7, driver.CalculateCRC16(System.Text.Encoding.ASCII.GetBytes("123456789")));
        Call(driver, "enviar", (byte)0x11, new byte[0]);
        Assert.Equal("7F-80-01-11-65-82", BitConverter.ToString((byte[])Field(driver, "package")));

        // After the restart that the first OK reply causes: OK, note credited on channel 3.
        Field(driver, "reiniciado", true);
        device.Write(0x7F, 0x80, 0x03, 0xF0, 0xEE, 0x03, 0xC6, 0x4C);
        SpinWait.SpinUntil(() => line.BytesToRead == 8, 2000);
        h.Type("wait 1");
        Assert.Equal(10, Field(driver, "credito"));
        Assert.Contains("Log: Seu saldo: 10", h.Logs);
        // Four commands went out in turn half a second later (02, 0A, 07, then 57 for the note):
        Assert.Equal("7F-80-01-57-F2-03", BitConverter.ToString((byte[])Field(driver, "package")));

        // The same reply split over two frames is read once whole: a second note on channel 3.
        device.Write(0x7F, 0x80, 0x03, 0xF0, 0xEE);
        SpinWait.SpinUntil(() => line.BytesToRead == 5, 2000);
        h.Type("wait 0.1");
        device.Write(0x03, 0xC6, 0x4C);
        SpinWait.SpinUntil(() => line.BytesToRead == 3, 2000);
        h.Type("wait 1");
        Assert.Equal(20, Field(driver, "credito"));

        // A note on channel 10 (0A) adds nothing, and the note after it in the same reply is credited.
        var reply = new byte[] { 0x80, 0x05, 0xF0, 0xEE, 0x0A, 0xEE, 0x03 };
        var crc = BitConverter.GetBytes(driver.CalculateCRC16(reply));
        device.Write(new byte[] { 0x7F }.Concat(reply).Concat(crc.Take(2)).ToArray());
        SpinWait.SpinUntil(() => line.BytesToRead == 10, 2000);
        h.Type("wait 1");
        Assert.Equal(30, Field(driver, "credito"));
        UnityEngine.Object.Destroy(driver.gameObject);
    }
}
