/*
 * Drives the chronometer form through its widget's protected event methods. Each test checks what
 * an action leaves behind: element visibility, window size and location, ini entries in the data
 * folder, or datagrams received by the agent socket. Click points are widget pixels at zoom 1:
 * reset and start sit in the top corners, the mode button at the bottom right, and the face in the
 * middle. One test instead starts the built program under Mono and clicks on screen with xdotool.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using PerpetuumSoft.Instrumentation.Model;
using Utility;
using Xunit;

public class InstrumentTests : FormTests
{
    private const int ResetX = 20, ResetY = 20, StartX = 180, StartY = 20, ModesX = 180, ModesY = 180, FaceX = 100, FaceY = 100;

    [Fact]
    public void ShownFormLoadsTheFaceWithEveryNamedElement()
    {
        using (ChronometerForm form = Open())
        {
            foreach (string field in new[] { "digits1", "digits2", "digits3", "digits4", "label1", "label2", "label3", "slider1", "group2", "group3", "group4" })
            {
                Assert.NotNull(Get<Element>(form, field));
            }
            Assert.True(Get<Group>(form, "group2").Visible);
            Assert.False(Get<Group>(form, "group3").Visible);
            // The form opens at 200 by 200, the size the zoom tests treat as scale 1.
            Assert.Equal(new Size(200, 200), form.Size);
        }
    }

    [Fact]
    public void StartWithoutArgumentsUsesTheGenericIniAndTheDefaultAgent()
    {
        using (ChronometerForm form = Open())
        {
            Assert.True(Item(form, "closeToolStripMenuItem").Available);
            // The ini file is expected once the form is deactivated. Its name starts with the
            // default panel name GENERIC.
            Raise(form, "OnDeactivate", EventArgs.Empty);
            Assert.True(File.Exists(Path.Combine(dataFolder, "GENERIC_Chronometer_Glider_Controller.ini")));
            Mouse(form, "OnMouseDown", ResetX, ResetY);
            // With no arguments, the press goes to loopback at the default port, where the base
            // class listens.
            Assert.Equal("BUTTON.R", Received());
        }
    }

    [Fact]
    public void StartWithTheElevenLaunchArgumentsUsesThePanelIniAndTheirAgent()
    {
        using (UdpClient panelAgent = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
        {
            // The panel's own ini places the window, so a click at its reset button shows which ini was read.
            File.WriteAllLines(Path.Combine(dataFolder, "Panel7.ini"), new[] { "[CHRONOMETER_GLIDER]", "LOCATION_X=400", "LOCATION_Y=250" });
            // Binding to port 0 lets the system pick a free port. This reads the port it picked,
            // so the instrument is pointed at this socket rather than the base class's.
            int port = ((IPEndPoint)panelAgent.Client.LocalEndPoint).Port;
            // Index 0 is the exe. Then come panel Panel, instrument 7, this agent's address and
            // port, a 50 ms interval, lock True, bezel True, COLOR, night mode True, the data
            // folder, and an extra entry that parseCommandLine does not read.
            string arguments = string.Join(" ", "ChronometerGlider.exe Panel 7 127.0.0.1", port, "50 True True COLOR True", dataFolder, "unused");
            // The exe name is relative, so it is resolved from the working directory, which is set
            // to the test's base directory.
            Process instrument = Process.Start(new ProcessStartInfo("mono", arguments) { UseShellExecute = false, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory });
            try
            {
                panelAgent.Client.ReceiveTimeout = 500;
                string received = null;
                // Up to 40 tries, each with a 500 ms receive wait, give the window about 20
                // seconds to appear before the assert fails.
                for (int i = 0; i < 40 && received == null; i++)
                {
                    // Clicks the reset button on screen: the ini location plus the button's
                    // offset, 400 + 20 by 250 + 20.
                    Process.Start("xdotool", "mousemove " + (400 + ResetX) + " " + (250 + ResetY) + " click 1").WaitForExit();
                    try
                    {
                        IPEndPoint sender = null;
                        received = Encoding.ASCII.GetString(panelAgent.Receive(ref sender));
                    }
                    catch (SocketException)
                    {
                    }
                }
                Assert.Equal("BUTTON.R", received);
            }
            finally
            {
                // Killing the process in finally ends the instrument even when the assert throws.
                instrument.Kill();
            }
        }
    }

    [Fact]
    public void ZoomStepsWithWheelAndKeypadAndComesBackAtTheNextStart()
    {
        using (ChronometerForm form = Open())
        {
            // The wheel notch and the keypad presses together leave a scale of 1.015, saved as
            // ZOOM_VALUE. At that scale, 200 × 1.015 gives 203 pixels a side.
            Raise(Widget(form), "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
            Raise(Widget(form), "OnKeyDown", new KeyEventArgs(Keys.Add));
            Raise(Widget(form), "OnKeyDown", new KeyEventArgs(Keys.Add));
            Raise(Widget(form), "OnKeyDown", new KeyEventArgs(Keys.Subtract));
            Assert.Equal(new Size(203, 203), form.Size);
            // Both values are rounded to 6 decimal places before they are compared.
            Assert.Equal(1.015, double.Parse(Ini("INSTRUMENT_ADJUSTMENTS", "ZOOM_VALUE")), 6);
        }
        // A new form reads ZOOM_VALUE back, so it opens at 203 by 203.
        using (ChronometerForm form = Open())
        {
            Assert.Equal(new Size(203, 203), form.Size);
            // Normal size sets the scale back to 1, which gives 200 by 200.
            Item(form, "normalSizeToolStripMenuItem").PerformClick();
            Assert.Equal(new Size(200, 200), form.Size);
        }
    }

    [Fact]
    public void PositionIsSavedOnMouseUpAndRestoredAtTheNextStart()
    {
        using (ChronometerForm form = Open())
        {
            form.Location = new Point(123, 45);
            // Releasing the mouse over the face writes the location keys: screen 0, x 123, y 45,
            // and TOPMOST False.
            Mouse(form, "OnMouseUp", FaceX, FaceY);
            Assert.Equal(new[] { "0", "123", "45", "False" }, new[] { "LOCATION_SCREEN_NUMBER", "LOCATION_X", "LOCATION_Y", "TOPMOST" }.Select(key => Ini("CHRONOMETER_GLIDER", key)));
        }
        using (ChronometerForm form = Open())
        {
            Assert.Equal(new Point(123, 45), form.Location);
        }
        // A screen that is no longer there falls back to the first.
        IniFiles.WriteInstrumentIni("CHRONOMETER_GLIDER", "LOCATION_SCREEN_NUMBER", "5");
        using (ChronometerForm form = Open())
        {
            Assert.Equal(new Point(123, 45), form.Location);
        }
    }

    [Fact]
    public void AlwaysOnTopIsSavedAndStopsNormalSizeWheelAndDrag()
    {
        using (ChronometerForm form = Open())
        {
            // Turning always-on-top on saves TOPMOST=True and disables the normal-size item.
            Item(form, "topMostToolStripMenuItem").PerformClick();
            Assert.Equal("True", Ini("CHRONOMETER_GLIDER", "TOPMOST"));
            Assert.False(Item(form, "normalSizeToolStripMenuItem").Enabled);
            // While it is on, a wheel notch leaves the size at 200, and pressing on the face shows
            // the No cursor.
            Raise(Widget(form), "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
            Assert.Equal(new Size(200, 200), form.Size);
            Mouse(form, "OnMouseDown", FaceX, FaceY);
            Assert.Equal(Cursors.No, Cursor.Current);
        }
    }

    [Fact]
    public void BezelItemHidesTheBezelAndTheNextClickReturnsTheDefault()
    {
        using (ChronometerForm form = Open())
        {
            // The first click hides the bezel group and stores False under SHELF_DIGITAL. The next
            // form reads that value and keeps the bezel hidden.
            Item(form, "showBezelToolStripMenuItem").PerformClick();
            Assert.False(Get<Group>(form, "group2").Visible);
            Assert.Equal("False", Ini("SHELF_DIGITAL", "HIDE_SHOW_BEZEL"));
        }
        using (ChronometerForm form = Open())
        {
            Assert.False(Get<Group>(form, "group2").Visible);
            Item(form, "showBezelToolStripMenuItem").PerformClick();
            Assert.True(Get<Group>(form, "group2").Visible);
            // Showing the bezel again deletes the key instead of writing True, so reading it gives
            // null.
            Assert.Null(Ini("SHELF_DIGITAL", "HIDE_SHOW_BEZEL"));
        }
    }

    [Fact]
    public void ClockButtonsSendTheirPressAndHoldNoMenu()
    {
        using (ChronometerForm form = Open())
        {
            // Hovering the mode button shows the hand cursor and removes the context menu. Moving
            // back over the face restores the menu.
            Mouse(form, "OnMouseMove", ModesX, ModesY);
            Assert.Equal(Cursors.Hand, form.Cursor);
            Assert.Null(Widget(form).ContextMenuStrip);
            Mouse(form, "OnMouseMove", FaceX, FaceY);
            Assert.NotNull(Widget(form).ContextMenuStrip);

            // Each press sends one datagram: start sends BUTTON.S, reset sends BUTTON.R, and modes
            // sends BUTTON.E1.
            Mouse(form, "OnMouseDown", StartX, StartY);
            Assert.Equal("BUTTON.S", Received());
            Mouse(form, "OnMouseDown", ResetX, ResetY);
            Assert.Equal("BUTTON.R", Received());
            Mouse(form, "OnMouseDown", ModesX, ModesY);
            Assert.Equal("BUTTON.E1", Received());
            // With slider1 at 3, the same mode button sends BUTTON.ED, so the name it sends
            // depends on the slider's value.
            Get<Slider>(form, "slider1").Value = 3;
            Mouse(form, "OnMouseDown", ModesX, ModesY);
            Assert.Equal("BUTTON.ED", Received());
        }
    }

    [Fact]
    public void LockedInstrumentNeverGetsTheMenuBack()
    {
        // The base class sets this back to false for the next test.
        InstrumentSettings.lockInstrument = true;
        using (ChronometerForm form = Open())
        {
            Assert.Null(Widget(form).ContextMenuStrip);
            Mouse(form, "OnMouseMove", ModesX, ModesY);
            Mouse(form, "OnMouseMove", FaceX, FaceY);
            // Hovering a button and moving back, which restores the menu when the instrument is
            // unlocked, leaves it null here.
            Assert.Null(Widget(form).ContextMenuStrip);
        }
    }
}
