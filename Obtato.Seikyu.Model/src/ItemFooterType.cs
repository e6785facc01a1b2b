/*
 * No member has an explicit value, so Empty is 0 and each later member is one higher; inserting a
 * member mid-list renumbers every member after it.
 */
namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// 金額以外の明細フッター種別を表す列挙型
    /// </summary>
    public enum ItemFooterType
    {
        Empty,
        TotalWithoutTax,
        ConsumptionTax,
        Gensenzei,
        Tax10Amount,
        Tax8Amount,
        Tax5Amount,
        Tax0Amount,
        ReduceTax8Amount,
        ConsumptionTax10Amount,
        ConsumptionTax8Amount,
        ConsumptionTax5Amount,
        ConsumptionReduceTax8Amount,
        TaishogaiAmount,
    }
}
