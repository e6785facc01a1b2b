/*
 * Seal contract carrying seal text, an optional image ID and an IsImage flag, plus both change
 * events.
 */
using System;
using System.ComponentModel;

namespace Obtato.Elvevio.Domain.Model {
	public interface ISalesPersonSeal : INotifyPropertyChanged, INotifyValueChanged {

		/// <summary>
		/// 文字列
		/// </summary>
		string SealString { get; set; }
		/// <summary>
		/// 画像ID
		/// </summary>
		Guid? ImageID { get; set; }

		bool IsImage { get; set; }
	}
}
