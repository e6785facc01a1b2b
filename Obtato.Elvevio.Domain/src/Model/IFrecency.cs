/*
 * Usage-tracking contract: a frecency score, a use count and an observable list of usage times.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;


namespace Obtato.Elvevio.Domain.Model
{
    public interface IFrecency : INotifyPropertyChanged, INotifyValueChanged
    {
		int FrecencyScore { get; set; }
		int UsedCount { get; set; }

		ObservableCollection<DateTime> UsedDates { get; set; }
	}
}
