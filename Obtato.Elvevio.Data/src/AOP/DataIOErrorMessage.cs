/*
 * Turns an exception into a short Japanese message by taking the low 16 bits of its HRESULT as a
 * Win32 error code. Five known codes get fixed text, and any other code is shown in hex.
 */
using System;
using System.Runtime.InteropServices;
using Unity;

namespace Obtato.Elvevio.Data.AOP
{
    public class DataIOErrorMessage
    {
        private const uint ERROR_FILE_NOT_FOUND = 0x02;
        private const uint ERROR_PATH_NOT_FOUND = 0x03;
        private const uint ERROR_ACCESS_DENIED = 0x05;
        private const uint ERROR_SHARING_VIOLATION = 0x20;
        private const uint ERROR_DISK_FULL = 0x70;

        private Func<Exception, uint> _getHRForException;

        [InjectionConstructor]
        public DataIOErrorMessage() : this(ex => (uint)Marshal.GetHRForException(ex)) { }

        public DataIOErrorMessage(Func<Exception, uint> getHRForException)
        {
            _getHRForException = getHRForException;
        }

        public string GetMessage(Exception ex)
        {
            uint code = GetWin32ErrorForException(ex);

            switch (code)
            {
                case ERROR_FILE_NOT_FOUND: return "ファイルが見つかりません。";
                case ERROR_PATH_NOT_FOUND: return "パスが見つかりません。";
                case ERROR_ACCESS_DENIED: return "アクセスが拒否されました。";
                case ERROR_SHARING_VIOLATION: return "別のプロセスが使用中です。";
                case ERROR_DISK_FULL: return "ディスクに十分な空き領域がありません。";
                // Unknown codes print as eight uppercase hex digits, so code 0x57 becomes
                // "(0x00000057)。".
                default: return String.Format("(0x{0:X8})。", code);
            }
        }

        private uint GetWin32ErrorForException(Exception ex)
        {
            // Masking keeps only the low word, so HRESULT 0x80070020 gives 0x20, the
            // sharing-violation case above.
            return _getHRForException(ex) & 0xFFFF;
        }
    }
}
