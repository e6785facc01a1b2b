/*
 * Extends the width contract with an editable height, so implementers carry a full size.
 */
using System.ComponentModel;
using System.Xml.Serialization;
namespace Obtato.Elvevio.Domain.Model {
	public interface ISizeEditable : IWideEditable, INotifyPropertyChanged, INotifyValueChanged{

		/// <summary>
		/// 高さ
		/// </summary>
		double Height { get; set; }
	}
}
