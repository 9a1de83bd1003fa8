/*
 * Runs a borderless, draggable chronometer instrument window that shows local and Zulu time, the
 * month and day, and an elapsed timer, all read from shared memory. The constructor picks the
 * instrument's ini file and network endpoint from the command line. The Load handler binds named
 * instrument elements, restores bezel, position, top-most and zoom from the ini, opens the
 * shared-memory areas and only then starts timer1. Each tick reads environment and
 * aircraft-systems data, redraws the displays while powered, tracks battery power in isPowered and
 * handles button presses posted to shared memory. Clicks on the clock's buttons go out through
 * InstrumentConnection; clicks elsewhere drag the window. Position, top-most and zoom are written
 * back to the ini after moves and zoom changes.
 */
using MemoryMap;
using PerpetuumSoft.Instrumentation.Model.Specialized;
using Utility;
using System;
using System.Windows.Forms;
using PerpetuumSoft.Instrumentation.Model;
using System.Net;
using System.Linq;

public sealed class ChronometerForm : System.Windows.Forms.Form
{
    /// <summary>
    /// Index 0 holds the program path, so the length check of 12 in the constructor means at least
    /// eleven real arguments.
    /// </summary>
    public string[] commandLineArgs = System.Environment.GetCommandLineArgs();

    #region DLL Imports

    /// <summary>
    /// Used with ReleaseCapture in instrument_MouseDown to start a window drag on this borderless
    /// form.
    /// </summary>
    [System.Runtime.InteropServices.DllImport( "user32.dll" )]
    public static extern int SendMessage( System.IntPtr hWnd, int wMsg, int wParam, int lParam );

    [System.Runtime.InteropServices.DllImport( "user32.dll" )]
    public static extern bool ReleaseCapture();

    #endregion
    
    #region Digit, Label and Slider Declarations
    
    private Digits digits1;
    private Digits digits2;
    private Digits digits3;
    private Digits digits4;
    private PerpetuumSoft.Instrumentation.Model.Label label1;
    private PerpetuumSoft.Instrumentation.Model.Label label2;
    private PerpetuumSoft.Instrumentation.Model.Label label3;
    private Slider slider1;
    private Group group2;
    private Group group3;
    private Group group4;
    
    #endregion
    
    /// <summary>
    /// Set from the menu or the ini, and forced on by lockInstrument. While true it blocks dragging
    /// and wheel zoom. It is separate from Form.TopMost, which the designer fixes at true.
    /// </summary>
    private bool isTopMost = false;
    /// <summary>
    /// Scale against the 200 by 200 base size; 1.0 is normal size.
    /// </summary>
    private double zoomValue = 1.0;
    /// <summary>
    /// Mirrors battery power as last seen by applyPowerState. It gates both the display refresh and
    /// the forwarding of button presses.
    /// </summary>
    private bool isPowered = true;
    private System.ComponentModel.IContainer components;
    private PerpetuumSoft.Instrumentation.Windows.Forms.IndicatorWidget widget;
    private System.Windows.Forms.Timer timer1;
    private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
    private System.Windows.Forms.ToolStripMenuItem topMostToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem showBezelToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
    private System.Windows.Forms.ToolStripMenuItem normalSizeToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;

