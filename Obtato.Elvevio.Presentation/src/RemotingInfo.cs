/*
 * A MarshalByRefObject, so calls from another process over .NET remoting run on this instance and
 * raise its Signal event locally. The event passes a form's id, date, number and file path to the
 * subscribers.
 */
using System;

namespace Obtato.Elvevio.Presentation
{
    /// <summary>
    /// リモーティングでクライアントに情報を知らせるためのクラス
    /// </summary>
    public class RemotingInfo :
        MarshalByRefObject
    {
        #region デリゲートとイベントハンドラ

        public delegate void CallEventHandler(Guid? formId, DateTime? formDate, int? formNo, string yhlFileName);

        #endregion

        #region イベント

        public event CallEventHandler Signal;

        #endregion

        #region メソッド

        /// <summary>
        /// サーバーからクライアントへデータ(帳票ID、入力日、No)を通知する。
        /// </summary>
        /// <param name="formId">帳票のID</param>
        /// <param name="formDate">帳票の入力日</param>
        /// <param name="formNo">帳票のNo</param>
        /// <param name="yhlFileName">開く帳票のyhlファイルのフルパス名</param>
        public void SignalFormFileName(Guid? formId, DateTime? formDate, int? formNo, string yhlFileName)
        {
            // With no subscriber, the notification is dropped without error.
            if (Signal != null)
            {
                Signal(formId, formDate, formNo, yhlFileName);
            }
        }

        #endregion
    }
}
