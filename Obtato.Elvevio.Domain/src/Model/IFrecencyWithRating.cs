/*
 * Adds a rating and a user-defined flag to the frecency contract, keeping both change events.
 */
using System.ComponentModel;

namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// Frecency機能とアイテムの評価が必要なインスタンスを表す。
    /// </summary>
    public interface IFrecencyWithRating : IFrecency, INotifyPropertyChanged, INotifyValueChanged
    {
		int Rating { get; set; }

		bool UserDefined { get; set; }
	}
}
