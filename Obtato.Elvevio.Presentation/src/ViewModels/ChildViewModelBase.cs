/*
 * Gives a view model a parent reference that notifies only on a real change, and walks that chain
 * of parents up to the enclosing workspace view model.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using Obtato.Elvevio.Presentation.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels
{
    public class ChildViewModelBase : ViewModelBaseEX
    {
        public ChildViewModelBase() { }

        private ViewModelBaseEX _parent;

        public ViewModelBaseEX Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                if (_parent != value)
                {
                    _parent = value;
                    NotifyPropertyChanged(_parentChangeArgs);
                }
            }
        }

        public WorkspaceViewModelBase GetWorkspaceViewModel()
        {
            ChildViewModelBase parent = this;
            // For child A → child B → workspace W the loop stops at B and W is returned; a top
            // parent that is neither null nor a workspace makes the cast throw.
            while (parent.Parent is ChildViewModelBase)
                parent = (ChildViewModelBase)parent.Parent;
            return (WorkspaceViewModelBase)parent.Parent;
        }

        #region PropertyChangedEventArgs
        private static readonly PropertyChangedEventArgs _parentChangeArgs = ObservableHelper.CreateArgs<ChildViewModelBase>(x => x.Parent);
        #endregion
    }
}
