/*
 * Contract for models with a single editable enclosing line, raising both change events.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model {
    public interface ILineEditable : INotifyPropertyChanged, INotifyValueChanged {
		/// <summary>
		/// 囲み線（太さ・線種）
		/// </summary>
		Line Line { get; set; }
	}
}
