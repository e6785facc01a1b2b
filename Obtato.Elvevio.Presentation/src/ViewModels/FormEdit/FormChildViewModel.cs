/*
 * Adds a ParentContent link to the list-item view models of a form pane and passes it down the
 * tree. When a FormChildViewModel initializes a child, the base class first sets the child's
 * Parent and Founder. This class then copies its own ParentContent onto the child if the child is
 * also a FormChildViewModel.
 */
using System.ComponentModel;

using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Data.DataManagement;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit
{
    /// <summary>
    /// Form系のペイン上のリスト要素になるもののViewModel
    /// </summary>
    public class FormChildViewModel : FormEditChildViewModel
    {
        private MainContentViewModel _parentContent;

        private static readonly PropertyChangedEventArgs _parentContentChangeArgs = ObservableHelper.CreateArgs<FormChildViewModel>(x => x.ParentContent);

        /// <summary>
        /// ペインの実体ViewModelを保持し、Parentそのものを返さないための間接的なプロパティ
        /// </summary>
        public MainContentViewModel ParentContent
        {
            get
            {
                return this._parentContent;
            }
            set
            {
                // OnParentContentChanged runs before the change notification, so an override's
                // updates are already in place when listeners react.
                if (this._parentContent != value)
                {
                    this._parentContent = value;
                    OnParentContentChanged();
                    NotifyPropertyChanged(_parentContentChangeArgs);
                }
            }
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="child"></param>
        protected override void InitializeChild(FormEditChildViewModel child)
        {
            base.InitializeChild(child);
            // A child of the base type receives only Parent and Founder, and no error is raised
            // for it.
            FormChildViewModel formChild = child as FormChildViewModel;
            if (formChild != null)
            {
                formChild.ParentContent = this.ParentContent;
            }
        }

        /// <summary>
        /// ParentContentが変更されたときに呼ばれるメソッド
        /// </summary>
        protected virtual void OnParentContentChanged()
        {
        }
    }
}
