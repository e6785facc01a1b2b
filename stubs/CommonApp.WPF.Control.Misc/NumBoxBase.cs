// Stand-in for the numeric input boxes of CommonApp.WPF.Control.Misc (NumBoxBase, NumBox).
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Obtato.CommonApp.WPF.Control.Misc
{
    /// <summary>Numeric box: Value (decimal?) kept in step with the text, rounded to DecimalDigit.</summary>
    public class NumBoxBase : TextBase
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(decimal?), typeof(NumBoxBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((NumBoxBase)d).ShowValue()));

        private bool _updating;

        public decimal? Value
        {
            get { return (decimal?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public int DecimalDigit { get; set; }

        public bool PositiveOnly { get; set; }

        /// <summary>Accepted for compatibility; the stand-in has no calculator pop-up.</summary>
        public bool Calculator { get; set; }

        /// <summary>The minus sign does not count towards CheckLength.</summary>
        public bool CheckLengthIgnoreSign { get; set; }

        /// <summary>Keeps the zeros after the decimal point up to DecimalDigit; otherwise they are trimmed.</summary>
        public bool PreserveTrailingZero { get; set; }

        /// <summary>Text shown before editing, restored when the entry is not a number.</summary>
        public string BackupText { get; set; }

        protected override bool IsAcceptable(string input)
        {
            foreach (char c in input)
            {
                bool ok = char.IsDigit(c) || (c == '.' && DecimalDigit > 0) || (c == '-' && !PositiveOnly) || c == ',';
                if (!ok)
                {
                    return false;
                }
            }
            return base.IsAcceptable(input);
        }

        protected override int CountLength(string text)
        {
            string s = (text ?? string.Empty).Replace(",", string.Empty);
            if (CheckLengthIgnoreSign)
            {
                s = s.Replace("-", string.Empty);
            }
            return s.Length;
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            CommitText();
            base.OnLostFocus(e);
        }

        private void CommitText()
        {
            string text = (Text ?? string.Empty).Replace(",", string.Empty).Trim();
            _updating = true;
            try
            {
                if (text.Length == 0)
                {
                    Value = null;
                }
                else if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out decimal d))
                {
                    Value = Math.Round(d, DecimalDigit, MidpointRounding.AwayFromZero);
                }
                else if (BackupText != null)
                {
                    Text = BackupText;
                }
            }
            finally
            {
                _updating = false;
            }
            ShowValue();
        }

        private void ShowValue()
        {
            if (_updating)
            {
                return;
            }
            if (!Value.HasValue)
            {
                Text = string.Empty;
                return;
            }
            string text = Value.Value.ToString("N" + DecimalDigit, CultureInfo.CurrentCulture);
            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (!PreserveTrailingZero && DecimalDigit > 0)
            {
                text = text.TrimEnd('0');
                if (text.EndsWith(separator))
                {
                    text = text.Substring(0, text.Length - separator.Length);
                }
            }
            Text = text;
        }
    }

    /// <summary>Numeric box used in forms.</summary>
    public class NumBox : NumBoxBase
    {
    }
}