    public ChronometerForm()
    {
        InitializeComponent();
        // With enough arguments, the instrument ini path, endpoint and lock come from the parsed
        // command line; otherwise a generic ini and InstrumentConnection's current address and
        // port are used.
        if (commandLineArgs.Length >= 12)
        {
            StartUp.parseCommandLine(commandLineArgs);
            // Built from the folder, panel name and instrument number; for example folder D, panel
            // P and number 2 give D\P2.ini.
            ApplicationSettings.iniPathInstrument = ApplicationSettings.dataFilePath + @"\" + InstrumentSettings.panelName + InstrumentSettings.instrumentNumber + ".ini";
            // Closing the window is not offered to a command-line launched instrument, so the item
            // and its separator are hidden together.
            closeToolStripMenuItem.Visible = false;
            toolStripSeparator3.Visible = false;
            // IPAddress.Parse throws FormatException if the trimmed setting is not a valid
            // address, which would stop the form from being built.
            InstrumentConnection.localAgentIP = System.Net.IPAddress.Parse(InstrumentSettings.interfaceIPAddress.Trim());
            InstrumentConnection.port = InstrumentSettings.interfacePortNumber;
            InstrumentConnection.startIPEndpoint = new System.Net.IPEndPoint(InstrumentConnection.localAgentIP, InstrumentConnection.port);
            if (InstrumentSettings.lockInstrument)
            {
                // Only the old-style ContextMenu is cleared here; the ContextMenuStrip is cleared
                // later in instrument_Load and instrument_MouseMove.
                widget.ContextMenu = null;
            }
        }
        else
        {
            ApplicationSettings.iniPathInstrument = ApplicationSettings.dataFilePath + @"\GENERIC_Chronometer_Glider_Controller.ini";
            InstrumentConnection.startIPEndpoint = new System.Net.IPEndPoint(InstrumentConnection.localAgentIP, InstrumentConnection.port);
        }
        
        if(!InstrumentSettings.instrumentLicensed)
        {
            // The timer is kept only by its event subscription, not in a field, and runs for the
            // form's lifetime.
            System.Windows.Forms.Timer dateChunk = new Timer();
            dateChunk.Tick += new EventHandler(CheckLicense);
            dateChunk.Interval = 600000; //Check once per 10 minutes or 600000 milliseconds
            dateChunk.Enabled = true;
        }
        
        // The designer does not wire the wheel handler, so it is attached here after
        // InitializeComponent has created widget.
        widget.MouseWheel += new MouseEventHandler(instrument_MouseWheel);
    }

    /// <summary>
    /// Hides the whole instrument drawing on every tick of the license timer. Nothing in this form
    /// makes it visible again.
    /// </summary>
    private void CheckLicense(object sender, System.EventArgs e)
    {
        widget.Visible = false;
    }

    /// <summary>
    /// Keeps the form square; for example, a scale of 1.5 gives 300 by 300, and the widget is
    /// resized and zoomed to match.
    /// </summary>
    private void SetZoom(double scale)
    {
        this.Size = new System.Drawing.Size((int)Math.Round(200 * scale), (int)Math.Round(200 * scale));
        widget.Size = this.Size;
        widget.ZoomScale = scale;
    }

    private void instrument_MouseWheel(object sender, MouseEventArgs e)
    {
        if (!isTopMost)
        {
            // A standard wheel notch of 120 gives 120 / 1000 / 16 = 0.0075, the same step as the
            // keypad keys.
            double increaseDecrease = ((e.Delta / 1000.0) / 16);
            // Zoom stops at a tenth of the base size, so the form keeps a positive size.
            zoomValue = Math.Max(zoomValue + increaseDecrease, 0.1);
            SetZoom(zoomValue);
            saveTopMost();
        }
    }

    //Key Input supplied as well. Defaulted add is 0.0075 to increase zoom, subtract is -0.0075
    private void instrument_KeyDown(object sender, KeyEventArgs e)
    {
        // Keys other than Add and Subtract leave the step at 0, yet still reapply the current zoom
        // and rewrite the ini.
        double increaseDecrease = 0.0;
        if (e.KeyCode == Keys.Add)
        {
            increaseDecrease = 0.0075;
        }
        else if(e.KeyCode == Keys.Subtract)
        {
            increaseDecrease = -0.0075;
        }
        // Zoom stops at a tenth of the base size, so the form keeps a positive size.
        zoomValue = Math.Max(zoomValue + increaseDecrease, 0.1);
        SetZoom(zoomValue);
        saveTopMost();
    }
    
