/*
 * Handles, in the running instance, a signal sent by a later one. It restores the screen and
 * activates the window through lazily created managers. Then, unless a modal dialog is open, it
 * opens the form by ID, or restores data from the given file name when no ID was sent.
 */
using System;

namespace Obtato.Elvevio.Presentation
{
    /// <summary>
    /// シグナル通知アクション管理型
    /// </summary>
    public class SignalActionManager : ISignalActionManager
    {
        /// <summary>
        /// ウィンドウセットアップ管理型
        /// </summary>
        private IWindowSetupManager _winMgr;

        /// <summary>
        /// 中継器用メッセージ管理方
        /// </summary>
        private IMediatorMessageManager _medMsgMgr;

        /// <summary>
        /// ウィンドウセットアップ管理型
        /// </summary>
        private IWindowSetupManager WinMgr
        {
            get
            {
                if (this._winMgr == null)
                {
                    this._winMgr = new WindowSetupManager();
                }
                return this._winMgr;
            }
            set
            {
                this._winMgr = value;
            }
        }

        /// <summary>
        /// 中継器用メッセージ管理方
        /// </summary>
        private IMediatorMessageManager MedMsgMgr
        {
            // Created on first use unless a value was assigned through the setter first.
            get
            {
                if (this._medMsgMgr == null)
                {
                    this._medMsgMgr = new MediatorMessageManager();
                }
                return this._medMsgMgr;
            }
            set
            {
                this._medMsgMgr = value;
            }
        }

        /// <summary>
        /// シグナル通知が行われたとき
        /// </summary>
        public void OnSignal(Guid? formId, DateTime? formDate, int? formNo, string yhlFileName)
        {
            // 中継器用のメッセージ処理
            this.MedMsgMgr.RestoreScreen();

            // ウィンドウをActiveにする
            this.WinMgr.Setup();

            // モーダル中だったら以降の処理を実行させない。
            // 帳票が最前面になるだけ
            if (this.MedMsgMgr.GetModalState())
            {
                // With a modal dialog showing, the window is only brought forward and the form ID
                // and file are dropped.
                return;
            }

            // IDがあったらそれで開く
            if (formId != null)
            {
                // formId takes precedence over the file name. formDate and formNo may be null and
                // are passed through unchanged.
                this.MedMsgMgr.AddFormEditWorkspace(formId.Value, formDate, formNo);
            }
            else
            {
                // Null and empty file names both do nothing.
                if (yhlFileName != null && !string.IsNullOrEmpty(yhlFileName))
                {
                    this.MedMsgMgr.RestoreEnterpriseData(yhlFileName);
                }
            }
        }
    }
}
