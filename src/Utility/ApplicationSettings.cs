using System;

namespace Utility
{
    public static class ApplicationSettings
    {
        /// <summary>
        /// The folder of the instrument ini files; the launch arguments may name another.
        /// </summary>
        public static string dataFilePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
        public static string iniPathInstrument;
    }
}
