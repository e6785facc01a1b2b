// Stand-in for the host's shared-memory reader: opens the named memory-mapped file the host
// creates and reads one structure from its start.
using System;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;

namespace Obtato.CommonApp.CCProxy.Communication.Communicate.SharedMemory
{
    public class MMFManager
    {
        private readonly string name;
        private int size;
        private MemoryMappedFile mmf;

        public MMFManager(string name)
        {
            this.name = name;
        }

        /// <summary>Sets the view size to that of T.</summary>
        public void Setup<T>() where T : struct
        {
            size = Marshal.SizeOf(typeof(T));
        }

        /// <summary>Opens the mapping; throws when the host has not created it.</summary>
        public void Open()
        {
            mmf = MemoryMappedFile.OpenExisting(name, MemoryMappedFileRights.Read);
        }

        public T Read<T>() where T : struct
        {
            if (mmf == null) throw new InvalidOperationException("not opened");
            byte[] bytes = new byte[size];
            using (var view = mmf.CreateViewStream(0, size, MemoryMappedFileAccess.Read))
            {
                view.Read(bytes, 0, size);
            }
            GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try
            {
                return (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
            }
            finally
            {
                handle.Free();
            }
        }
    }
}
