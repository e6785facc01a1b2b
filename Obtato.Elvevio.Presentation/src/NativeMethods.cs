/*
 * Declares the user32 window functions and constants used to show a window, bring it to the
 * foreground and change its z-order.
 */
using System;
using System.Runtime.InteropServices;

namespace Obtato.Elvevio.Presentation
{
    internal class NativeMethods
    {
        internal const int SW_SHOW = 5;
        /// <summary>
        /// The HWND values are cast to IntPtr and passed as hWndInsertAfter; SWP_NOSIZE together
        /// with SWP_NOMOVE makes SetWindowPos ignore the position and size arguments.
        /// </summary>
        internal const int HWND_NOTOPMOST = -2;
        internal const int HWND_TOPMOST = -1;
        internal const uint SWP_NOSIZE = 0x0001;
        internal const uint SWP_NOMOVE = 0x0002;

        [DllImport("USER32.DLL", CharSet = CharSet.Auto)]
        internal static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("USER32.DLL", CharSet = CharSet.Auto)]
        internal static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("USER32.DLL", CharSet = CharSet.Auto)]
        internal static extern bool SetWindowPos(
            IntPtr hWnd,
            IntPtr hWndInsertAfter,
            int X,
            int Y,
            int cx,
            int cy,
            uint uFlags);
    }
}
