/*
 * Creates, reads and saves Windows shortcut files by driving the shell's COM link object through
 * IShellLinkW, cast to IPersistFile for file input and output. The single COM object made in the
 * constructor holds all state: the path property and the load and save calls act on it. Dispose
 * releases it, after which no other member may be used.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;

namespace Obtato.Elvevio.Data.DataAccess
{
    /// <summary>
    /// Windows shell shortcut (.lnk) file, through the shell's IShellLinkW and IPersistFile.
    /// </summary>
    internal class ShellLink : IDisposable
    {
        private const int MAX_PATH = 260;
        private const uint SLR_NO_UI = 0x1;
        private const uint SLR_ANY_MATCH = 0x2;

        private IShellLinkW _link;

        public ShellLink()
        {
            _link = (IShellLinkW)new CShellLink();
        }

        /// <summary>The .lnk file saved to or opened from.</summary>
        public string ShortCutFile { get; set; }

        /// <summary>The path the shortcut points at.</summary>
        public string Target
        {
            get
            {
                // MAX_PATH characters are reserved and that size is passed as the buffer length;
                // no find data is requested and the flags are 0.
                var sb = new StringBuilder(MAX_PATH);
                _link.GetPath(sb, sb.Capacity, IntPtr.Zero, 0);
                return sb.ToString();
            }
            set
            {
                _link.SetPath(value);
            }
        }

        public void Save()
        {
            ((IPersistFile)_link).Save(ShortCutFile, true);
        }

        /// <summary>
        /// Loads the shortcut and resolves it without showing any dialog.
        /// </summary>
        public void OpenWithoutUI(string linkFile)
        {
            ShortCutFile = linkFile;
            ((IPersistFile)_link).Load(linkFile, 0);
            // Load mode 0 is read access. Resolve runs with no owner window, and its flags combine
            // SLR_ANY_MATCH and SLR_NO_UI with a value in the upper 16 bits.
            _link.Resolve(IntPtr.Zero, SLR_ANY_MATCH | SLR_NO_UI | (1u << 16));
        }

        public void Dispose()
        {
            // Nulling the field makes a second Dispose do nothing.
            if (_link != null)
            {
                Marshal.ReleaseComObject(_link);
                _link = null;
            }
        }

        [ComImport, Guid("00021401-0000-0000-C000-000000000046")]
        private class CShellLink
        {
        }

        /// <summary>
        /// COM calls go by method slot, so these declarations must keep this exact order and count
        /// even where unused here. Reordering or removing one would call the wrong method.
        /// </summary>
        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("000214F9-0000-0000-C000-000000000046")]
        private interface IShellLinkW
        {
            void GetPath([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszFile, int cchMaxPath, IntPtr pfd, uint fFlags);
            void GetIDList(out IntPtr ppidl);
            void SetIDList(IntPtr pidl);
            void GetDescription([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszName, int cchMaxName);
            void SetDescription([MarshalAs(UnmanagedType.LPWStr)] string pszName);
            void GetWorkingDirectory([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszDir, int cchMaxPath);
            void SetWorkingDirectory([MarshalAs(UnmanagedType.LPWStr)] string pszDir);
            void GetArguments([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszArgs, int cchMaxPath);
            void SetArguments([MarshalAs(UnmanagedType.LPWStr)] string pszArgs);
            void GetHotkey(out short pwHotkey);
            void SetHotkey(short wHotkey);
            void GetShowCmd(out int piShowCmd);
            void SetShowCmd(int iShowCmd);
            void GetIconLocation([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszIconPath, int cchIconPath, out int piIcon);
            void SetIconLocation([MarshalAs(UnmanagedType.LPWStr)] string pszIconPath, int iIcon);
            void SetRelativePath([MarshalAs(UnmanagedType.LPWStr)] string pszPathRel, uint dwReserved);
            void Resolve(IntPtr hwnd, uint fFlags);
            void SetPath([MarshalAs(UnmanagedType.LPWStr)] string pszFile);
        }
    }
}
