/*
 * A command that opens its parameter's text with Process.Start and logs any failure instead of
 * rethrowing it. CanExecute requires a non-null parameter whose text is not empty.
 */
using System;
using System.Diagnostics;
using Obtato.Invoice.Proxy.Log;

namespace Obtato.Invoice.Proxy.UI.Command
{
    public class LinkNavigateCommand : CommandBase
    {
        public override void Execute(object parameter)
        {
            try
            {
                LinkNavigate(parameter.ToString());
            }
            catch(Exception e)
            {
                LoggerModel.Instance.WriteError("リンクの起動に失敗しました", e);
            }
        }

        public override bool CanExecute(object parameter)
        {
            return parameter != null && !string.IsNullOrEmpty(parameter.ToString());
        }

        private static void LinkNavigate(string url)
        {
            // The started process is discarded and nothing waits for it.
            _ = Process.Start(url);
        }
    }
}
