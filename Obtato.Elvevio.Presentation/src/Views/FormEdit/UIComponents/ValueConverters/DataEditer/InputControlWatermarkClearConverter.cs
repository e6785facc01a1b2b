/*
 * A multi-value converter that decides, by item type, whether a layout control gets its view model
 * back or null. Returning null clears the watermark, and returning the view model keeps it.
 * values[0] must be the LayoutControlViewModel and values[1] the ItemType. A wrong count or a
 * first value of another type gives Binding.DoNothing, a null first value gives null, and a second
 * value that is not an ItemType keeps the view model.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.ValueConverters.DataEditer
{
    /// <summary>
    /// 個数・数量列　・単価列のウォーターマークを品目タイプに応じて、除去する
    /// </summary>
    public class InputControlWatermarkClearConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length != 2)
            {
                return Binding.DoNothing;
            }

            if (values[0] == null)
            {
                return null;
            }

            if (!(values[0] is LayoutControlViewModel))
            {
                return Binding.DoNothing;
            }

            LayoutControlViewModel viewModel = values[0] as LayoutControlViewModel;

            if (!(values[1] is ItemType))
            {
                return viewModel;
            }

            LayoutControlType layoutControlType = viewModel.LayoutControlType;
            ItemType itemType = (ItemType)values[1];

            // DetailNumberOfCase and Quantity are cleared only for Normal items, and Price only
            // for Note items. Every other combination, including any other layout control type,
            // falls through to return the view model.
            switch (layoutControlType)
            {
                case LayoutControlType.DetailNumberOfCase:
                case LayoutControlType.Quantity:
                    {
                        switch (itemType)
                        {
                            case ItemType.Normal:
                                return null;
                        }

                        break;
                    }

                case LayoutControlType.Price:
                    {
                        if (itemType == ItemType.Note)
                        {
                            return null;
                        }

                        break;
                    }
            }

            return viewModel;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