    /// <summary>
    /// Stores the position relative to its screen's origin, so it can be restored on the same
    /// monitor. For example, a form at X = 2000 on a screen starting at 1920 saves 80.
    /// </summary>
    private void saveTopMost()
    {
        Screen s = Screen.FromControl(this);
        int screenNumber = Array.IndexOf(Screen.AllScreens, s);
        System.Drawing.Rectangle screenBounds = s.Bounds;
        int dx = screenBounds.X;
        int dy = screenBounds.Y;
        int xPosition = this.Location.X - dx;
        int yPosition = this.Location.Y - dy;
        IniFiles.WriteInstrumentIni("CHRONOMETER_GLIDER", "LOCATION_SCREEN_NUMBER", screenNumber.ToString());
        IniFiles.WriteInstrumentIni("CHRONOMETER_GLIDER", "LOCATION_X", xPosition.ToString());
        IniFiles.WriteInstrumentIni("CHRONOMETER_GLIDER", "LOCATION_Y", yPosition.ToString());
        IniFiles.WriteInstrumentIni("CHRONOMETER_GLIDER", "TOPMOST", topMostToolStripMenuItem.Checked.ToString());
        IniFiles.WriteInstrumentIni("INSTRUMENT_ADJUSTMENTS", "ZOOM_VALUE", zoomValue.ToString());
    }

    private void setTopMostScaleFromIni()
    {
        // Nothing is restored unless LOCATION_X was saved; LOCATION_Y is then parsed without a
        // null check.
        if (IniFiles.ReadInstrumentIni("CHRONOMETER_GLIDER", "LOCATION_X") != null)
        {
            int screenNumber = 0;
            if (IniFiles.ReadInstrumentIni("CHRONOMETER_GLIDER", "LOCATION_SCREEN_NUMBER") != null)
            {
                screenNumber = Int32.Parse(IniFiles.ReadInstrumentIni("CHRONOMETER_GLIDER", "LOCATION_SCREEN_NUMBER"));
            }
            // A saved screen index beyond the current monitor count falls back to the primary list
            // entry 0, so the offsets still come from an existing screen.
            if(screenNumber > Screen.AllScreens.Count() - 1)
            {
                screenNumber = 0;
            }
            Screen screenInQuestion = Screen.AllScreens[screenNumber];
            int dx = screenInQuestion.Bounds.X;
            int dy = screenInQuestion.Bounds.Y;
            int xPosition = Int32.Parse(IniFiles.ReadInstrumentIni("CHRONOMETER_GLIDER", "LOCATION_X")) + dx;
            int yPosition = Int32.Parse(IniFiles.ReadInstrumentIni("CHRONOMETER_GLIDER", "LOCATION_Y")) + dy;
            this.Location = new System.Drawing.Point(xPosition, yPosition);
            if (IniFiles.ReadInstrumentIni("CHRONOMETER_GLIDER", "TOPMOST") != null)
            {
                // bool.Parse accepts only true or false text, matching what saveTopMost writes
                // with Boolean.ToString.
                isTopMost = bool.Parse(IniFiles.ReadInstrumentIni("CHRONOMETER_GLIDER", "TOPMOST")) || InstrumentSettings.lockInstrument;
            }
            else
            {
                isTopMost = false;
            }
            topMostToolStripMenuItem.Checked = isTopMost;
            if (IniFiles.ReadInstrumentIni("INSTRUMENT_ADJUSTMENTS", "ZOOM_VALUE") != null)
            {
                zoomValue = double.Parse(IniFiles.ReadInstrumentIni("INSTRUMENT_ADJUSTMENTS", "ZOOM_VALUE"));
            }
        }
        // Applied even when no position was saved, so the default 1.0 sizes the form to 200 by
        // 200.
        SetZoom(zoomValue);
    }

    private void getLightOption()
    {
    }
    
