/*
 * Checks the ini rules and the argument parsing directly, without opening a form.
 */
using System.IO;
using Utility;
using Xunit;

public class RulesTests
{
    [Fact]
    public void IniFilesFollowTheRulesOfProfileFiles()
    {
        // A random temp name that does not exist yet, so the first read sees a missing file and
        // gives null.
        string path = ApplicationSettings.iniPathInstrument = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Assert.Null(IniFiles.ReadInstrumentIni("A", "K"));
        IniFiles.WriteInstrumentIni("A", "K", "1");
        IniFiles.WriteInstrumentIni("B", "K", "2");
        IniFiles.WriteInstrumentIni("A", "J", "3");
        IniFiles.WriteInstrumentIni("A", "K", "4");
        // Rewriting K leaves it in place. J went to the end of [A], ahead of [B], which had been
        // appended after [A].
        Assert.Equal(new[] { "[A]", "K=4", "J=3", "[B]", "K=2" }, File.ReadAllLines(path));
        Assert.Null(IniFiles.ReadInstrumentIni("B", "J"));
        Assert.Null(IniFiles.ReadInstrumentIni("C", "K"));

        // A null value removes only that key. The null key further down then removes the whole [A]
        // section, J included.
        IniFiles.WriteInstrumentIni("A", "K", null);
        Assert.Null(IniFiles.ReadInstrumentIni("A", "K"));
        Assert.Equal("3", IniFiles.ReadInstrumentIni("A", "J"));
        IniFiles.WriteInstrumentIni("A", null, null);
        Assert.Equal(new[] { "[B]", "K=2" }, File.ReadAllLines(path));
    }

    [Fact]
    public void ParseCommandLineReadsTheLaunchArgumentsByPosition()
    {
        // Index 0 is the executable and index 11 is extra, so only indexes 1 to 10 are read.
        StartUp.parseCommandLine(new[] { "ChronometerGlider.exe", "Panel", "7", "127.0.0.2", "45100", "250", "True", "False", "MONOCHROME", "False", "/data", "unused" });
        Assert.Equal(new object[] { "Panel", "7", "127.0.0.2", 45100, 250, true, false, "MONOCHROME", false, "/data" }, new object[]
        {
            InstrumentSettings.panelName, InstrumentSettings.instrumentNumber, InstrumentSettings.interfaceIPAddress, InstrumentSettings.interfacePortNumber,
            InstrumentSettings.valueReadInterval, InstrumentSettings.lockInstrument, InstrumentSettings.showBezel, InstrumentSettings.instrumentLighting,
            InstrumentSettings.enableNightMode, ApplicationSettings.dataFilePath
        });
        // No argument sets instrumentLicensed, so it keeps its default.
        Assert.False(InstrumentSettings.instrumentLicensed);
    }
}
