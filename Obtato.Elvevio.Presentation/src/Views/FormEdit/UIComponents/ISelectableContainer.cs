using Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents
{
    /// <summary>
    /// 選択アイテムを持つコンテナー
    /// </summary>
    public interface ISelectableContainer
    {
        /// <summary>
        /// アイテムの選択が許可されているか
        /// </summary>
        bool AllowSelectItem { get; }

        /// <summary>
        /// 選択アイテムの変更を通知します
        /// </summary>
        event EventHandler SelectionChanged;

        /// <summary>
        /// 選択されているアイテム
        /// </summary>
        IEnumerable<LayoutItem> Selection { get; }

        /// <summary>
        /// 全選択を解除する
        /// </summary>
        void DeselectAll();

        /// <summary>
        /// 全アイテムを選択
        /// </summary>
        void SelectAll();

        /// <summary>
        /// アイテムを単一選択
        /// </summary>
        /// <param name="item">選択するアイテム</param>
        void Select(LayoutItem item);

        /// <summary>
        /// 対象アイテムの選択状態を切り替える
        /// </summary>
        /// <param name="item">選択状態を切り替えるアイテム</param>
        void InvertSelection(LayoutItem item);

        /// <summary>
        /// アイテムの選択を解除
        /// </summary>
        /// <param name="item">選択要素</param>
        void Deselect(LayoutItem item);
    }
}