    #region Initialize Instrument Components
    //Declare Instrument Variables and Determine if a Cursor Event Needs to be Triggered
    private void instrument_Load(object sender, System.EventArgs e)
    {
        //Declarations
        this.digits1 = widget.Instrument.GetObject("LocalTime") as Digits;
        // Each "as" cast yields null if the named element is missing or of another type; group3
        // and group4 are dereferenced at once below.
        this.digits3 = widget.Instrument.GetObject("ZuluTime") as Digits;
        this.digits2 = widget.Instrument.GetObject("DayOfYear") as Digits;
        this.digits4 = widget.Instrument.GetObject("Timer") as Digits;
        this.slider1 = widget.Instrument.GetObject("TimerMode") as Slider;
        this.label1 = widget.Instrument.GetObject("LocalTimeColon") as PerpetuumSoft.Instrumentation.Model.Label;
        this.label2 = widget.Instrument.GetObject("ZuluTimeColon") as PerpetuumSoft.Instrumentation.Model.Label;
        this.label3 = widget.Instrument.GetObject("TimerColon") as PerpetuumSoft.Instrumentation.Model.Label;
        this.group2 = widget.Instrument.GetObject("InstrumentTint") as Group;
        this.group3 = widget.Instrument.GetObject("InstrumentOpen") as Group;
        this.group4 = widget.Instrument.GetObject("InstrumentClose") as Group;
        // Both night-lighting overlays start hidden; timer1_Tick shows one of them when it is
        // dark.
        this.group3.Visible = false;
        this.group4.Visible = false;
        // The order matters. doIniFile needs group2 from above, and shared memory must be open
        // before timer1 starts reading it in the tick.
        doIniFile();
        getLightOption();
        setTopMostScaleFromIni();
        openSharedMemory();
        if (InstrumentSettings.lockInstrument)
        {
            widget.ContextMenuStrip = null;
        }
        // The timer is enabled last so no tick runs before the digit, slider and group fields are
        // bound.
        timer1.Interval = InstrumentSettings.valueReadInterval;
        timer1.Enabled = true;
    }

    private void doIniFile()
    {
        // When a saved value exists, the item is checked and labelled with the opposite of the
        // current state. Without one, the default showBezel is used and the item is unchecked,
        // with the label following the reverse rule.
        if (IniFiles.ReadInstrumentIni("SHELF_DIGITAL", "HIDE_SHOW_BEZEL") != null)
        {
            // Convert.ToBoolean throws FormatException on text other than true or false.
            this.group2.Visible = System.Convert.ToBoolean(IniFiles.ReadInstrumentIni("SHELF_DIGITAL", "HIDE_SHOW_BEZEL"));
            if (!this.group2.Visible)
            {
                showBezelToolStripMenuItem.Text = "Bezel Off";
            }
            else
            {
                showBezelToolStripMenuItem.Text = "Bezel On";
            }
            showBezelToolStripMenuItem.Checked = true;
        }
        else
        {
            this.group2.Visible = InstrumentSettings.showBezel;
            if (this.group2.Visible)
            {
                showBezelToolStripMenuItem.Text = "Bezel Off";
            }
            else
            {
                showBezelToolStripMenuItem.Text = "Bezel On";
            }
            showBezelToolStripMenuItem.Checked = false;
        }
  

        // Recalculated so the instrument model picks up the changed bezel group visibility.
        widget.Instrument.Recalculate();
    }
    #endregion

    private void openSharedMemory()
    {
        // Each area is opened and then initialized before timer1_Tick reads EnviroData and
        // AcfSystemsData or calls ButtonData.
        AcfSystemsData.openOrCreate();
        AcfSystemsData.initialize();
        EnviroData.openOrCreate();
        EnviroData.initialize();
        ButtonData.openOrCreate();
        ButtonData.initialize();
    }

