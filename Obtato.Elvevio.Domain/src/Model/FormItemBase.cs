using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model{
	/// <summary>
	/// Common shape of one line on a sales form; notifies both property and value changes.
	/// </summary>
	public interface FormItemBase : INotifyPropertyChanged, INotifyValueChanged{
		/// <summary>
		/// 商品コード
		/// </summary>
		String ProductCode{get; set;}
		/// <summary>
		/// 商品名
		/// </summary>
		String ProductName{get; set;}
		/// <summary>
		/// 単位
		/// </summary>
		String Unit{get; set;}
		/// <summary>
		/// 1個あたりの単価
		/// </summary>
		Decimal? Each{get; set;}
		/// <summary>
		/// 数量
		/// </summary>
		Decimal? Quantity{get; set;}
		/// <summary>
		/// 小計
		/// </summary>
		Decimal? Price{get; set;}
		/// <summary>
		/// 備考
		/// </summary>
		String Note{get; set;}
		/// <summary>
		/// 消費税区分ID
		/// </summary>
		[XmlIgnore]
		TaxClass TaxClass{get; set;}

		/// <summary>
		/// Excluded from XML like TaxClass, so both keep their defaults after deserializing unless
		/// set elsewhere.
		/// </summary>
		[XmlIgnore]
		ItemType ItemType{get; set;}
	}
}
