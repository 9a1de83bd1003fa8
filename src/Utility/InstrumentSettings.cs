/*
 * Static launch settings that StartUp.parseCommandLine overwrites; without that call these
 * defaults stay in force.
 */
namespace Utility
{
    /// <summary>
    /// The launch settings. The defaults serve a start without arguments.
    /// </summary>
    public static class InstrumentSettings
    {
        public static string panelName = "GENERIC";
        public static string instrumentNumber = "1";
        public static string interfaceIPAddress = "127.0.0.1";
        /// <summary>
        /// InstrumentConnection.port is initialized from this field, and the form tests bind their
        /// agent socket to that port.
        /// </summary>
        public static int interfacePortNumber = 45000;
        public static int valueReadInterval = 100;
        public static bool lockInstrument = false;
        public static bool showBezel = true;
        public static string instrumentLighting = "COLOR";
        public static bool enableNightMode = true;
        /// <summary>
        /// parseCommandLine never sets this, so it stays false.
        /// </summary>
        public static bool instrumentLicensed = false;
    }
}
