/*
 * Base class for the form tests. Each test gets a fresh temporary data folder, reset static
 * settings, the three shared maps filled with a known state, and a UDP socket bound where the
 * instrument sends button presses. The helpers reach the form's private fields and its protected
 * On... methods by reflection, so tests can drive the form without real input.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using MemoryMap;
using PerpetuumSoft.Instrumentation.Windows.Forms;
using Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the form as Program does, with a fresh data folder, the maps written as the simulator
/// stand-in writes them (a battery on, no button), and a UDP listener on loopback for the agent.
/// </summary>
public abstract class FormTests : IDisposable
{
    private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    protected readonly string dataFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    /// <summary>
    /// Bound in a field initializer to InstrumentConnection.port. Two instances alive at once would
    /// both try to bind this port, which the assembly-wide ban on parallel tests prevents.
    /// </summary>
    protected readonly UdpClient agent = new UdpClient(new IPEndPoint(IPAddress.Loopback, InstrumentConnection.port));

    protected FormTests()
    {
        Directory.CreateDirectory(dataFolder);
        ApplicationSettings.dataFilePath = dataFolder;
        // The settings are static and carry over from one test to the next, so each fixture resets
        // the ones a test may change, such as lockInstrument.
        InstrumentSettings.valueReadInterval = 100;
        InstrumentSettings.lockInstrument = false;
        InstrumentSettings.showBezel = true;
        InstrumentSettings.instrumentLighting = "COLOR";
        InstrumentSettings.enableNightMode = true;
        // When no datagram arrives, Received throws a SocketException after 5 seconds instead of
        // blocking the test.
        agent.Client.ReceiveTimeout = 5000;
        foreach (SharedMap map in new[] { EnviroData.map, AcfSystemsData.map, ButtonData.map })
        {
            map.openOrCreate();
            map.initialize();
        }
        // A new EnviroData.Layout is all zeros, so every test starts from the same clock values.
        EnviroData.map.write(new EnviroData.Layout());
        AcfSystemsData.map.write(new AcfSystemsData.Layout { Battery1PowerOn = 1 });
        ButtonData.map.write(new ButtonData.Layout { ButtonPressed = string.Empty });
    }

    protected static ChronometerForm Open()
    {
        ChronometerForm form = new ChronometerForm();
        form.Show();
        return form;
    }

    protected static T Get<T>(object owner, string field)
    {
        // If the field does not exist, GetField returns null and this call throws.
        return (T)owner.GetType().GetField(field, Members).GetValue(owner);
    }

    /// <summary>
    /// Raises an event the way the control itself does, through its On... method.
    /// </summary>
    protected static void Raise(object control, string method, EventArgs e)
    {
        control.GetType().GetMethod(method, Members).Invoke(control, new object[] { e });
    }

    protected static IndicatorWidget Widget(ChronometerForm form)
    {
        return Get<IndicatorWidget>(form, "widget");
    }

    protected static void Mouse(ChronometerForm form, string method, int x, int y)
    {
        Raise(Widget(form), method, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
    }

    protected static void Tick(ChronometerForm form)
    {
        // Calling the timer's OnTick runs the form's tick handler at once, without waiting for the
        // interval.
        Raise(Get<Timer>(form, "timer1"), "OnTick", EventArgs.Empty);
    }

    protected static ToolStripMenuItem Item(ChronometerForm form, string field)
    {
        return Get<ToolStripMenuItem>(form, field);
    }

    protected static string Ini(string section, string key)
    {
        return IniFiles.ReadInstrumentIni(section, key);
    }

    protected string Received()
    {
        IPEndPoint sender = null;
        return Encoding.ASCII.GetString(agent.Receive(ref sender));
    }

    public void Dispose()
    {
        agent.Close();
        // Deleting the folder removes every ini file the test wrote.
        Directory.Delete(dataFolder, true);
    }
}
