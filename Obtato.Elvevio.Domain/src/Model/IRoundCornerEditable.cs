using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model {
	/// <summary>
	/// Parts with rounded corners, each corner having its own line.
	/// </summary>
	public interface IRoundCornerEditable : INotifyPropertyChanged, INotifyValueChanged{

		/// <summary>
		/// 左上角の囲み線（太さ・線種）
		/// </summary>
		Line LeftTopArcLine { get; set; }
		/// <summary>
		/// 右上角の囲み線（太さ・線種）
		/// </summary>
		Line RightTopArcLine { get; set; }
		/// <summary>
		/// 左下角の囲み線（太さ・線種）
		/// </summary>
		Line LeftBottomArcLine { get; set; }
		/// <summary>
		/// 右下角の囲み線（太さ・線種）
		/// </summary>
		Line RightBottomArcLine { get; set; }
	}
}
