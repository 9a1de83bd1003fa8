/*
 * Holds the aircraft's two battery flags, copied from a shared map. openOrCreate maps the file,
 * initialize opens a view on it, and read copies the structure into data, so the calls must come
 * in that order.
 */
using System.Runtime.InteropServices;

namespace MemoryMap
{
    /// <summary>
    /// The aircraft's power state.
    /// </summary>
    public static class AcfSystemsData
    {
        /// <summary>
        /// Sequential layout keeps the fields in declaration order, so every process sharing the
        /// map must use the same order and sizes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Layout
        {
            /// <summary>
            /// The form tests write 1 here for a battery that is on.
            /// </summary>
            public int Battery1PowerOn;
            public int Battery2PowerOn;
        }

        public static readonly SharedMap map = new SharedMap("AcfSystemsData", typeof(Layout));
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
