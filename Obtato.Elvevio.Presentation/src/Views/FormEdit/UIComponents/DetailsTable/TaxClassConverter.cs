/*
 * Converts a TaxClass array into TaxClassWithName entries with Japanese display names for one-way
 * binding; only Five and Off are named, and other values are dropped.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.DetailsTable
{
    public class TaxClassConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Built on the first call and shared by all instances, so later calls return the same list
        /// whatever array they pass.
        /// </summary>
        static System.Collections.Generic.List<TaxClassWithName> cache = null;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (cache == null)
            {
                cache = new System.Collections.Generic.List<TaxClassWithName>();
                // value must be a non-null TaxClass array; order follows the input.
                foreach (var enm in (TaxClass[])value)
                {
                    switch (enm)
                    {
                        case TaxClass.Five:
                            cache.Add(new TaxClassWithName() { Display = "課税5%", TaxClass = enm });
                            break;
                        case TaxClass.Off:
                            cache.Add(new TaxClassWithName() { Display = "非課税", TaxClass = enm });
                            break;
                    }
                }
            }
            return cache;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
