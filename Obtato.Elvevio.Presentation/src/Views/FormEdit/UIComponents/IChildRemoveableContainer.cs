using Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents;
using System.Collections;
using System.Collections.Generic;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents
{
    /// <summary>
    /// 子アイテムを削除できるコンテナー
    /// </summary>
    public interface IChildRemoveableContainer
    {
        /// <summary>
        /// 対象を削除する
        /// </summary>
        /// <param name="item">対象</param>
        void Remove(LayoutItem item);

        /// <summary>
        /// 複数の対象を削除する
        /// </summary>
        /// <param name="items">対象</param>
        void Remove(IEnumerable<LayoutItem> items);
    }
}
