/*
 * A concrete text box whose constructor gives every new instance its own new BoxData in Data.
 */
using System;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// テキストボックス
    /// </summary>
    [Serializable]
    public class TextBox : FormTextBoxBase, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// テキストボックス
        /// </summary>
        public TextBox()
        {
            this.Data = new BoxData();
        }
    }
}