    private void instrument_MouseDown(object sender, MouseEventArgs e)
    {
        PerpetuumSoft.Instrumentation.Model.Element mouseOverRegion = widget.GetElementAt(e.X, e.Y);

        if (string.Compare(mouseOverRegion.Name, "ClockStart") == 0
            || string.Compare(mouseOverRegion.Name, "ClockReset") == 0
            || string.Compare(mouseOverRegion.Name, "ClockModes") == 0)
        {
            // Presses are forwarded only while isPowered is true, which applyPowerState ties to
            // either battery being on.
            if (string.Compare(mouseOverRegion.Name, "ClockStart") == 0 && isPowered)
            {
                InstrumentConnection.buttonPressEvent("BUTTON.S");
            }
            else if (string.Compare(mouseOverRegion.Name, "ClockReset") == 0 && isPowered)
            {
                InstrumentConnection.buttonPressEvent("BUTTON.R");
            }
            else if (string.Compare(mouseOverRegion.Name, "ClockModes") == 0 && isPowered)
            {
                // The mode button sends the next mode number; for example, a slider value of 1
                // sends BUTTON.E2, and a value of 3 or more sends BUTTON.ED.
                if (slider1.Value < 3)
                {
                    InstrumentConnection.buttonPressEvent("BUTTON.E" + (slider1.Value + 1).ToString());
                }
                else
                {
                    InstrumentConnection.buttonPressEvent("BUTTON.ED");
                }
            }
        }
        else
        {
            // Only a left press outside the clock's buttons is considered for a drag, and only
            // while the window is not fixed by isTopMost.
            if (e.Button == MouseButtons.Left)
            {
                if (!isTopMost)
                {
                    Cursor.Current = System.Windows.Forms.Cursors.Hand;
                    ReleaseCapture();
                    // Sends the standard Win32 non-client left-button-down on the caption area, so
                    // the system moves the borderless window as if by its title bar.
                    SendMessage(this.Handle, 0xA1, 0x2, 0);
                }
                else
                {
                    Cursor.Current = System.Windows.Forms.Cursors.No;
                }
            }
        }
    }

    /// <summary>
    /// Also wired to the form's Deactivate event, so the position is saved after a drag ends or the
    /// window loses focus.
    /// </summary>
    private void instrument_MouseUp(object sender, System.EventArgs e)
    {
        saveTopMost();
    }

    private string convertOWordToString(double oWord)
    {
        return oWord.ToString();
    }

    private void instrument_MouseLeave(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        this.Cursor = System.Windows.Forms.Cursors.Default;
    }
    
    /// <summary>
    /// Only the ini and isTopMost are updated; the form's own TopMost stays as the designer set it.
    /// </summary>
    private void topMostToolStripMenuItem_Click(object sender, EventArgs e)
    {
        IniFiles.WriteInstrumentIni("CHRONOMETER_GLIDER", "TOPMOST", topMostToolStripMenuItem.Checked.ToString());
        isTopMost = topMostToolStripMenuItem.Checked;
    }

    private void handleButtonPress(string buttonName)
    {
        // Maps buttons posted through shared memory to network events. BUTTON.S sends the next
        // mode as in instrument_MouseDown, BUTTON.R sends BUTTON.R, and BUTTON.ED sends BUTTON.S.
        if (isPowered)
        {
            if (buttonName == "BUTTON.S")
            {
                if (slider1.Value < 3)
                {
                    InstrumentConnection.buttonPressEvent("BUTTON.E" + (slider1.Value + 1).ToString());
                }
                else
                {
                    InstrumentConnection.buttonPressEvent("BUTTON.ED");
                }
            }
            else if (buttonName == "BUTTON.R")
            {
                InstrumentConnection.buttonPressEvent("BUTTON.R");
            }
            else if (buttonName == "BUTTON.ED")
            {
                InstrumentConnection.buttonPressEvent("BUTTON.S");
            }
        }
    }

    private void topMostToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
    {
        // Normal Sized is greyed out while the window is fixed in place.
        normalSizeToolStripMenuItem.Enabled = !topMostToolStripMenuItem.Checked;
    }

