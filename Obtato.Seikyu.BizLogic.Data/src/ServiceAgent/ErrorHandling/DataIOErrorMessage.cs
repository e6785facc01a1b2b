/*
 * Turns an exception from file I/O into a short Japanese message for the user. The Win32 error
 * code comes from the low 16 bits of the exception's HRESULT. That HRESULT is obtained through a
 * function that the parameterless constructor binds to Marshal.GetHRForException and that the
 * second constructor lets a caller replace. Known codes map to fixed texts, and any other code is
 * shown in hex.
 */
using System;
using System.Runtime.InteropServices;
using Unity;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent.ErrorHandling
{
    /// <summary>
    /// データIOの例外からエラーメッセージを取得する
    /// </summary>
    public class DataIOErrorMessage
    {
        private const uint ERROR_FILE_NOT_FOUND = 2;
        private const uint ERROR_PATH_NOT_FOUND = 3;
        private const uint ERROR_ACCESS_DENIED = 5;
        private const uint ERROR_SHARING_VIOLATION = 32;
        private const uint ERROR_DISK_FULL = 112;

        /// <summary>
        /// Set once in a constructor; GetMessage reaches it only through GetWin32ErrorForException.
        /// </summary>
        private Func<Exception, uint> _getHRForException;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        [InjectionConstructor]
        public DataIOErrorMessage() : this(ex => unchecked((uint)Marshal.GetHRForException(ex)))
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="getHRForException"></param>
        public DataIOErrorMessage(Func<Exception, uint> getHRForException)
        {
            _getHRForException = getHRForException;
        }

        /// <summary>
        /// エラーメッセージを取得する
        /// </summary>
        /// <param name="ex">発生した例外</param>
        /// <returns></returns>
        public string GetMessage(Exception ex)
        {
            uint win32Error = GetWin32ErrorForException(ex);
            switch (win32Error)
            {
                case ERROR_FILE_NOT_FOUND:
                    return "ファイルが見つかりません。";

                case ERROR_PATH_NOT_FOUND:
                    return "パスが見つかりません。";

                case ERROR_ACCESS_DENIED:
                    return "アクセスが拒否されました。";

                case ERROR_SHARING_VIOLATION:
                    return "別のプロセスが使用中です。";

                case ERROR_DISK_FULL:
                    return "ディスクに十分な空き領域がありません。";

                default:
                    // An unlisted code such as 87 gives "(0x00000057)。".
                    return $"(0x{win32Error:X8})。";
            }
        }

        private uint GetWin32ErrorForException(Exception ex)
        {
            // Example: a sharing violation surfaces as HRESULT 0x80070020, and masking with 0xFFFF
            // leaves 0x20, which is 32.
            return _getHRForException(ex) & 0xFFFF;
        }
    }
}
