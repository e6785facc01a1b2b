/*
 * Builds a read-only AdjustText for an item-table footer cell that shows either a label text or a
 * formatted amount. Convert passes the view model and the converter parameter string to
 * CreateAdjustText. CreateAdjustText copies text styling from an ITextStyle context and then calls
 * SetAdjustTextBinding. A parameter of "Label" binds Text to the Text of the enclosing
 * DetailsTableRow's DataContext. Any other value builds a MultiBinding over a ParentContent amount
 * and the context's number formatting settings, run through one of two number-format converters.
 * ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Unity;

using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Presentation.UIComponents.Temp;
using Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.DetailsTable;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.ValueConverters.DataEditer
{
    /// <summary>
    /// LayoutControlViewModel → Cell/AdjustText
    /// 税抜消費税・源泉徴収税・請求額
    /// </summary>
    [System.Windows.Data.ValueConversion(typeof(LayoutControlViewModel), typeof(FrameworkElement))]
    public class ItemFooterLabelToCellConverter : IValueConverter
    {
        /// <summary>
        /// Resolved once from the Unity container when the class is first initialised.
        /// </summary>
        private static readonly ViewModelToControlHelper _helper = UnitySingleton.Container.Resolve<ViewModelToControlHelper>();


        /// <summary>
        /// Five units of inset on the left and right of the text, and none at the top or bottom.
        /// </summary>
        private static readonly Thickness _adjustTextMargin = new Thickness(5, 0, 5, 0);
        /// <summary>
        /// Converter instances shared by every MultiBinding this class creates.
        /// </summary>
        private static readonly NumFormatToDisplayTextConverter _numFormatToDisplayTextConverter = new NumFormatToDisplayTextConverter();
        private static readonly NumFormatWithTaxCountingToDisplayTextConverter _numFormatWithTaxCountinToDisplayTextConverter =
            new NumFormatWithTaxCountingToDisplayTextConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var viewModel = value as LayoutControlViewModel;
            if (viewModel == null)
            {
                return Binding.DoNothing;
            }

            // parameter.ToString() is called with no null check, so a ConverterParameter is
            // expected: Label, ConsumptionTax, Gensenzei or TotalWithoutTax.
            return CreateAdjustText(viewModel, parameter.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }



        /// <summary>
        /// Public and static, so footer cells can also be built without going through Convert; type
        /// selects the text binding as SetAdjustTextBinding describes.
        /// </summary>
        public static AdjustText CreateAdjustText(object dataContext, string type)
        {
            var adjust = new AdjustText();
            adjust.DataContext = dataContext;
            adjust.IsTabStop = false;
            // Neither focusable nor a tab stop, so the cell only displays its value.
            adjust.Focusable = false;
            adjust.TextMargin = _adjustTextMargin;

            // Styling is copied once at creation rather than bound, so later changes to these
            // ITextStyle properties do not reach this AdjustText.
            if (dataContext is ITextStyle label)
            {
                adjust.FontSize = label.FontSize;
                adjust.FontFamily = label.FontFamily;
                adjust.Foreground = label.Foreground;
                adjust.FontWeight = label.IsBold ? FontWeights.Bold : FontWeights.Normal;
                adjust.FontStyle = label.IsItalic ? FontStyles.Italic : FontStyles.Normal;
                adjust.IsUnderLine = label.IsUnderline;
                adjust.TextVerticalAlignment = label.VerticalAlignment;
                adjust.TextHorizontalAlignment = label.HorizontalAlignment;
            }

            //これはDataContextやConverterParameterのタイミングで切り替える
            SetAdjustTextBinding(adjust, type);

            return adjust;
        }

        private static void SetAdjustTextBinding(AdjustText adjustText, string type)
        {
            // This is an exact, case-sensitive match; every other string takes the numeric path.
            if (type == "Label")
            {
                //Label
                adjustText.SetBinding(AdjustText.TextProperty, CreateDisplayTextBinding(adjustText.DataContext));
            }
            else
            {
                // Gensenzei | ConsumptionTax | TotalWithoutTax
                adjustText.SetBinding(AdjustText.TextProperty, CreateNumTextBinding(adjustText.DataContext, type));
            }
        }



        private static MultiBinding CreateNumTextBinding(object dataContext, string type)
        {
            Binding valueBinding = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.OneWay,
            };

            // A type that matches no case leaves Path unset, so that binding yields the data
            // context object itself.
            switch (type)
            {
                case "ConsumptionTax":
                    valueBinding.Path = new PropertyPath("ParentContent.ConsumptionTax.Value");
                    break;
                case "Gensenzei":
                    valueBinding.Path = new PropertyPath("ParentContent.GensenZeigaku.Value");
                    break;
                case "TotalWithoutTax":
                    valueBinding.Path = new PropertyPath("ParentContent.TotalWithoutTax.Value");
                    break;
            }

            Binding isDisplayCommaBinding = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.OneWay,
                Path = new PropertyPath("IsDisplayComma"),
            };

            Binding isDisplaZeroBinding = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.OneWay,
                Path = new PropertyPath("IsDisplayZero"),
            };

            Binding numberPrefixBinding = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.OneWay,
                Path = new PropertyPath("NumberPrefix"),
            };

            Binding numberSuffixBinding = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.OneWay,
                Path = new PropertyPath("NumberSuffix"),
            };

            Binding numberNegate = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.OneWay,
                Path = new PropertyPath("NumberNegate"),
            };

            // Withholding tax and consumption tax also depend on the tax counting setting, so they
            // get the converter variant that takes it.
            bool hasTaxCounting = false;
            if (type == "Gensenzei" || type == "ConsumptionTax")
            {
                hasTaxCounting = true;
            }


            MultiBinding multi = new MultiBinding();
            if (hasTaxCounting)
            {
                multi.Converter = _numFormatWithTaxCountinToDisplayTextConverter;
            }
            else
            {
                multi.Converter = _numFormatToDisplayTextConverter;
            }
            // The converter reads the bindings by position: value, comma flag, prefix, suffix and
            // negate, then tax counting when present, and IsDisplayZero last. TotalWithoutTax
            // therefore gets six values, and the two tax types get seven, with IsDisplayZero at
            // index 6.
            multi.Bindings.Add(valueBinding);
            multi.Bindings.Add(isDisplayCommaBinding);
            multi.Bindings.Add(numberPrefixBinding);
            multi.Bindings.Add(numberSuffixBinding);
            multi.Bindings.Add(numberNegate);

            if (hasTaxCounting)
            {
                Binding taxCountingBinding = new Binding()
                {
                    Source = dataContext,
                    Mode = BindingMode.OneWay,
                    Path = new PropertyPath("ParentContent.TaxCounting.Value"),
                };

                multi.Bindings.Add(taxCountingBinding);
            }

            multi.Bindings.Add(isDisplaZeroBinding);
            return multi;
        }

        private static Binding CreateDisplayTextBinding(object dataContext)
        {
            // No Source is set; the RelativeSource looks up the tree from the AdjustText to the
            // nearest DetailsTableRow, so the text follows that row's DataContext.
            Binding displayTextBinding = new Binding()
            {
                Mode = BindingMode.OneWay,
                Path = new PropertyPath("DataContext.Text"),
                RelativeSource = new RelativeSource
                {
                    AncestorType = typeof(DetailsTableRow)
                }
            };

            return displayTextBinding;
        }
    }
}