    private void normalSizeToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
        // The reset size is not written to the ini until the next saveTopMost call.
        zoomValue = 1.0;
        SetZoom(zoomValue);
    }

    //This method takes the data buffer and "breaks" it down (so to say) whereby I get the data from the data buffer
    //and extract the needed information for the program
    private void timer1_Tick(object sender, System.EventArgs e)
    {
        // Only these posted buttons are handled and cleared; any other value is left in shared
        // memory.
        string[] validSmpButtons = { "BUTTON.S", "BUTTON.R", "BUTTON.ED" };
        try
        {
            // Both reads come before any display update, so a tick works from a single snapshot of
            // each area.
            EnviroData.read();
            AcfSystemsData.read();

            string elapsed = string.Empty;
            string day = string.Empty;
            if (isPowered)
            {
                digits1.Text = EnviroData.data.LocalTimeHours.ToString("00") + ":" + EnviroData.data.LocalTimeMinutes.ToString("00");
                digits3.Text = EnviroData.data.ZuluTimeHours.ToString("00") + ":" + EnviroData.data.ZuluTimeMinutes.ToString("00");
                // Pads single digits by hand; for example, month 3 and day 7 give 03/07.
                if (EnviroData.data.CurrentMonth > 9)
                {
                    day = EnviroData.data.CurrentMonth.ToString() + "/";
                }
                else
                {
                    day = "0" + EnviroData.data.CurrentMonth.ToString() + "/";
                }
                if (EnviroData.data.CurrentDay > 9)
                {
                    day = day + EnviroData.data.CurrentDay.ToString();
                }
                else
                {
                    day = day + "0" + EnviroData.data.CurrentDay.ToString();
                }
                digits2.Text = day;

                slider1.Value = EnviroData.data.TimerMode;
                // For example, 1 hour, 5 minutes and 42 seconds display as 01:05:42. Hours above
                // 99 print in full.
                if (EnviroData.data.ElapsedTimeHours > 9)
                {
                    elapsed = EnviroData.data.ElapsedTimeHours.ToString() + ":";
                }
                else
                {
                    elapsed = "0" + EnviroData.data.ElapsedTimeHours.ToString() + ":";
                }
                if (EnviroData.data.ElapsedTimeMinutes > 9)
                {
                    elapsed = elapsed + EnviroData.data.ElapsedTimeMinutes.ToString() + ":";
                }
                else
                {
                    elapsed = elapsed + "0" + EnviroData.data.ElapsedTimeMinutes.ToString() + ":";
                }
                if (EnviroData.data.ElapsedTimeSeconds > 9)
                {
                    elapsed = elapsed + EnviroData.data.ElapsedTimeSeconds.ToString();
                }
                else
                {
                    elapsed = elapsed + "0" + EnviroData.data.ElapsedTimeSeconds.ToString();
                }
                digits4.Text = elapsed;
            }
            // Power counts as on while either battery is on. Displays are written before this
            // call, so after power returns they repaint on the following tick.
            applyPowerState(AcfSystemsData.data.Battery1PowerOn > 0 || AcfSystemsData.data.Battery2PowerOn > 0);
            ButtonData.getButtonPress();
            if (validSmpButtons.Contains(ButtonData.data.ButtonPressed))
            {
                handleButtonPress(ButtonData.data.ButtonPressed);
                // Removed after handling so the same press is not handled again on the next tick.
                ButtonData.removeButtonPress();
            }
            // COLOR drives group3 and MONOCHROME drives group4. Any other lighting value leaves
            // both overlays as they are.
            if (InstrumentSettings.instrumentLighting == "COLOR")
            {
                group3.Visible = EnviroData.data.IsDark > 0.0 && InstrumentSettings.enableNightMode;
            }
            else if (InstrumentSettings.instrumentLighting == "MONOCHROME")
            {
                group4.Visible = EnviroData.data.IsDark > 0.0 && InstrumentSettings.enableNightMode;
            }
        }
        catch
        { 
        }
    }

    private void applyPowerState(bool powered)
    {
        // Acts only on a change of state, so the displays are blanked once when power is lost, not
        // on every tick.
        if (!powered && isPowered)
        {
            digits2.Text = string.Empty;
            digits1.Text = string.Empty;
            digits4.Text = string.Empty;
            digits3.Text = string.Empty;
            // Moves the mode slider to 4, outside the 0 to 3 range that the mode button logic
            // steps through.
            slider1.Value = 4;
            isPowered = false;
        }
        else if (powered && !isPowered)
        {
            isPowered = true;
        }
    }
    
    /// <summary>
    /// For the Context Menu, when you close the box itself
    /// </summary>
    private void closeToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// For the Content Menu, when you want to toggle the box itself
    /// </summary>
    private void showBezel_click(object sender, System.EventArgs e)
    {
        // The ini value written depends on the item's check state and its current label. Other
        // combinations write a null key and value. doIniFile then reloads the bezel state and
        // resets the item.
        if(showBezelToolStripMenuItem.Checked && showBezelToolStripMenuItem.Text == "Bezel Off")
        {
            IniFiles.WriteInstrumentIni("SHELF_DIGITAL", "HIDE_SHOW_BEZEL", false.ToString());
        }
        else if (showBezelToolStripMenuItem.Checked && showBezelToolStripMenuItem.Text == "Bezel On")
        {
            IniFiles.WriteInstrumentIni("SHELF_DIGITAL", "HIDE_SHOW_BEZEL", true.ToString());
        }
        else
        {
            IniFiles.WriteInstrumentIni("SHELF_DIGITAL", null, null);
        }
        doIniFile();
    }

    private void instrument_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        PerpetuumSoft.Instrumentation.Model.Element mouseOverRegion = widget.GetElementAt(e.X, e.Y);

        // Over the clock's buttons the context menu is removed, so a right-click there shows no
        // menu.
        if (string.Compare(mouseOverRegion.Name, "ClockStart") == 0
            || string.Compare(mouseOverRegion.Name, "ClockReset") == 0
            || string.Compare(mouseOverRegion.Name, "ClockModes") == 0)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            widget.ContextMenuStrip = null;
        }
        else
        {
            // A locked instrument keeps no context menu.
            widget.ContextMenuStrip = InstrumentSettings.lockInstrument ? null : contextMenuStrip1;
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }
    
    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChronometerForm));
        this.widget = new PerpetuumSoft.Instrumentation.Windows.Forms.IndicatorWidget();
        this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.topMostToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.showBezelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
        this.normalSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
        this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.timer1 = new System.Windows.Forms.Timer(this.components);
        this.contextMenuStrip1.SuspendLayout();
        this.SuspendLayout();
        // 
        // widget
        // 
        this.widget.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
        this.widget.ContextMenuStrip = this.contextMenuStrip1;
        this.widget.Cursor = System.Windows.Forms.Cursors.Default;
        this.widget.HideFocusRectangle = true;
        this.widget.InstrumentationStream = resources.GetString("widget.InstrumentationStream");
        this.widget.Location = new System.Drawing.Point(0, 0);
        this.widget.Maximum = 0;
        this.widget.Minimum = 0;
        this.widget.Name = "widget";
        this.widget.Size = new System.Drawing.Size(200, 200);
        this.widget.TabIndex = 2;
        this.widget.KeyDown += new System.Windows.Forms.KeyEventHandler(this.instrument_KeyDown);
        this.widget.MouseDown += new System.Windows.Forms.MouseEventHandler(this.instrument_MouseDown);
        this.widget.MouseMove += new System.Windows.Forms.MouseEventHandler(this.instrument_MouseMove);
        this.widget.MouseUp += new System.Windows.Forms.MouseEventHandler(this.instrument_MouseUp);
        // 
        // contextMenuStrip1
        // 
        this.contextMenuStrip1.Font = new System.Drawing.Font("Segoe UI", 9F);
        this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.topMostToolStripMenuItem,
        this.showBezelToolStripMenuItem,
        this.toolStripSeparator4,
        this.normalSizeToolStripMenuItem,
        this.toolStripSeparator3,
        this.closeToolStripMenuItem});
        this.contextMenuStrip1.Name = "contextMenuStrip1";
        this.contextMenuStrip1.Size = new System.Drawing.Size(186, 104);
        // 
        // topMostToolStripMenuItem
        // 
        this.topMostToolStripMenuItem.CheckOnClick = true;
        this.topMostToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("topMostToolStripMenuItem.Image")));
        this.topMostToolStripMenuItem.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.topMostToolStripMenuItem.Name = "topMostToolStripMenuItem";
        this.topMostToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
        this.topMostToolStripMenuItem.Text = "Instrument Always On Top";
        this.topMostToolStripMenuItem.ToolTipText = "Check to Enable Always on Top";
        this.topMostToolStripMenuItem.CheckedChanged += new System.EventHandler(this.topMostToolStripMenuItem_CheckedChanged);
        this.topMostToolStripMenuItem.Click += new System.EventHandler(this.topMostToolStripMenuItem_Click);
        // 
        // showBezelToolStripMenuItem
        // 
        this.showBezelToolStripMenuItem.CheckOnClick = true;
        this.showBezelToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("showBezelToolStripMenuItem.Image")));
        this.showBezelToolStripMenuItem.Name = "showBezelToolStripMenuItem";
        this.showBezelToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
        this.showBezelToolStripMenuItem.Text = "Bezel Off";
        this.showBezelToolStripMenuItem.Click += new System.EventHandler(this.showBezel_click);
        // 
        // toolStripSeparator4
        // 
        this.toolStripSeparator4.Name = "toolStripSeparator4";
        this.toolStripSeparator4.Size = new System.Drawing.Size(182, 6);
        // 
        // normalSizeToolStripMenuItem
        // 
        this.normalSizeToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("normalSizeToolStripMenuItem.Image")));
        this.normalSizeToolStripMenuItem.Name = "normalSizeToolStripMenuItem";
        this.normalSizeToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
        this.normalSizeToolStripMenuItem.Text = "Normal Sized";
        this.normalSizeToolStripMenuItem.Click += new System.EventHandler(this.normalSizeToolStripMenuItem_Click);
        // 
        // toolStripSeparator3
        // 
        this.toolStripSeparator3.Name = "toolStripSeparator3";
        this.toolStripSeparator3.Size = new System.Drawing.Size(182, 6);
        // 
        // closeToolStripMenuItem
        // 
        this.closeToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("closeToolStripMenuItem.Image")));
        this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
        this.closeToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
        this.closeToolStripMenuItem.Text = "Close Instrument";
        this.closeToolStripMenuItem.ToolTipText = "CLOSE";
        this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
        // 
        // timer1
        // 
        this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
        // 
        // Window
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.DarkSlateGray;
        this.ClientSize = new System.Drawing.Size(200, 200);
        this.ControlBox = false;
        this.Controls.Add(this.widget);
        this.DoubleBuffered = true;
        this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ForeColor = System.Drawing.SystemColors.ControlText;
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "Window";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.TopMost = true;
        this.TransparencyKey = System.Drawing.Color.DarkSlateGray;
        this.Deactivate += new System.EventHandler(this.instrument_MouseUp);
        this.Load += new System.EventHandler(this.instrument_Load);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.instrument_KeyDown);
        this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.instrument_MouseDown);
        this.contextMenuStrip1.ResumeLayout(false);
        this.ResumeLayout(false);

    }
    #endregion

}
