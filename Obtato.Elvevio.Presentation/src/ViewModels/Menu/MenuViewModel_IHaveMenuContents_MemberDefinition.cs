/*
 * Holds the menu's state: the child view model list, the selected child and the safe-mode flag.
 * InitializeMenuContents clears MenuContents and gets a container-resolved child for the category
 * from CreateMenuContent. It labels that child with the category name and a help topic from
 * GetHelpTopic, then selects the first child, which also copies that child's Topic onto the menu.
 * Setters raise PropertyChanged only when the value changes, using cached arguments declared in
 * the other part of this class.
 */
using System;
using System.Collections.ObjectModel;
using Unity;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Domain.Helpers;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Dialog;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.Menu.LayoutTemplate;

namespace Obtato.Elvevio.Presentation.ViewModels.Menu
{
    public partial class MenuViewModel
    {
        /// <summary>
        /// The collection is readonly and exposed without a setter, so bindings keep the same
        /// instance. It is refilled in place rather than replaced.
        /// </summary>
        private readonly ObservableCollection<ChildViewModelBase> _menuContents = new ObservableCollection<ChildViewModelBase>();

        private bool _isSafeMode;
        public bool IsSafeMode
        {
            get { return _isSafeMode; }
            internal set
            {
                // The notification is raised only on a real change: setting the same flag twice
                // raises nothing.
                if (_isSafeMode != value)
                {
                    _isSafeMode = value;
                    this.NotifyPropertyChanged(_isSafeModeChangeArgs);
                }
            }
        }

        public ObservableCollection<ChildViewModelBase> MenuContents
        {
            get { return this._menuContents; }
        }

        private ChildViewModelBase _currentContent;
        public ChildViewModelBase CurrentContent
        {
            get { return this._currentContent; }
            set
            {
                // This is a reference comparison, so assigning the child that is already current
                // does nothing, including leaving Topic untouched. Topic is updated before the
                // notification so listeners already see the new help topic.
                if (_currentContent != value)
                {
                    this._currentContent = value;
                    //メニュー内が変更された場合にヘルプのトピック設定を行う
                    this.Topic = value.Topic;
                    this.NotifyPropertyChanged(_currentContentChangeArgs);
                }
            }
        }

        /// <summary>
        /// メニュー左側に表示している項目を初期化を行う
        /// </summary>
        private void InitializeMenuContents()
        {
            //初期化度を増す毎に要素が増えない様に全消去
            this.MenuContents.Clear();

            /*********************
             * 帳票テンプレート
             *********************/
            IMenuCategory templateCategory = MenuCategoryTypeHelper.RestoreDefaultMenuCategory(MenuCategoryType.LayoutTemplate);
            // For LayoutTemplate this returns a LayoutTemplateListViewModel whose Parent points
            // back at this menu.
            var templateContent = this.CreateMenuContent(templateCategory);
            templateContent.DisplayName = templateCategory.Name;
            templateContent.Topic = GetHelpTopic(templateCategory);
            // After Clear this is the only entry, so index 0 selected next is this template
            // content. Topic is set again afterwards because the CurrentContent setter skips
            // everything when the same instance is already current.
            this.MenuContents.Add(templateContent);

            //最初に表示させるフォームに最初である帳票テンプレートをセットしている
            this.CurrentContent = this.MenuContents[0];

            //ヘルプをセット
            this.Topic = this.CurrentContent.Topic;
        }

        /// <summary>
        /// メニュー左側に表示しているリストを生成
        /// </summary>
        /// <param name="category">追加する要素</param>
        /// <returns>生成するMenu項目</returns> 
        private LayoutTemplateListViewModel CreateMenuContent(IMenuCategory category)
        {
            // Only LayoutTemplate produces a view model; every other category type falls through
            // to return null.
            switch (category.CategoryType)
            {
                case MenuCategoryType.LayoutTemplate:
                    // The view model is resolved from the shared Unity container rather than
                    // constructed with new, so the container supplies its dependencies.
                    LayoutTemplateListViewModel vm = Obtato.Seikyu.BizLogic.DI.UnitySingleton.Container.Resolve<LayoutTemplateListViewModel>();
                    vm.Parent = this;
                    return vm;
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// ヘルプ画面のパス
        /// </summary>
        /// <param name="category">カテゴリー</param>
        /// <returns>ヘルプ画面のパス</returns>
        private static HelpTopic GetHelpTopic(IMenuCategory category)
        {
            // Maps each supported category to its help topic. Any category without a case, here
            // everything except LayoutTemplate, throws NotSupportedException.
            switch (category.CategoryType)
            {
                case MenuCategoryType.LayoutTemplate:
                    return HelpTopic.FormListTop;
            }
            throw new NotSupportedException();
        }
    }
}
