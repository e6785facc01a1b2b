/*
 * A FormTextBoxBase whose constructor gives each new instance its own BoxData.
 */
namespace Obtato.Seikyu.Model
{
	[System.SerializableAttribute]
	public class CountingLabel : FormTextBoxBase, System.ComponentModel.INotifyPropertyChanged
	{
		#region コンストラクタ
		public CountingLabel()
		{
			this.Data = new BoxData();
		}
		#endregion
	}
}
