/*
 * Reads a fixed-layout struct from the start of an existing named memory-mapped file, opened
 * read-only through System.IO.MemoryMappedFiles. Open must succeed before Read, because Read uses
 * the mapping that Open stores. IsExist only probes: it opens its own handle and closes it at
 * once. A missing mapping makes both return false rather than throw. Dispose releases the stored
 * mapping.
 */
using System;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;

namespace Obtato.Invoice.Proxy.MMF
{
    /// <summary>
    /// Read-only access to the named shared-memory block through System.IO.MemoryMappedFiles,
    /// for platforms without the kernel32 file-mapping calls (Mono). Windows uses MMFManager.
    /// </summary>
    internal class MemoryMappedFileManager : IMMFManager
    {
        private readonly string mmfName;
        private MemoryMappedFile mmf;

        public MemoryMappedFileManager(string mmfName)
        {
            this.mmfName = mmfName;
        }

        public bool Open()
        {
            this.mmf = OpenImpl();
            return this.mmf != null;
        }

        public bool IsExist()
        {
            using (var handle = OpenImpl())
            {
                return handle != null;
            }
        }

        public T Read<T>() where T : struct
        {
            // Reads exactly the struct's marshalled size from offset 0; for a struct of two ints,
            // that is 8 bytes.
            var size = Marshal.SizeOf(typeof(T));
            var data = new byte[size];
            using (var view = this.mmf.CreateViewStream(0, size, MemoryMappedFileAccess.Read))
            {
                view.Read(data, 0, size);
            }

            // The buffer is pinned so its address stays fixed while PtrToStructure builds a T from
            // the bytes; the finally block frees the pin even if marshalling throws.
            var pinned = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                return (T)Marshal.PtrToStructure(pinned.AddrOfPinnedObject(), typeof(T));
            }
            finally
            {
                pinned.Free();
            }
        }

        public void Dispose()
        {
            if (this.mmf != null)
            {
                this.mmf.Dispose();
                // Set to null so a second Dispose does nothing.
                this.mmf = null;
            }
        }

        private MemoryMappedFile OpenImpl()
        {
            try
            {
                return MemoryMappedFile.OpenExisting(this.mmfName, MemoryMappedFileRights.Read);
            }
            catch (System.IO.FileNotFoundException)
            {
                // Only a missing mapping becomes null; any other exception from OpenExisting
                // propagates to the caller.
                return null;
            }
        }
    }
}
