/*
 * Copies the simulator's clock, date, elapsed timer and daylight value from a shared map into
 * data, which callers read after each read call. openOrCreate maps the file, initialize opens the
 * view, and read copies the structure, in that order.
 */
using System.Runtime.InteropServices;

namespace MemoryMap
{
    /// <summary>
    /// The simulator's clock, date, timer and daylight.
    /// </summary>
    public static class EnviroData
    {
        /// <summary>
        /// The ten ints take 40 bytes, so IsDark starts at offset 40 and Marshal.SizeOf gives 48
        /// bytes for the whole map.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Layout
        {
            public int LocalTimeHours;
            public int LocalTimeMinutes;
            public int ZuluTimeHours;
            public int ZuluTimeMinutes;
            public int CurrentMonth;
            public int CurrentDay;
            public int TimerMode;
            public int ElapsedTimeHours;
            public int ElapsedTimeMinutes;
            public int ElapsedTimeSeconds;
            public double IsDark;
        }

        public static readonly SharedMap map = new SharedMap("EnviroData", typeof(Layout));
        public static Layout data;

        public static void openOrCreate()
        {
            map.openOrCreate();
        }

        public static void initialize()
        {
            map.initialize();
        }

        public static void read()
        {
            data = (Layout)map.read();
        }
    }
}
