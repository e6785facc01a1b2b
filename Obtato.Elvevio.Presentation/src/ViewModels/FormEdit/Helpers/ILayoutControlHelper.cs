/*
 * Chooses the view model class that displays a given layout control model. Each branch tests the
 * model's runtime type in a fixed order and takes the first match. Text boxes and item boxes are
 * split further by their data's format type: string, date or number. Text boxes are also split by
 * whether their data is a DataItem. Every view model is created with its parameterless constructor
 * and no model data is copied into it. Unknown model types or format types throw
 * NotSupportedException.
 */
using System;
using System.Windows;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers
{
    /// <summary>
    /// <see cref="ILayoutControl"/>に関するヘルパーです。
    /// </summary>
    public static class ILayoutControlHelper
    {
        /// <summary>
        /// Modelに対応するUI要素を含めたビューモデルを生成します。
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static LayoutControlViewModel ToViewModel(this ILayoutControl model)
        {
            // Because the first matching type test wins, a model type deriving from an
            // earlier-tested type would get that earlier view model.
            if (model is Label)
            {
                return new StaticLabelViewModel();
            }
            else if (model is TextBox)
            {
                var textBox = (TextBox)model;
                // Each format type pairs with a Bind view model for DataItem data and a plain one
                // for any other data type.
                switch (textBox.Data.FormatType)
                {
                    case BoxFormatType.Date:
                        if (textBox.Data.DataType == BoxDataType.DataItem)
                        {
                            return new DateBindTextBoxViewModel();
                        }
                        else
                        {
                            return new DateTextBoxViewModel();
                        }
                    case BoxFormatType.Number:
                        if (textBox.Data.DataType == BoxDataType.DataItem)
                        {
                            return new NumBindTextBoxViewModel();
                        }
                        else
                        {
                            return new NumTextBoxViewModel();
                        }
                    case BoxFormatType.String:
                        if (textBox.Data.DataType == BoxDataType.DataItem)
                        {
                            return new StringBindTextBoxViewModel();
                        }
                        else
                        {
                            return new StringTextBoxViewModel();
                        }
                    default:
                        // Format types other than date, number and string cannot be displayed and
                        // are rejected.
                        throw new NotSupportedException();
                }
            }
            else if (model is ItemBox)
            {
                var itemBox = (ItemBox)model;

                // Item boxes always use the Detail bind variants, whatever their data type.
                switch (itemBox.Data.FormatType)
                {
                    case BoxFormatType.String:
                        return new DetailStringBindTextBoxViewModel();
                    case BoxFormatType.Date:
                        return new DetailDateBindTextBoxViewModel();
                    case BoxFormatType.Number:
                        return new DetailNumBindTextBoxViewModel();
                    default:
                        throw new NotSupportedException();
                }
            }
            else if (model is ImagePanel)
            {
                return new ImageViewModel();
            }
            else if (model is LeftAlignPanel)
            {
                return new LeftAlignPanelViewModel();
            }
            else if (model is RuledLine)
            {
                return new LineViewModel();
            }
            else if (model is SalesPersonSealLayout)
            {
                return new SalesPersonSealsViewModel();
            }
            else if (model is CountingLabel)
            {
                return new NumBindLabelViewModel();
            }
            else if (model is PageLabel)
            {
                return new PageNumLabelViewModel();
            }
            else if (model is TablePanel)
            {
                var table = (TablePanel)model;
                return new TableViewModel();
            }
            else if (model is Square)
            {
                return new RectangleViewModel();
            }
            else
            {
                // Models matching none of the tested types are rejected rather than given a
                // default view model.
                throw new NotSupportedException();
            }
        }
    }
}
