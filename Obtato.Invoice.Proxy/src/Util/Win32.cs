using System;
using System.Runtime.InteropServices;

namespace Obtato.Invoice.Proxy.Util
{
    /// <summary>
    /// Summary description for Win32.
    /// </summary>
    internal static class Win32
    {
        /// <summary>
        /// Declared as static readonly rather than const, so they cannot be used as case labels or
        /// attribute arguments.
        /// </summary>
        public static readonly int WM_COPYDATA = 0x4a;
        public static readonly int WM_USER = 0x0400;
        public static readonly uint FILE_MAP_READ = 0x0004;
        public static readonly uint FILE_MAP_WRITE = 0x0002;
        public static readonly uint PAGE_READWRITE = 0x04;
        /// <summary>
        /// Compare to this only after casting IntPtr to int.
        /// </summary>
        public static readonly int INVALID_HANDLE_VALUE = (-1);
        public static readonly int ERROR_ALREADY_EXISTS = 0xB7;
        public static readonly int ERROR_NO_TOKEN = 0x000003F0;

        [DllImport("user32.dll", EntryPoint = "FindWindowEx", SetLastError = true)]
        public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId", SetLastError = true)]
        public static extern IntPtr GetWindowThreadProcessId(
            IntPtr hWnd,
            out int lpdwProcessId
        );

        /// <summary>
        /// Sends synchronously. The data lpData points to only has to stay valid until the call
        /// returns.
        /// </summary>
        public static int SendMessage(IntPtr hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam)
        {
            NATIVE_COPYDATASTRUCT native = new NATIVE_COPYDATASTRUCT();
            native.dwData = new IntPtr(lParam.dwData);
            native.cbData = lParam.cbData;
            native.lpData = lParam.lpData;
            return SendMessageNative(hWnd, Msg, wParam, ref native);
        }

        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessageNative(IntPtr hWnd, int Msg, int wParam, ref NATIVE_COPYDATASTRUCT lParam);

        [StructLayout(LayoutKind.Sequential)]
        private struct NATIVE_COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        /// <summary>
        /// cbData is the byte count at lpData. The receiving process copies the data during the
        /// message.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            /// <summary>
            /// dwData is declared int, so it is 32 bits here; SendMessage widens it to the
            /// pointer-sized native field.
            /// </summary>
            public int dwData;
            public int cbData;
            public IntPtr lpData;
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr OpenFileMapping(
            uint dwDesiredAccess, // アクセスモード
            bool bInheritHandle, // 継承オプション
            string lpName // オブジェクト名
        );

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr CreateFileMapping(
            IntPtr hFile,
            IntPtr lpFileMappingAttributes,
            uint flProtect,
            uint dwMaximumSizeHigh,
            uint dwMaximumSizeLow,
            string lpName
        );

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(
            IntPtr hObject // オブジェクトのハンドル
        );

        /// <summary>
        /// No SetLastError is given, so Marshal.GetLastWin32Error is not reliable after a failure.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern IntPtr MapViewOfFileEx(
            IntPtr hFileMappingObject,  // ファイルマッピングオブジェクトのハンドル
            uint dwDesiredAccess,       // アクセスモード
            uint dwFileOffsetHigh,      // オフセット位置
            uint dwFileOffsetLow,       // オフセット位置
            uint dwNumberOfBytesToMap,  // バイト数
            IntPtr lpBaseAddress        // マッピング開始アドレス
        );

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool UnmapViewOfFile(
            IntPtr lpBaseAddress // マッピングのベースアドレス
        );

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern void SetLastError(uint dwErrorCode);

        /// <summary>
        /// MB_ values can be combined with OR, for example MB_OKCANCEL | MB_ICONWARNING gives 0x31.
        /// </summary>
        public static readonly int MB_OKCANCEL = 1;
        public static readonly int MB_YESNO = 4;
        public static readonly int MB_OK = 0;
        public static readonly int MB_ICONERROR = 0x10;
        public static readonly int MB_ICONINFO = 0x20;
        public static readonly int MB_ICONWARNING = 0x30;
        public static readonly uint MessageBoxResultOK = 1;
        public static readonly uint MessageBoxResultYes = 6;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern uint MessageBox(IntPtr hWnd, String text, String caption, int options);


