using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;

namespace MemoryMap
{
    /// <summary>
    /// One map shared with the simulator's side, holding a single structure of the given layout. It
    /// is backed by a file in the temporary folder, so that other processes see it under Mono too.
    /// </summary>
    public sealed class SharedMap
    {
        public readonly Type layout;
        private readonly string path;
        private MemoryMappedFile file;
        private MemoryMappedViewAccessor view;

        public SharedMap(string name, Type layout)
        {
            this.layout = layout;
            path = Path.Combine(Path.GetTempPath(), name + ".map");
        }

        public void openOrCreate()
        {
            file = MemoryMappedFile.CreateFromFile(path, FileMode.OpenOrCreate, null, Marshal.SizeOf(layout));
        }

        public void initialize()
        {
            view = file.CreateViewAccessor(0, Marshal.SizeOf(layout));
        }

        public object read()
        {
            return Marshal.PtrToStructure(view.SafeMemoryMappedViewHandle.DangerousGetHandle(), layout);
        }

        public void write(object value)
        {
            Marshal.StructureToPtr(value, view.SafeMemoryMappedViewHandle.DangerousGetHandle(), false);
        }
    }
}
