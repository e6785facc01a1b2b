namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// 固定の文字を表示する項目
    /// </summary>
    public interface IStaticText
    {
    }
}
