/*
 * Intermediate view model base that adds a help Topic and replaces the plain DisplayName with one
 * that raises PropertyChanged only when the text changes, using a cached event argument.
 */
using System.ComponentModel;
using System.Windows;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Presentation.Core.AttachedBehaviours.Commands;
using Obtato.Elvevio.Presentation.Dialog;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;
using Unity;

namespace Obtato.Elvevio.Presentation.ViewModels
{
    public abstract class ViewModelBaseEX : ViewModelBase
    {
        private string _displayName;

        /// <summary>Logger を取得、設定する</summary>
        [Unity.Dependency]
        public new Slf.ILogger Logger { get; set; }

        /// <summary>
        /// Plain auto-property with no notification; MenuViewModel copies the selected child's
        /// Topic into it.
        /// </summary>
        public virtual HelpTopic Topic { get; set; }

        public override string DisplayName
        {
            get { return _displayName; }
            set
            {
                // Strings compare by value, so assigning equal text raises no notification.
                if (_displayName != value)
                {
                    this._displayName = value;
                    this.NotifyPropertyChanged(_displayNameChangeArgs);
                }
            }
        }

        #region Properties

        private static PropertyChangedEventArgs _displayNameChangeArgs = ObservableHelper.CreateArgs<ViewModelBaseEX>(x => x.DisplayName);

        #endregion
    }
}
