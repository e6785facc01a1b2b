/*
 * Base for form layout controls. It tracks selection, the control type, the supply-form flag and
 * the domain model behind the control. Assigning a non-null Model runs the virtual Load at once,
 * so derived view models fill themselves from the model. Save writes back and does nothing while
 * Model is null. Initialize sets up a newly added control instead of loading one.
 */
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    public abstract class LayoutControlViewModel : FormChildViewModel, ISelectable
    {
        #region プロパティ。
        private static System.ComponentModel.PropertyChangedEventArgs _isSelectedChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<LayoutControlViewModel>(x => x.IsSelected);
        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    NotifyPropertyChanged(_isSelectedChangeArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _modelChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<LayoutControlViewModel>(x => x.Model);
        /// <summary>
        /// The field is protected, so derived classes can read or replace it directly. Doing so
        /// skips the Load and notification done by the setter.
        /// </summary>
        protected Domain.Model.ILayoutControl _model;    // モデル。
        public Domain.Model.ILayoutControl Model
        {
            get => _model;
            set
            {
                if (!object.ReferenceEquals(_model, value))
                {
                    _model = value;
                    // Assigning the model loads it into this view model at once, before the Model
                    // change is raised. Load reads Model without a null check, so it is only
                    // called when a model is assigned.
                    if (_model != null)
                    {
                        Load();
                    }
                    NotifyPropertyChanged(_modelChangeArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _layoutControlTypeChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<DragSourceControlViewModel>(x => x.LayoutControlType);
        /// <summary>
        /// Until Initialize or a caller sets it, every control reports StringTextBox.
        /// </summary>
        private Arguments.LayoutControlType _layoutControlType = Arguments.LayoutControlType.StringTextBox;
        public Arguments.LayoutControlType LayoutControlType
        {
            get => _layoutControlType;
            set
            {
                if (_layoutControlType != value)
                {
                    _layoutControlType = value;
                    NotifyPropertyChanged(_layoutControlTypeChangeArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _isSupplyFormChangeArgs = Presentation.Helpers.ObservableHelper.CreateArgs<LayoutControlViewModel>(x => x.IsSupplyForm);
        private bool _isSupplyForm;
        [Presentation.UIComponents.UndoEx2.Hierarchy(StatusType = Presentation.UIComponents.UndoEx2.TargetType.Advance)]
        public bool IsSupplyForm
        {
            get => _isSupplyForm;
            set
            {
                if (_isSupplyForm != value)
                {
                    _isSupplyForm = value;
                    // The hook runs before the notification and also fires while Initialize or
                    // Load sets the value.
                    OnIsSupplyFormChanged();
                    NotifyPropertyChanged(_isSupplyFormChangeArgs);
                }
            }
        }
        #endregion // プロパティ。

        #region コンストラクタ。
        protected LayoutControlViewModel()
            : base()
        {
        }
        #endregion // コンストラクタ。

        #region ILayoutControlメソッド。
        /// <summary>
        /// Setting IsSupplyForm to false triggers OnIsSupplyFormChanged only if it was true before.
        /// </summary>
        public virtual void Initialize(Arguments.LayoutControlType controlType)
        {
            this.LayoutControlType = controlType;
            this.IsSupplyForm = false;
        }

        /// <summary>
        /// Derived Save methods call this first. A null Model ends only this part; each override
        /// does its own check.
        /// </summary>
        public virtual void Save()
        {
            if (this.Model == null)
            {
                return;
            }
            this.Model.IsSupplyForm = this.IsSupplyForm;
        }

        /// <summary>
        /// Derived overrides call this first, so IsSupplyForm is set before their own properties
        /// are loaded.
        /// </summary>
        protected virtual void Load()
        {
            this.IsSupplyForm = Model.IsSupplyForm;
        }
        #endregion // ILayoutControlメソッド。

        #region 派生先呼出用。
        /// <summary>
        /// Derived classes override this to react to IsSupplyForm changes. Here it does nothing.
        /// </summary>
        protected virtual void OnIsSupplyFormChanged()
        {
        }
        #endregion // 派生先呼出用。
    }
}
