/*
 * Works like ItemTypeDetailConverter but names only Tax, Normal, Note and Sum, so Gensen, Paid and
 * any other value are left out of the list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.DetailsTable
{
    public class ItemTypeNormalConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// This cache is separate from ItemTypeDetailConverter's, shared by every instance of this
        /// class, and fixed by whichever array reaches the first call.
        /// </summary>
        static List<ItemTypeWithName> cache = null;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (cache == null)
            {
                cache = new List<ItemTypeWithName>();
                // A null value, or one that is not an ItemType array, makes this throw; output
                // order follows the input.
                foreach (var enm in (ItemType[])value)
                {
                    switch (enm)
                    {
                        case ItemType.Tax:
                            cache.Add(new ItemTypeWithName() { Display = "消費税", ItemType = enm });
                            break;
                        case ItemType.Normal:
                            cache.Add(new ItemTypeWithName() { Display = "通常", ItemType = enm });
                            break;
                        case ItemType.Note:
                            cache.Add(new ItemTypeWithName() { Display = "摘要", ItemType = enm });
                            break;
                        case ItemType.Sum:
                            cache.Add(new ItemTypeWithName() { Display = "小計", ItemType = enm });
                            break;
                    }
                }
            }
            return cache;
        }

        /// <summary>
        /// ConvertBack always throws, so this converter can only feed bindings that never write
        /// back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
