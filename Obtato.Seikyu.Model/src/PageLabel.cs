/*
 * Creates a page label text box whose Data starts as a fresh BoxData instead of null.
 */
namespace Obtato.Seikyu.Model
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// ページラベル情報
    /// </summary>
    [Serializable]
    public class PageLabel : FormTextBoxBase, INotifyPropertyChanged
    {
        public PageLabel()
            : base()
        {
            this.Data = new BoxData();
        }
    }
}
