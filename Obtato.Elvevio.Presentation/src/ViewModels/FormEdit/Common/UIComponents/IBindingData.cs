namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// データと紐付く項目
    /// </summary>
    public interface IBindingData
    {
    }
}
