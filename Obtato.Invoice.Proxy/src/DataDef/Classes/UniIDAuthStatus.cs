/*
 * Lays out the authorization result for unmanaged marshaling: fields in declared order with no
 * padding, fixed-length inline strings, a 4-byte boolean, and enums stored as integers.
 */
using System.Runtime.InteropServices;

namespace Obtato.Invoice.Proxy.DataDef.Classes
{
    /// <summary>
    /// 認可処理結果状態
    /// </summary>
    enum StatusType
    {
        /// <summary>
        /// Values count up from 0 in declared order, so inserting or reordering members changes
        /// what a stored integer means.
        /// </summary>
        Booting,
        NotYet,
        Loggedin
    }

    /// <summary>
    /// 認可処理結果エラー内容
    /// </summary>
    enum UniIDAuthErrorType
    {
        UnKnown,
        TimeOut,
        ErrorAuth,
        FailIDorPassword,
        AlreadyLocked,
        PasswordExpired,
        ServerMaintenance,
        ServerError
    }

    /// <summary>
    /// 認可処理結果情報を定義する
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct UniIDAuthInfo
    {
        public StatusType Status;
        /// <summary>
        /// Holds 257 inline characters, so at most 256 fit before the terminating null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
        public string AccessToken;
        public UniIDAuthErrorType ErrorType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2049)]
        public string ErrorInfo;
        [MarshalAs(UnmanagedType.Bool)]
        public bool IsUserInfoType2;
    }
}
