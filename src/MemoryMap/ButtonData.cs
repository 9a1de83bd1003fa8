/*
 * Holds the last button press, read from a shared map into data. openOrCreate and then initialize
 * must run before getButtonPress. removeButtonPress clears the cached name and writes it back, so
 * the next read gives an empty name until a new press is written.
 */
using System.Runtime.InteropServices;

namespace MemoryMap
{
    /// <summary>
    /// The last panel button pressed in the simulator, such as "BUTTON.R"; empty when there is none.
    /// </summary>
    public static class ButtonData
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct Layout
        {
            /// <summary>
            /// ByValTStr keeps one of the 32 bytes for the terminating null, so at most 31
            /// characters survive marshalling.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string ButtonPressed;
        }

        public static readonly SharedMap map = new SharedMap("ButtonData", typeof(Layout));
        public static Layout data;

        public static void openOrCreate()
        {
            map.openOrCreate();
        }

        public static void initialize()
        {
            map.initialize();
        }

        public static void getButtonPress()
        {
            data = (Layout)map.read();
        }

        public static void removeButtonPress()
        {
            // An empty name is how this map shows that no press is waiting.
            data.ButtonPressed = string.Empty;
            map.write(data);
        }
    }
}
