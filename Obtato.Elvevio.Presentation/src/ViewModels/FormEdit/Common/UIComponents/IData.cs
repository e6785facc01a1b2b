using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// データの表示方法
    /// </summary>
    public interface IData
    {
        /// <summary>
        /// コントロールの種類
        /// </summary>
        string DataType { get; set; }

        /// <summary>
        /// コントロールに表示される文字列
        /// </summary>
        string DisplayString { get; set; }

        /// <summary>
        /// 源泉徴収額がない場合は非表示にする
        /// </summary>
        bool HideIfGensenEmpty { get; set; }

        /// <summary>
        /// HideIfGensenEmptyを使用か
        /// </summary>
        bool IsUseHideIfGensenEmpty { get; set; }
    }
}
