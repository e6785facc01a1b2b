// Stand-in for the shared WPF input controls (CommonApp.WPF.Control.Misc) that the layouter
// uses; only the members its code calls, as plain TextBox-based controls.
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Obtato.CommonApp.WPF.Control.Misc
{
    /// <summary>Characters a LimitTextBox accepts.</summary>
    public enum CodeCheck
    {
        Text,
        Numeric,
        AlphaNumeric,
    }

    /// <summary>Date display formats of DateBox.</summary>
    public enum DEF
    {
        seireki,
        JapaneseEra,
        English,
        Japanese,
    }

    /// <summary>Text box base: IME settings, watermark, Return-to-next-field, active state and a length limit (Shift_JIS bytes).</summary>
    public class TextBase : TextBox
    {
        private static readonly Encoding LengthEncoding = CreateLengthEncoding();

        public static readonly DependencyProperty IMEConversionModeProperty = DependencyProperty.Register(
            "IMEConversionMode", typeof(ImeConversionModeValues), typeof(TextBase),
            new PropertyMetadata(ImeConversionModeValues.DoNotCare, (d, e) => InputMethod.SetPreferredImeConversionMode(d, (ImeConversionModeValues)e.NewValue)));

        public static readonly DependencyProperty IMEStateProperty = DependencyProperty.Register(
            "IMEState", typeof(InputMethodState), typeof(TextBase),
            new PropertyMetadata(InputMethodState.DoNotCare, (d, e) => InputMethod.SetPreferredImeState(d, (InputMethodState)e.NewValue)));

        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register(
            "Watermark", typeof(string), typeof(TextBase), new PropertyMetadata(null));

        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            "IsActive", typeof(bool), typeof(TextBase),
            new PropertyMetadata(false, (d, e) => ((TextBase)d).IsActiveChanged?.Invoke(d, e)));

        public ImeConversionModeValues IMEConversionMode
        {
            get { return (ImeConversionModeValues)GetValue(IMEConversionModeProperty); }
            set { SetValue(IMEConversionModeProperty, value); }
        }

        public InputMethodState IMEState
        {
            get { return (InputMethodState)GetValue(IMEStateProperty); }
            set { SetValue(IMEStateProperty, value); }
        }

        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        /// <summary>True while the box has keyboard focus.</summary>
        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        public event DependencyPropertyChangedEventHandler IsActiveChanged;

        public bool HideWatermarkIfVisibilityIsHidden { get; set; }

        /// <summary>Return moves the focus to the next control.</summary>
        public bool ReturnToMoveFocus { get; set; }

        /// <summary>Maximum length in Shift_JIS bytes; 0 = no limit.</summary>
        public int CheckLength { get; set; }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            IsActive = true;
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            IsActive = false;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (ReturnToMoveFocus && e.Key == Key.Return)
            {
                MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                e.Handled = true;
                return;
            }
            base.OnPreviewKeyDown(e);
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (!IsAcceptable(e.Text))
            {
                e.Handled = true;
                return;
            }
            base.OnPreviewTextInput(e);
        }

        /// <summary>Whether the typed text may be added at the caret.</summary>
        protected virtual bool IsAcceptable(string input)
        {
            if (CheckLength <= 0)
            {
                return true;
            }
            string rest = Text.Remove(SelectionStart, SelectionLength);
            return CountLength(rest + input) <= CheckLength;
        }

        protected virtual int CountLength(string text)
        {
            return LengthEncoding.GetByteCount(text ?? string.Empty);
        }

        private static Encoding CreateLengthEncoding()
        {
            try
            {
                return Encoding.GetEncoding(932);
            }
            catch (Exception)
            {
                return Encoding.UTF8;
            }
        }
    }

    /// <summary>Text box limited by length and by the kind of characters (CodeCheck).</summary>
    public class LimitTextBox : TextBase
    {
        public CodeCheck CodeCheck { get; set; }

        protected override bool IsAcceptable(string input)
        {
            foreach (char c in input)
            {
                if (CodeCheck == CodeCheck.Numeric && !(c >= '0' && c <= '9'))
                {
                    return false;
                }
                if (CodeCheck == CodeCheck.AlphaNumeric && !(c < 0x80 && !char.IsControl(c)))
                {
                    return false;
                }
            }
            return base.IsAcceptable(input);
        }
    }
}
