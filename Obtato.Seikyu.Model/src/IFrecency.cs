using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 使用頻度と近さの指標を表すインターフェイス
    /// </summary>
    public interface IFrecency : INotifyPropertyChanged
    {
        /// <summary>
        /// frecencyスコア
        /// </summary>
        int FrecencyScore { get; set; }

        /// <summary>
        /// 使用回数
        /// </summary>
        int UsedCount { get; set; }
        
        /// <summary>
        /// 使用日時のリスト
        /// </summary>
        ObservableCollection<DateTime> UsedDates { get; set; }
    }
}
