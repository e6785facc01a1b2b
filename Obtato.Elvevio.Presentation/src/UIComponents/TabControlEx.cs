/*
 * Returns the selected tab whether the items are TabItems themselves or data items shown in
 * generated TabItem containers.
 */
using System.Windows.Controls;

namespace Obtato.Elvevio.Presentation.UIComponents
{
    /// <summary>
    /// 選択中のタブ項目を取得できる TabControl です。
    /// </summary>
    public class TabControlEx : TabControl
    {
        /// <summary>
        /// 選択中の項目のタブ(TabItem)を返します。項目がない場合は null です。
        /// </summary>
        public TabItem GetSelectedTabItem()
        {
            var selected = this.SelectedItem;
            if (selected == null)
            {
                return null;
            }
            // A data item whose container has not been generated yet yields null.
            return selected as TabItem ?? this.ItemContainerGenerator.ContainerFromItem(selected) as TabItem;
        }
    }
}
