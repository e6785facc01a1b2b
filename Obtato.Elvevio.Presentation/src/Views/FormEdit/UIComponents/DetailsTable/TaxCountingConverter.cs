/*
 * Converts a TaxCounting array into TaxCountingWithName entries with Japanese display names,
 * naming only Included and Excluded and dropping any other value.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.DetailsTable
{
    public class TaxCountingConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Filled once, on the first call, and shared by all instances; later inputs are ignored,
        /// so a first input of only [Excluded] fixes the list to that one entry.
        /// </summary>
        static System.Collections.Generic.List<TaxCountingWithName> cache = null;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (cache == null)
            {
                cache = new System.Collections.Generic.List<TaxCountingWithName>();
                foreach (var enm in (TaxCounting[])value)
                {
                    switch (enm)
                    {
                        case TaxCounting.Included:
                            cache.Add(new TaxCountingWithName() { Display = "内税", TaxCounting = enm });
                            break;
                        case TaxCounting.Excluded:
                            cache.Add(new TaxCountingWithName() { Display = "外税", TaxCounting = enm });
                            break;
                    }
                }
            }
            return cache;

        }

        /// <summary>
        /// Always throws, so bindings must not write back through this converter.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
