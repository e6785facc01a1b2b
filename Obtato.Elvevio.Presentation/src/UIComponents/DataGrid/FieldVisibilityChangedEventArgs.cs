/*
 * Event arguments that carry a data-grid Field and its visibility before and after a change,
 * together with a matching handler delegate. All three values are set once in the constructor and
 * are read-only afterwards, so handlers cannot alter them.
 */
using System;
using System.Windows;
using Infragistics.Windows.DataPresenter;

namespace Obtato.Elvevio.Presentation.UIComponents.DataGrid
{
    public delegate void FieldVisibilityChangedEventHandler(object sender, FieldVisibilityChangedEventArgs e);

    /// <summary>
    /// 列の表示状態変更イベントの引数
    /// </summary>
    public class FieldVisibilityChangedEventArgs : EventArgs
    {
        public FieldVisibilityChangedEventArgs(Field field, Visibility oldVisibility, Visibility newVisibility)
        {
            this.Field = field;
            this.OldVisibility = oldVisibility;
            this.NewVisibility = newVisibility;
        }

        public Field Field { get; }

        public Visibility OldVisibility { get; }

        public Visibility NewVisibility { get; }
    }
}
