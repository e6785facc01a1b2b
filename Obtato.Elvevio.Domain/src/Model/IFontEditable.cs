using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model{
	/// <summary>
	/// Parts whose text style can be edited; the alignment properties are not written to XML.
	/// </summary>
	public interface IFontEditable : INotifyPropertyChanged, INotifyValueChanged{
		/// <summary>
		/// フォント
		/// </summary>
		string FontName{ get; set; }
		/// <summary>
		/// フォントサイズ
		/// </summary>
		double FontSize{ get; set; }
		/// <summary>
		/// 太文字かどうか
		/// </summary>
		Boolean IsBold{ get; set; }
		/// <summary>
		/// 斜体かどうか
		/// </summary>
		Boolean IsItalic{ get; set; }
		/// <summary>
		/// 下線を引くかどうか
		/// </summary>
		Boolean IsUnderline{ get; set; }

		/// <summary>
		/// 文字の色
		/// </summary>
		ColorInfo Color{ get; set; }

		/// <summary>
		/// フォントの設定を見るかどうか
		/// </summary>
		bool UseFontTheme{ get; set;}

		#region 文字配置

		/// <summary>
		/// 基本の垂直方向の位置合わせ
		/// </summary>
		[XmlIgnore]
		VerticalAlignment VerticalAlignment{ get; set; }
		/// <summary>
		/// 基本の水平方向の位置合わせ
		/// </summary>
		[XmlIgnore]
		HorizontalAlignment HorizontalAlignment{ get; set; }

		#endregion
	}
}
