/*
 * Wraps the Win32 named file-mapping calls for read-only access to an existing block. The handle
 * from Open is kept in a field for Read. Read maps a view the size of T at offset zero, copies it
 * into a struct, and unmaps the view. IsExist probes by opening and at once closing a separate
 * handle. Dispose or the finalizer closes the stored handle once.
 */
using System;
using System.Runtime.InteropServices;
using Obtato.Invoice.Proxy.Util;

namespace Obtato.Invoice.Proxy.MMF
{
    public class MMFManager : IMMFManager, IDisposable
    {
        /// <summary>
        /// Zero until Open succeeds, and again after Dispose; Read uses whatever this holds.
        /// </summary>
        private IntPtr mmfHandle;
        private readonly string mmfName;
        private bool isDisposed = false;

        public MMFManager(string mmfName)
        {
            this.mmfHandle = IntPtr.Zero;
            this.mmfName = mmfName;
        }

        /// <summary>
        /// MMFを開く
        /// </summary>
        /// <returns></returns>
        public bool Open()
        {
            this.mmfHandle = OpenImpl();
            // Returns false when no handle comes back, for example when no block of that name
            // exists; the field is overwritten either way.
            return this.mmfHandle != IntPtr.Zero;
        }

        private IntPtr OpenImpl()
        {
            uint dwDesiredAccess = Win32.FILE_MAP_READ;
            const bool bInheritHandle = false;
            return Win32.OpenFileMapping(dwDesiredAccess, bInheritHandle, this.mmfName);
        }

        /// <summary>
        /// MMFが存在するか
        /// </summary>
        /// <returns></returns>
        public bool IsExist()
        {
            var handle = IntPtr.Zero;
            try
            {
                handle = this.OpenImpl();

                return handle != IntPtr.Zero;
            }
            finally
            {
                if (handle != IntPtr.Zero)
                {
                    Win32.CloseHandle(handle);
                }

                // Clears the thread's last-error code so a failed probe leaves no error for later
                // GetLastError checks.
                Win32.SetLastError(0);
            }
        }

        /// <summary>
        /// MMFからデータを読み取る
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T Read<T>() where T : struct
        {
            const uint dwFileOffsetHigh = 0;
            const uint dwFileOffsetLong = 0;
            var lpView = IntPtr.Zero;

            try
            {
                // Both offsets are zero, so the struct must start at the very beginning of the
                // block; the view length is the marshalled size of T.
                lpView = Win32.MapViewOfFileEx(this.mmfHandle, Win32.FILE_MAP_READ, dwFileOffsetHigh, dwFileOffsetLong,
                               (uint)Marshal.SizeOf(typeof(T)), IntPtr.Zero);

                return (T)Marshal.PtrToStructure(lpView, typeof(T));
            }
            finally
            {
                // Unmapping in finally releases the view even if marshalling throws; the struct
                // already returned is a separate copy.
                if (lpView != IntPtr.Zero)
                {
                    Win32.UnmapViewOfFile(lpView);
                }
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // This guard makes repeated Dispose calls harmless.
            if (this.isDisposed)
            {
                return;
            }

            if (this.mmfHandle != IntPtr.Zero)
            {
                Win32.CloseHandle(this.mmfHandle);
                this.mmfHandle = IntPtr.Zero;
            }

            this.isDisposed = true;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~MMFManager()
        {
            this.Dispose(false);
        }
    }
}
