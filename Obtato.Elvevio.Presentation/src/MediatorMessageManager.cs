/*
 * Turns calls into named Mediator messages. Each message is sent through Dispatcher.Invoke on the
 * application's dispatcher, so callers on any thread reach colleagues on the UI thread. Invoke
 * blocks until the handlers have run, and GetModalState depends on this to read back its answer.
 */
using System;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.Arguments;

namespace Obtato.Elvevio.Presentation
{
    /// <summary>
    /// Messengerを通じて、メッセージをやりとりさせる処理クラス
    /// </summary>
    public class MediatorMessageManager : IMediatorMessageManager
    {
        #region IMediatorMessageManager メンバ

        public void RestoreScreen()
        {
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                Mediator.Instance.NotifyColleagues<object>("RecoverScreenMessage", null);

                return;
            }));

        }

        public bool GetModalState()
        {
            var d = System.Windows.Application.Current.Dispatcher;
            // The message carries a callback, and a colleague that handles it writes the modal
            // state into this local; if no colleague answers, false is returned.
            var _isModal = false;

            d.Invoke(new Action(() =>
            {
                Mediator.Instance.NotifyColleagues<Action<bool>>("GetModalStateMessage",
                    (isModal) => { _isModal = isModal; });
                return;
            }));

            return _isModal;
        }

        public void AddFormEditWorkspace(Guid formId, DateTime? dateCreated, int? formNo)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // The fourth argument is always false for workspaces added through this path.
                var args = new AddFormEditWorkspaceArgs(formId, dateCreated, formNo, false);
                Mediator.Instance.NotifyColleagues("AddFormEditWorkspaceMessage", args);
                return;
            }));

        }

        public void RestoreEnterpriseData(string fileName)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                Mediator.Instance.NotifyColleagues("RestoreEnterpriseDataMessage", fileName);
                return;
            }));
        }
        #endregion
    }
}
