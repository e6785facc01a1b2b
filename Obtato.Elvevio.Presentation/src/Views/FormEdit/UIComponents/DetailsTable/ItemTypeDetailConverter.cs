/*
 * Converts an ItemType array into a list of ItemTypeWithName entries, each pairing a value with a
 * Japanese display name, for one-way binding. Tax, Gensen, Normal, Note, Paid and Sum are named,
 * and any other value is dropped.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.DetailsTable
{
    public class ItemTypeDetailConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// The list is shared by all instances and built only on the first call, so later calls
        /// return the same object whatever value they pass: a first input of [Normal, Tax] fixes
        /// the list to those two.
        /// </summary>
        static System.Collections.Generic.List<ItemTypeWithName> cache = null;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (cache == null)
            {
                cache = new System.Collections.Generic.List<ItemTypeWithName>();
                // value must be a non-null ItemType array; entries keep the array's order.
                foreach (var enm in (ItemType[])value)
                {
                    switch (enm)
                    {
                        case ItemType.Tax:
                            cache.Add(new ItemTypeWithName() { Display = "消費税", ItemType = enm });
                            break;
                        case ItemType.Gensen:
                            cache.Add(new ItemTypeWithName() { Display = "源泉徴収税額", ItemType = enm });
                            break;
                        case ItemType.Normal:
                            cache.Add(new ItemTypeWithName() { Display = "通常", ItemType = enm });
                            break;
                        case ItemType.Note:
                            cache.Add(new ItemTypeWithName() { Display = "摘要", ItemType = enm });
                            break;
                        case ItemType.Paid:
                            cache.Add(new ItemTypeWithName() { Display = "入金", ItemType = enm });
                            break;
                        case ItemType.Sum:
                            cache.Add(new ItemTypeWithName() { Display = "小計", ItemType = enm });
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
