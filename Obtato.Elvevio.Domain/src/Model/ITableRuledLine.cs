using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model {
	/// <summary>
	/// Ruled lines of a table, split into header, item rows, footer and sides.
	/// </summary>
	public interface ITableRuledLine : INotifyPropertyChanged, INotifyValueChanged {
		/// <summary>
		/// ヘッダー（見出し）上罫線
		/// </summary>
		Line HeaderTopLine { get; set; }
		/// <summary>
		/// ヘッダー（見出し）下罫線
		/// </summary>
		Line HeaderBottomLine { get; set; }

		/// <summary>
		/// 項目間横罫線
		/// </summary>
		Line ItemHorizontalLine { get; set; }

		/// <summary>
		/// フッター（小計・消費税・合計）上罫線
		/// </summary>
		Line FooterTopLine { get; set; }

		/// <summary>
		/// フッター（小計・消費税・合計）下罫線
		/// </summary>
		Line FooterBottomLine { get; set; }

		/// <summary>
		/// 左罫線
		/// </summary>
		Line LeftLine { get; set; }

		/// <summary>
		/// 縦罫線
		/// </summary>
		Line VerticalLine { get; set; }

		/// <summary>
		/// 右罫線
		/// </summary>
		Line RightLine { get; set; }
    }
}
