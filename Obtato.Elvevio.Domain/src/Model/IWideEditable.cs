/*
 * Contract for models with an editable width; the size contract builds on it.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model{
	public interface IWideEditable : INotifyPropertyChanged, INotifyValueChanged{
		/// <summary>
		/// 幅
		/// </summary>
		double Width { get; set; }
	}
}
