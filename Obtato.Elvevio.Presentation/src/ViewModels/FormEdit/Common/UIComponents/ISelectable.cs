namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// 選択状態
    /// </summary>
    public interface ISelectable
    {
        /// <summary>
        /// 選択されているか
        /// </summary>
        bool IsSelected { get; set; }
    }
}
