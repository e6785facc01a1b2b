// Stand-in for YmCommon's Win32 file wrapper (NativeFileStream over CreateFile/ReadFile/
// WriteFile/SetFilePointer), written over FileStream. Opening for writing creates the file anew;
// opening for reading alone needs it to exist (FileNotFoundException otherwise).
using System;
using System.IO;

namespace Obtato.YmCommon.Win32
{
    [Flags]
    public enum AccessMode
    {
        Read = 1,
        Write = 2,
    }

    public enum MoveMethod
    {
        Begin = 0,
        Current = 1,
        End = 2,
    }

    [Flags]
    public enum FileAttributes
    {
        Hidden = 0x2,
        Normal = 0x80,
    }

    public sealed class NativeFileStream : IDisposable
    {
        private readonly FileStream stream;

        private NativeFileStream(FileStream stream)
        {
            this.stream = stream;
        }

        public static NativeFileStream Open(string path, AccessMode mode, FileAttributes attributes)
        {
            bool write = (mode & AccessMode.Write) != 0;
            FileStream stream = write
                ? new FileStream(path, FileMode.Create, (mode & AccessMode.Read) != 0 ? FileAccess.ReadWrite : FileAccess.Write, FileShare.Read)
                : new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            if (write)
            {
                try
                {
                    File.SetAttributes(path, (System.IO.FileAttributes)(int)attributes);
                }
                catch
                {
                }
            }
            return new NativeFileStream(stream);
        }

        public long GetFileSize()
        {
            return stream.Length;
        }

        public long SetPosition(long distance, MoveMethod method)
        {
            return stream.Seek(distance, (SeekOrigin)(int)method);
        }

        public void WriteBytes(byte[] buffer, int offset, int count)
        {
            stream.Write(buffer, offset, count);
        }

        public int ReadBytes(byte[] buffer, int offset, int count)
        {
            int total = 0;
            while (total < count)
            {
                int read = stream.Read(buffer, offset + total, count - total);
                if (read == 0) throw new EndOfStreamException();
                total += read;
            }
            return total;
        }

        public void Dispose()
        {
            stream.Dispose();
        }
    }
}
