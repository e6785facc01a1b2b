using System.ComponentModel;

namespace Obtato.Elvevio.Domain.Model{
	/// <summary>
	/// StackCell以下のaxisが垂直方向の場合
	/// </summary>
	public interface IStackCellRuledLineEditable : IRuledLineEditable, INotifyPropertyChanged, INotifyValueChanged{

		/// <summary>
		/// 垂直罫線（項目間の横線（太さ・線種））
		/// </summary>
		Line VerticalLine { get; set; }
	}
}
