using System;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments
{
    /// <summary>
    /// 画面の種類
    /// </summary>
    [Flags]
    public enum ViewScreen
    {
        /// <summary>
        /// データエディター
        /// </summary>
        DataEditor = 0x01,

        /// <summary>
        /// レイアウトエディター
        /// </summary>
        LayoutEditor = 0x02,

        /// <summary>
        /// 印刷プレビュー
        /// </summary>
        PrintViewer = 0x04,
    }
}
