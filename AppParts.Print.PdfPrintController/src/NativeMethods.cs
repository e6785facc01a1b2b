/*
 * Forwards the preview-dialog notice to the host's native controller and wraps three screen-DC
 * calls so they still return usable values off Windows. NativeMethods calls into the host DLL only
 * when a nonzero controller pointer is passed. SafeNativeMethods decides once whether the user32
 * and gdi32 imports may be used; otherwise GetDC gives a zero handle, ReleaseDC gives 1 and
 * GetDeviceCaps is answered from GDI+.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace AppParts.Print.PdfPrintController
{
    internal static class NativeMethods
    {
        /// <summary>The host's native print controller, told that the preview dialog is being shown.</summary>
        [DllImport("NativePrintController.dll", EntryPoint = "INativePrintControllerOnShowDialog")]
        private static extern void OnShowDialog(IntPtr nativePrintController);

        internal static void INativePrintControllerOnShowDialog(IntPtr nativePrintController)
        {
            // Without the host (examples, tests) no controller is handed in.
            if (nativePrintController != IntPtr.Zero)
            {
                OnShowDialog(nativePrintController);
            }
        }
    }

    internal static class SafeNativeMethods
    {
        /// <summary>
        /// Read once, when the type is initialised; every wrapper below branches on it, so the
        /// imports are never called off Windows.
        /// </summary>
        private static readonly bool IsWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

        [DllImport("user32.dll", EntryPoint = "GetDC")]
        private static extern IntPtr NativeGetDC(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
        private static extern int NativeReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps")]
        private static extern int NativeGetDeviceCaps(IntPtr hdc, int index);

        internal static IntPtr GetDC(IntPtr hWnd)
        {
            return IsWindows ? NativeGetDC(hWnd) : IntPtr.Zero;
        }

        internal static int ReleaseDC(IntPtr hWnd, IntPtr hDC)
        {
            return IsWindows ? NativeReleaseDC(hWnd, hDC) : 1;
        }

        internal static int GetDeviceCaps(IntPtr hdc, int index)
        {
            if (IsWindows) return NativeGetDeviceCaps(hdc, index);

            // Mono has no user32/gdi32: the screen resolution comes from GDI+ (88 LOGPIXELSX, 90 LOGPIXELSY).
            using (var g = Graphics.FromHwnd(IntPtr.Zero))
            {
                // Any index other than 90 yields the horizontal resolution, and the float DPI is
                // truncated, so 96.0 gives 96.
                return (int)(index == 90 ? g.DpiY : g.DpiX);
            }
        }
    }
}
