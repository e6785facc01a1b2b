/*
 * Chooses the DataTemplate for one input item inside a details table cell in three ordered stages.
 * Detail items in an item-row footer get footer templates, items whose cell is not being edited
 * get read-only label templates, and all others get the editor template for their view-model type.
 * The first matching check returns, so order decides the result when an item could match more than
 * one. Templates are assigned from outside as properties; an unset one comes back as null, as does
 * any unmatched item.
 */
using System.Windows;
using System.Windows.Controls;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.DetailsTable
{
    public class InputControlTemplateSelector : DataTemplateSelector
    {
        public DataTemplate StringBindTextBox { get; set; }
        public DataTemplate StringTextBox { get; set; }
        public DataTemplate DateBindTextBox { get; set; }
        public DataTemplate DateTextBox { get; set; }
        public DataTemplate NumBindTextBox { get; set; }
        public DataTemplate NumTextBox { get; set; }
        public DataTemplate PageLabel { get; set; }
        public DataTemplate NumBindLabel { get; set; }
        public DataTemplate StaticLabel { get; set; }
        public DataTemplate DetailDateBindTextBox { get; set; }
        public DataTemplate DetailStringBindTextBox { get; set; }
        public DataTemplate DetailNumBindTextBox { get; set; }
        public DataTemplate ItemFooterConsumptionTax { get; set; }
        public DataTemplate ItemFooterGensenzei { get; set; }
        public DataTemplate ItemFooterTotalWithoutTax { get; set; }
        public DataTemplate ItemFooterLabel { get; set; }
        public DataTemplate ItemFooterEmptyLabel { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var cell = DependencyObjectHelper.GetParentHavingDataContext<TableCellViewModel>(container);

            // Without an enclosing TableCellViewModel, no template is chosen.
            if (cell == null)
            {
                return null;
            }
            var parent = cell.DataContext as TableCellViewModel;

            if (item is DetailInputFormItemViewModel && parent.IsInItemRowFooter)
            {
                // In an item-row footer, the cell's Row must be a TableItemFooterRowViewModel, or
                // reading ItemFooterType fails.
                var footerType = (parent.Row as TableItemFooterRowViewModel).ItemFooterType;
                var listedItem = item as DetailInputFormItemViewModel;
                // Only product-name and price items show anything in the footer; every other
                // control type gets the empty label.
                if (listedItem.LayoutControlType != ViewModels.FormEdit.Arguments.LayoutControlType.ProductName
                    && listedItem.LayoutControlType != ViewModels.FormEdit.Arguments.LayoutControlType.Price)
                {
                    return ItemFooterEmptyLabel;
                }
                if (listedItem is DetailNumBindTextBoxViewModel)
                {
                    // Footer types other than these three have no case, so a numeric item then
                    // falls through to the later stages, for example to NumBindLabel when its cell
                    // is not editing.
                    switch (footerType)
                    {
                        case Domain.Model.ItemFooterType.ConsumptionTax:
                            return ItemFooterConsumptionTax;
                        case Domain.Model.ItemFooterType.Gensenzei:
                            return ItemFooterGensenzei;
                        case Domain.Model.ItemFooterType.TotalWithoutTax:
                            return ItemFooterTotalWithoutTax;
                    }
                }
                else
                {
                    return ItemFooterLabel;
                }
            }

            // && binds tighter than ||, so each item kind is tested against its own Parent cell's
            // IsEditing, not against the cell found from the container.
            if (item is InputFormItemViewModel && !((item as InputFormItemViewModel).Parent as TableCellViewModel).IsEditing
                                             || item is DetailInputFormItemViewModel && !((item as DetailInputFormItemViewModel).Parent as TableCellViewModel).IsEditing)
            {
                // Page-number, numeric label and static label items are not listed here, so they
                // keep their own templates even when not editing.
                if (item is StringBindTextBoxViewModel) { return StaticLabel; }
                else if (item is StringTextBoxViewModel) { return StaticLabel; }
                else if (item is DateBindTextBoxViewModel) { return StaticLabel; }
                else if (item is DateTextBoxViewModel) { return StaticLabel; }
                else if (item is NumBindTextBoxViewModel) { return NumBindLabel; }
                else if (item is NumTextBoxViewModel) { return NumBindLabel; }
                else if (item is DetailDateBindTextBoxViewModel) { return StaticLabel; }
                else if (item is DetailStringBindTextBoxViewModel) { return StaticLabel; }
                else if (item is DetailNumBindTextBoxViewModel) { return NumBindLabel; }
            }

            // This is reached when the cell is editing or the item is a label type; each
            // view-model type maps to its own template.
            if (item is StringBindTextBoxViewModel) { return StringBindTextBox; }
            if (item is StringTextBoxViewModel) { return StringTextBox; }
            if (item is DateBindTextBoxViewModel) { return DateBindTextBox; }
            if (item is DateTextBoxViewModel) { return DateTextBox; }
            if (item is NumBindTextBoxViewModel) { return NumBindTextBox; }
            if (item is NumTextBoxViewModel) { return NumTextBox; }
            if (item is PageNumLabelViewModel) { return PageLabel; }
            if (item is NumBindLabelViewModel) { return NumBindLabel; }
            if (item is StaticLabelViewModel) { return StaticLabel; }
            if (item is DetailDateBindTextBoxViewModel) { return DetailDateBindTextBox; }
            if (item is DetailStringBindTextBoxViewModel) { return DetailStringBindTextBox; }
            if (item is DetailNumBindTextBoxViewModel) { return DetailNumBindTextBox; }
            return null;

        }
    }

}
