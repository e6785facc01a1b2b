/*
 * Carries the nullable result that a view model hands to its window when it asks that window to
 * close.
 */
using System;

namespace Obtato.Elvevio.Presentation.Dialog
{
    /// <summary>
    /// WindowCloseRequestのコールバック
    /// </summary>
    /// <remarks>
    /// Windowのクローズ要求時に渡す結果を保持する。
    /// </remarks>
    public class CloseRequestEventArgs : EventArgs
    {
        internal CloseRequestEventArgs(bool? result) { this.Result = result; }
        public bool? Result { get; private set; }
    }
}
