// Stand-in for the date input box of CommonApp.WPF.Control.Misc.
using System;
using System.Globalization;
using System.Windows;

namespace Obtato.CommonApp.WPF.Control.Misc
{
    /// <summary>Date box: Date (DateTime?) kept in step with the text in the chosen Format; dates before BOP are refused.</summary>
    public class DateBox : TextBase
    {
        public static readonly DependencyProperty DateProperty = DependencyProperty.Register(
            "Date", typeof(DateTime?), typeof(DateBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DateBox)d).ShowDate()));

        private bool _updating;

        public DateTime? Date
        {
            get { return (DateTime?)GetValue(DateProperty); }
            set { SetValue(DateProperty, value); }
        }

        /// <summary>Earliest date accepted.</summary>
        public DateTime BOP { get; set; } = DateTime.MinValue;

        public DEF Format { get; set; }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            string text = (Text ?? string.Empty).Trim();
            _updating = true;
            try
            {
                if (text.Length == 0)
                {
                    Date = null;
                }
                else if ((DateTime.TryParse(text, GetCulture(), DateTimeStyles.None, out DateTime d)
                          || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) && d >= BOP)
                {
                    Date = d.Date;
                }
            }
            finally
            {
                _updating = false;
            }
            ShowDate();
            base.OnLostFocus(e);
        }

        private CultureInfo GetCulture()
        {
            if (Format == DEF.JapaneseEra || Format == DEF.Japanese)
            {
                var culture = new CultureInfo("ja-JP");
                culture.DateTimeFormat.Calendar = new JapaneseCalendar();
                return culture;
            }
            return CultureInfo.InvariantCulture;
        }

        private void ShowDate()
        {
            if (_updating)
            {
                return;
            }
            Text = Date.HasValue ? Date.Value.ToString(GetPattern(), GetCulture()) : string.Empty;
        }

        private string GetPattern()
        {
            switch (Format)
            {
                case DEF.JapaneseEra:
                case DEF.Japanese:
                    return "ggy/MM/dd";
                case DEF.English:
                    return "MM/dd/yyyy";
                default:
                    return "yyyy/MM/dd";
            }
        }
    }
}
