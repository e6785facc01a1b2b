using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model {
	/// <summary>
	/// Parts with four separately set borders.
	/// </summary>
	public interface IRuledLineEditable : INotifyPropertyChanged, INotifyValueChanged {

        /// <summary>
        /// 上罫線
        /// </summary>
        Line TopLine { get; set; }
        /// <summary>
        /// 下罫線
        /// </summary>
        Line BottomLine { get; set; }
        /// <summary>
        /// 左罫線
        /// </summary>
        Line LeftLine { get; set; }
        /// <summary>
        /// 右罫線
        /// </summary>
        Line RightLine { get; set; }
    }
}