        /// <summary>
        /// With WH_CBT, HCBT_ACTIVATE comes just before the message box becomes active. That is the
        /// moment to rename buttons with the ID_BUT_ values.
        /// </summary>
        public static readonly int WH_CBT = 5;
        public static readonly int HCBT_ACTIVATE = 5;
        public static readonly int ID_BUT_OK = 1;
        public static readonly int ID_BUT_CANCEL = 2;
        public static readonly int ID_BUT_ABORT = 3;
        public static readonly int ID_BUT_RETRY = 4;
        public static readonly int ID_BUT_IGNORE = 5;
        public static readonly int ID_BUT_YES = 6;
        public static readonly int ID_BUT_NO = 7;

        /// <summary>
        /// Keep the HOOKPROC delegate referenced until UnhookWindowsHookEx runs. Otherwise the GC
        /// can collect it while native code still calls it.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SetWindowsHookEx(int idHook, HOOKPROC lpfn,
         IntPtr hInstance, IntPtr threadId);

        [DllImport("user32.dll")]
        public static extern bool UnhookWindowsHookEx(IntPtr hHook);

        [DllImport("user32.dll")]
        public static extern IntPtr CallNextHookEx(IntPtr hHook, int nCode,
          IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// The thread id goes in a pointer-sized return so it can be passed to SetWindowsHookEx's
        /// threadId.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern IntPtr GetCurrentThreadId();

        public delegate IntPtr HOOKPROC(int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool SetDlgItemText(IntPtr hWnd, int nIDDlgItem,
          string lpString);

        [DllImport("user32.dll")]
        public static extern IntPtr GetDlgItem(IntPtr hDlg, int nIDDlgItem);

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        /// <summary>
        /// lpPoint is declared out, but the API reads the screen point from it. The struct still
        /// goes in by reference, so the caller's values arrive.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ScreenToClient(IntPtr hWnd, out POINT lpPoint);

        /// <summary>
        /// hWndInsertAfter is an int here, so the special insert-after handles pass as ints. With
        /// SWP_NOZORDER it is ignored.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, int hWndInsertAfter,
          int x, int y, int cx, int cy, uint uFlags);

        public static readonly uint SWP_NOZORDER = 0x0004;
        public static readonly uint SWP_SHOWWINDOW = 0x0040;

        public struct POINT
        {
            public int x;
            public int y;
        };

        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }
        /// <summary>
        /// This is the World identifier authority. Used with SECURITY_WORLD_RID, it builds the
        /// Everyone SID.
        /// </summary>
        public static readonly SID_IDENTIFIER_AUTHORITY SECURITY_WORLD_SID_AUTHORITY = new SID_IDENTIFIER_AUTHORITY() { Value = new byte[] { 0, 0, 0, 0, 0, 1 } };
        public static readonly int SPECIFIC_RIGHTS_ALL = 0xFFFF;
        /// <summary>
        /// Combined with OR, SPECIFIC_RIGHTS_ALL | STANDARD_RIGHTS_ALL gives 0x1FFFFF.
        /// </summary>
        public static readonly int STANDARD_RIGHTS_ALL = 0x1F0000;

        /// <summary>
        /// The SID returned in pSid must be released with FreeSid.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool AllocateAndInitializeSid(
            ref SID_IDENTIFIER_AUTHORITY pIdentifierAuthority,
            byte nSubAuthorityCount,
            int dwSubAuthority0,
            int dwSubAuthority1,
            int dwSubAuthority2,
            int dwSubAuthority3,
            int dwSubAuthority4,
            int dwSubAuthority5,
            int dwSubAuthority6,
            int dwSubAuthority7,
            out IntPtr pSid
        );

        [DllImport("advapi32.dll")]
        public static extern IntPtr FreeSid(IntPtr pSid);

        public static readonly int SECURITY_WORLD_RID = 0x00000000;
        public static readonly int NO_INHERITANCE = 0;

        public enum TRUSTEE_TYPE : int
        {
            TRUSTEE_IS_UNKNOWN = 0,
            TRUSTEE_IS_USER,
            TRUSTEE_IS_GROUP,
            TRUSTEE_IS_DOMAIN,
            TRUSTEE_IS_ALIAS,
            TRUSTEE_IS_WELL_KNOWN_GROUP,
            TRUSTEE_IS_DELETED,
            TRUSTEE_IS_INVALID,
            TRUSTEE_IS_COMPUTER,
        };

        public enum TRUSTEE_FORM : int
        {
            TRUSTEE_IS_SID = 0,
            TRUSTEE_IS_NAME,
            TRUSTEE_BAD_FORM,
            TRUSTEE_IS_OBJECTS_AND_SID,
            TRUSTEE_IS_OBJECTS_AND_NAME,
        };

        public enum MULTIPLE_TRUSTEE_OPERATION : int
        {
            NO_MULTIPLE_TRUSTEE = 0,
            TRUSTEE_IS_IMPERSONATE,
        };

        /// <summary>
        /// Field order and types must match the native TRUSTEE layout exactly, because it is
        /// marshaled by position.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct TRUSTEE
        {
            public IntPtr pMultipleTrustee;
            public MULTIPLE_TRUSTEE_OPERATION MultipleTrusteeOperation;
            public TRUSTEE_FORM TrusteeForm;
            public TRUSTEE_TYPE TrusteeType;
            public IntPtr ptstrName;
        }

        public struct SID_IDENTIFIER_AUTHORITY
        {
            /// <summary>
            /// The array must have exactly 6 bytes to marshal in place.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public byte[] Value;
        }

        public enum ACCESS_MODE : int
        {
            NOT_USED_ACCESS = 0,
            GRANT_ACCESS,
            SET_ACCESS,
            DENY_ACCESS,
            REVOKE_ACCESS,
            SET_AUDIT_SUCCESS,
            SET_AUDIT_FAILURE
        };

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct EXPLICIT_ACCESS
        {
            public int grfAccessPermissions;
            public ACCESS_MODE grfAccessMode;
            public int grfInheritance;
            public TRUSTEE Trustee;
        }

        /// <summary>
        /// Returns an error code (ERROR_SUCCESS on success), not a bool. NewAcl is allocated
        /// natively and must be freed by the caller.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int SetEntriesInAcl(
            int cCountOfExplicitEntries,
            ref EXPLICIT_ACCESS pListOfExplicitEntries,
            IntPtr OldAcl,
            out IntPtr NewAcl
        );

        /// <summary>
        /// Opaque layout mirroring the native descriptor. The fields are private because only the
        /// API reads or writes them.
        /// </summary>
        public struct SECURITY_DESCRIPTOR
        {
            byte revision; byte size; short control;
            IntPtr owner; IntPtr group; IntPtr sacl; IntPtr dacl;
        }

        public struct SECURITY_ATTRIBUTES
        {
            public int nLength;
            public IntPtr lpSecurityDescriptor;
            public int bInheritHandle;
        }

        public static readonly int SECURITY_DESCRIPTOR_MIN_LENGTH = 20;
        public static readonly uint SECURITY_DESCRIPTOR_REVISION = 1;

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool InitializeSecurityDescriptor(
            out SECURITY_DESCRIPTOR SecurityDescriptor,
            uint dwRevision
        );

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool SetSecurityDescriptorDacl(
            ref SECURITY_DESCRIPTOR sd,
            bool daclPresent,
            IntPtr dacl,
            bool daclDefaulted
        );

        public static readonly int ERROR_SUCCESS = 0;


        /// <summary>
        /// The callback should return nonzero to continue enumerating and zero to stop. Keep the
        /// delegate alive for the whole call.
        /// </summary>
        public delegate int EnumerateWindowsCallback(IntPtr hWnd, int lParam);
        [DllImport("user32")]
        public static extern int EnumWindows(EnumerateWindowsCallback lpEnumFunc, int lParam);


    }
}
