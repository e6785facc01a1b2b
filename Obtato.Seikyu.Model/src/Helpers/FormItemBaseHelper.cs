/*
 * Recomputes a line item's Price from Each × Quantity with the given rounding.
 */
namespace Obtato.Seikyu.Model.Helpers
{
    public static class FormItemBaseHelper
    {
        public static bool RefreshPrice(this FormItemBase item, FractionHandling fraction)
        {
            if (item.Each == null || item.Quantity == null)
            {
                item.Price = null;
                return true;
            }

            var priceInfo = NumberHelper.Round(fraction, (decimal)item.Each * (decimal)item.Quantity);
            // A result of one billion or more is refused: the method returns false and Price keeps
            // its old value.
            if (priceInfo >= 1000000000)
                return false;

            item.Price = priceInfo;
            return true;
        }
    }
}
