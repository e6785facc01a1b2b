namespace Obtato.Seikyu.Model
{
	/// <summary>
	/// フォーム上のテキストボックスのベースクラス
	/// </summary>
	[global::System.Serializable]
	public abstract class FormTextBoxBase : TextBoxBase, global::System.ComponentModel.INotifyPropertyChanged
	{
	}
}
