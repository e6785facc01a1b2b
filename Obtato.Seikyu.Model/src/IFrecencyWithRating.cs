using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 使用頻度と近さを持ちつつユーザー評価を扱うインターフェイス
    /// </summary>
    public interface IFrecencyWithRating : IFrecency, INotifyPropertyChanged
    {
        /// <summary>
        /// ユーザー評価
        /// </summary>
        int Rating { get; set; }
        
        /// <summary>
        /// ユーザー定義フラグ
        /// </summary>
        bool UserDefined { get; set; }
    }
}
