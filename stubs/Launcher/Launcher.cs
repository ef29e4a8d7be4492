// Stand-in for what the .NET Framework does and Mono on Linux does not: raise SerialPort.DataReceived
// when bytes arrive. "mono Launcher.exe Relay_Tester.exe ARGS" runs the program's own entry point in
// an application domain with the program's base directory and .exe.config, and a thread that raises
// each open SerialPort's DataReceived while bytes are waiting.
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

public static class Launcher
{
    public static int Main(string[] args)
    {
        string exe = Path.GetFullPath(args[0]);
        var setup = new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(exe), ConfigurationFile = exe + ".config" };
        var domain = AppDomain.CreateDomain(Path.GetFileNameWithoutExtension(exe), null, setup);
        var pump = (DataReceivedPump)domain.CreateInstanceFromAndUnwrap(typeof(DataReceivedPump).Assembly.Location, typeof(DataReceivedPump).FullName);
        pump.Start();
        return domain.ExecuteAssembly(exe, args.Skip(1).ToArray());
    }
}

/// <summary>Looks every 20 ms for SerialPort fields of the open forms that have bytes waiting, and raises their DataReceived.</summary>
public class DataReceivedPump : MarshalByRefObject
{
    static readonly MethodInfo raise = typeof(SerialPort).GetMethod("OnDataReceived", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(SerialDataReceivedEventArgs) }, null);
    static readonly object chars = Activator.CreateInstance(typeof(SerialDataReceivedEventArgs), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { SerialData.Chars }, null);

    public void Start() => new Thread(Run) { IsBackground = true }.Start();

    static void Run()
    {
        while (true)
        {
            Thread.Sleep(20);
            try
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    foreach (var field in form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Where(f => f.FieldType == typeof(SerialPort)))
                    {
                        var port = (SerialPort)field.GetValue(form);
                        if (port.IsOpen && port.BytesToRead > 0)
                            raise.Invoke(port, new[] { chars });
                    }
            }
            catch (Exception)
            {
                // A form or port closed while it was looked at: look again next time.
            }
        }
    }
}
