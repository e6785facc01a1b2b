/*
 * Text box for an item field; the constructor gives each instance a fresh BoxData.
 */
namespace Obtato.Seikyu.Model
{
	/// <summary>
	/// 項目を表すボックスクラス
	/// </summary>
	[global::System.Serializable]
	public class ItemBox : TextBoxBase, global::System.ComponentModel.INotifyPropertyChanged
	{
        public ItemBox()
        {
            Data = new BoxData();
        }
	}
}
