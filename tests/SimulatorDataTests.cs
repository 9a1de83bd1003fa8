/*
 * Tests the chronometer form against shared simulator memory maps. Each test opens the form,
 * writes layouts into the environment, aircraft systems or button maps, runs a tick, and then
 * checks the digit texts, the mode slider, the overlay groups and what the agent received. Within
 * a test, earlier writes stay in place, so later steps build on them.
 */
using System.Linq;
using MemoryMap;
using PerpetuumSoft.Instrumentation.Model;
using PerpetuumSoft.Instrumentation.Model.Specialized;
using Utility;
using Xunit;

public class SimulatorDataTests : FormTests
{
    /// <summary>
    /// Traced through the first test: 13 and 5 give "13:05", 7 and 45 give "07:45", month 11 and
    /// day 23 give "11/23", and elapsed 1, 5 and 9 give "01:05:09". TimerMode 2 is expected on
    /// slider1.
    /// </summary>
    private static readonly EnviroData.Layout clock = new EnviroData.Layout
    {
        LocalTimeHours = 13, LocalTimeMinutes = 5, ZuluTimeHours = 7, ZuluTimeMinutes = 45, CurrentMonth = 11, CurrentDay = 23,
        TimerMode = 2, ElapsedTimeHours = 1, ElapsedTimeMinutes = 5, ElapsedTimeSeconds = 9
    };

    /// <summary>
    /// Local time, zulu time, date and timer, as the face shows them.
    /// </summary>
    private static string[] Displays(ChronometerForm form)
    {
        // The fields are read in the order digits1, digits3, digits2, digits4, so the array
        // matches the order local, zulu, date, timer used by the assertions.
        return new[] { "digits1", "digits3", "digits2", "digits4" }.Select(field => Get<Digits>(form, field).Text).ToArray();
    }

    [Fact]
    public void TickShowsTheClockTimerAndMode()
    {
        using (ChronometerForm form = Open())
        {
            EnviroData.map.write(clock);
            Tick(form);
            Assert.Equal(new[] { "13:05", "07:45", "11/23", "01:05:09" }, Displays(form));
            Assert.Equal(2, Get<Slider>(form, "slider1").Value);
        }
    }

    [Fact]
    public void DisplaysPadToTwoDigitsAndShowLongTimers()
    {
        using (ChronometerForm form = Open())
        {
            // Fields that are not set stay zero, so both times read "00:00". Elapsed hours of 123
            // keep all three digits.
            EnviroData.map.write(new EnviroData.Layout { CurrentMonth = 3, CurrentDay = 7, ElapsedTimeHours = 123 });
            Tick(form);
            Assert.Equal(new[] { "00:00", "00:00", "03/07", "123:00:00" }, Displays(form));
        }
    }

    [Fact]
    public void WithoutPowerTheDisplaysBlankAndButtonsSendNothing()
    {
        using (ChronometerForm form = Open())
        {
            EnviroData.map.write(clock);
            // A default systems layout leaves Battery2PowerOn at zero. The displays go blank, and
            // the slider reads 4 rather than the timer mode 2.
            AcfSystemsData.map.write(new AcfSystemsData.Layout());
            Tick(form);
            Assert.Equal(new[] { "", "", "", "" }, Displays(form));
            Assert.Equal(4, Get<Slider>(form, "slider1").Value);
            Mouse(form, "OnMouseDown", 20, 20);
            Assert.Equal(0, agent.Available);

            // Turning Battery2PowerOn back on brings back the full clock readout after the ticks.
            AcfSystemsData.map.write(new AcfSystemsData.Layout { Battery2PowerOn = 1 });
            Tick(form);
            Tick(form);
            Assert.Equal(new[] { "13:05", "07:45", "11/23", "01:05:09" }, Displays(form));
        }
    }

    [Fact]
    public void PanelButtonsAreSentAsMappedAndRemoved()
    {
        using (ChronometerForm form = Open())
        {
            // Each pair holds the panel button written to the map and the name the agent should
            // receive. After each press, ButtonPressed in the map reads "".
            foreach (string[] press in new[] { new[] { "BUTTON.S", "BUTTON.E1" }, new[] { "BUTTON.R", "BUTTON.R" }, new[] { "BUTTON.ED", "BUTTON.S" } })
            {
                ButtonData.map.write(new ButtonData.Layout { ButtonPressed = press[0] });
                Tick(form);
                Assert.Equal(press[1], Received());
                Assert.Equal("", ((ButtonData.Layout)ButtonData.map.read()).ButtonPressed);
            }
            // An unmapped name sends nothing and stays in the map.
            ButtonData.map.write(new ButtonData.Layout { ButtonPressed = "BUTTON.X" });
            Tick(form);
            Assert.Equal(0, agent.Available);
            Assert.Equal("BUTTON.X", ((ButtonData.Layout)ButtonData.map.read()).ButtonPressed);
        }
    }

    [Fact]
    public void NightLightingShowsTheOverlayOfTheLightingSetting()
    {
        using (ChronometerForm form = Open())
        {
            // When dark, group3 shows and group4 is hidden by default. Setting "MONOCHROME" shows
            // group4, and turning night mode off hides it again.
            EnviroData.map.write(new EnviroData.Layout { IsDark = 1 });
            Tick(form);
            Assert.True(Get<Group>(form, "group3").Visible);
            Assert.False(Get<Group>(form, "group4").Visible);

            InstrumentSettings.instrumentLighting = "MONOCHROME";
            Tick(form);
            Assert.True(Get<Group>(form, "group4").Visible);
            InstrumentSettings.enableNightMode = false;
            Tick(form);
            Assert.False(Get<Group>(form, "group4").Visible);
        }
    }
}
