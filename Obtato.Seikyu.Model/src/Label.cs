/*
 * Label placed on a form; it derives from FormTextBoxBase and creates its own BoxData in the
 * constructor.
 */
namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// ラベルボックスクラス
    /// </summary>
    [global::System.Serializable]
    public class Label : FormTextBoxBase, global::System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Label()
        {
            Data = new BoxData();
        }
    }
}
