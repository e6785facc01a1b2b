/*
 * Contract for models with an editable background color and a background-theme flag, raising both
 * change events.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model {
    public interface IBackgroundEditable : INotifyPropertyChanged, INotifyValueChanged
    {
        ColorInfo Background { get; set; }

		/// <summary>
		/// 領域の背景を見るかどうか
		/// <para>フォームごとの変数をシートのモデルが参照する際に使用。</para>
		/// </summary>
		bool UseBackgroundTheme { get; set; }
	}
}
