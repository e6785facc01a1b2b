/*
 * Brings the process's main window in front of other windows through a topmost z-order change,
 * then shows and focuses it.
 */
using System;
using System.Diagnostics;

namespace Obtato.Elvevio.Presentation
{
    public class WindowSetupManager : IWindowSetupManager
    {
        /// <summary>メインウィンドウを最前面に出し、最前面属性を解除する。</summary>
        public void Setup()
        {
            // ウィンドウを最前面に表示すると同時に最前面ウィンドウの属性を解除する。
            var process = Process.GetCurrentProcess();
            // Because of SWP_NOSIZE and SWP_NOMOVE, the zero coordinates are ignored and only the
            // z-order changes.
            NativeMethods.SetWindowPos(
                process.MainWindowHandle,
                (IntPtr)NativeMethods.HWND_TOPMOST,
                0,
                0,
                0,
                0,
                NativeMethods.SWP_NOSIZE | NativeMethods.SWP_NOMOVE);
            NativeMethods.ShowWindow(process.MainWindowHandle, NativeMethods.SW_SHOW);
            NativeMethods.SetForegroundWindow(process.MainWindowHandle);
            NativeMethods.SetWindowPos(
                process.MainWindowHandle,
                (IntPtr)NativeMethods.HWND_NOTOPMOST,
                0,
                0,
                0,
                0,
                NativeMethods.SWP_NOSIZE | NativeMethods.SWP_NOMOVE);
        }
    }
}
