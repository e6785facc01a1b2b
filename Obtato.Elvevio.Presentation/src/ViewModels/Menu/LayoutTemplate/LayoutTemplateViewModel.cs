/*
 * Wraps one layout template entry in the global menu's template list and implements
 * IEditableObject so that a rename can be cancelled. BeginEdit and EndEdit copy the model's
 * LayoutName into BackLayoutName, and CancelEdit writes that copy back. A cancel therefore returns
 * the name to what it was at the last begin or end of an edit.
 */
using System.ComponentModel;

using Obtato.Elvevio.Data.DataManagement;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.Properties;
using Obtato.Elvevio.Presentation.Dialog;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;

namespace Obtato.Elvevio.Presentation.ViewModels.Menu.LayoutTemplate
{
    /// <summary>
    /// グローバルメニュー画面のレイアウト雛形タブ内、フォーム毎のレイアウトリストに表示、選択するアイテムのViewModel
    /// </summary>
    public class LayoutTemplateViewModel : ChildViewModelBase, System.ComponentModel.IEditableObject
    {
        #region フィールド

        private HanbaiLayoutTemplateInfo _model;
        private string _backLayoutName;

        private static readonly PropertyChangedEventArgs _modelChangeArgs = ObservableHelper.CreateArgs<LayoutTemplateViewModel>(x => x.Model);
        private static readonly PropertyChangedEventArgs _backLayoutNameChangeArgs = ObservableHelper.CreateArgs<LayoutTemplateViewModel>(x => x.BackLayoutName);

        #endregion フィールド

        #region プロパティ

        /// <summary>
        /// SQLiteのハンバイレイアウト雛形情報
        /// 選択されたフォームのレイアウトデータなどを含む
        /// </summary>
        public HanbaiLayoutTemplateInfo Model
        {
            get
            {
                return _model;
            }
            set
            {
                // Replacing Model does not refresh BackLayoutName; only BeginEdit and EndEdit take
                // the backup.
                if (_model != value)
                {
                    _model = value;
                    NotifyPropertyChanged(_modelChangeArgs);
                }
            }
        }

        public string BackLayoutName
        {
            get
            {
                return _backLayoutName;
            }
            set
            {
                if (_backLayoutName != value)
                {
                    _backLayoutName = value;
                    NotifyPropertyChanged(_backLayoutNameChangeArgs);
                }
            }
        }

        #endregion プロパティ

        public void BeginEdit()
        {
            CreateBackup();
        }

        public void CancelEdit()
        {
            RestoreBackup();
        }

        public void EndEdit()
        {
            // Taking a new backup at EndEdit makes the committed name the one a later CancelEdit
            // restores. For example, rename A to B and end the edit, then rename to C and cancel:
            // the name returns to B.
            CreateBackup();
        }

        private void CreateBackup()
        {
            // With no Model, the backup becomes null.
            BackLayoutName = Model?.LayoutName;
        }

        private void RestoreBackup()
        {
            // Without a Model there is nothing to restore, so CancelEdit does nothing.
            if (Model != null)
            {
                Model.LayoutName = BackLayoutName;
            }
        }
    }
}
