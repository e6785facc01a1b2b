namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 見積書及び請求書の明細情報
    /// </summary>
    [global::System.Serializable]
    public class FormItem : Obtato.Seikyu.Model.FormItemBase, global::System.ComponentModel.INotifyPropertyChanged
    {
    }
}
