/*
 * Opens a URL with the shell's default handler. The launch is skipped if ProcessStartLimitter saw
 * the same URL within the last three seconds. Invalid URLs and failed launches are logged with the
 * error codes and message supplied by the caller.
 */
using System;
using System.Diagnostics;
using Obtato.MessageCenter.Client.Log;

namespace Obtato.MessageCenter.Client
{
    /// <summary>
    /// Webページ遷移ユーティリティ
    /// </summary>
    public static class ShowWebUtility
    {
        public static void ShowWeb(string url, int errMaincode, int errSubCode, string errString)
        {
            try
            {
                Uri uri = new Uri(url);
                // The limiter compares the normalized AbsoluteUri, not the raw string passed in.
                var info = new ProcessStartInfo(uri.AbsoluteUri);
                if (ProcessStartLimitter.Instance.CanStartProcess(info) == false)
                {
                    return;
                }

                // The process object is disposed at once; using also accepts the null that
                // Process.Start can return when no new process is created.
                using (Process.Start(info))
                {
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.Error(new MaintenanceCode(errMaincode, errSubCode), errString, ex);
            }
        }
    }
}
