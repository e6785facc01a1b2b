/*
 * Describes a straight ruled line by its width and a single Line style. Each setter calls
 * OnPropertyChanged, inherited from LayoutControlBase, when the value changes.
 */
namespace Obtato.Seikyu.Model
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// 罫線情報
    /// </summary>
    [Serializable]
    public class RuledLine : LayoutControlBase
        , IWideEditable, INotifyPropertyChanged, ILineEditable
    {
        /// <summary>
        /// 横幅
        /// </summary>
        private double _Width;
        /// <summary>
        /// 線情報
        /// </summary>
        private Line _Line;

        /// <summary>
        /// 横幅を取得、設定する
        /// </summary>
        public double Width
        {
            get
            {
                return this._Width;
            }
            set
            {
                if (this._Width != value)
                {
                    this._Width = value;
                    this.OnPropertyChanged("Width");
                }
            }
        }
        /// <summary>
        /// 線情報を取得、設定する
        /// </summary>
        public Line Line
        {
            get
            {
                return this._Line;
            }
            set
            {
                // Line starts as null because there is no constructor. The check compares
                // references, so edits made inside the assigned Line are not reported under this
                // property.
                if (this._Line != value)
                {
                    this._Line = value;
                    this.OnPropertyChanged("Line");
                }
            }
        }
    }
}
