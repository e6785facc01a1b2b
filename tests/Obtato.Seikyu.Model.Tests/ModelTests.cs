/*
 * Unit tests for the billing model, covering line-price and summary arithmetic under each rounding
 * mode and consumption tax totals per rate. They also cover display labels, the default menu and
 * its binary round trip, and form creation and copying by form type. The remaining tests check
 * control visibility, property-change names and the frecency score. Each test builds model objects
 * directly, with no data layer, and checks the values the model computes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Obtato.Seikyu.Model;
using Obtato.Seikyu.Model.Helpers;
using Xunit;

namespace Obtato.Seikyu.Model.Tests
{
    public class AmountTests
    {
        [Fact]
        public void RefreshPrice_RoundsEachTimesQuantity()
        {
            // 100.5 × 3 = 301.5, so RoundDown gives 301 and RoundOff gives 302.
            var item = new FormItem { Each = 100.5m, Quantity = 3 };
            Assert.True(item.RefreshPrice(FractionHandling.RoundDown));
            Assert.Equal(301m, item.Price);
            Assert.True(item.RefreshPrice(FractionHandling.RoundOff));
            Assert.Equal(302m, item.Price);
        }

        [Fact]
        public void RefreshPrice_MissingQuantityClears_TooLargeKeepsPrice()
        {
            // A null quantity clears an existing price and still reports success.
            var item = new FormItem { Each = 10m, Quantity = null, Price = 5m };
            Assert.True(item.RefreshPrice(FractionHandling.RoundOff));
            Assert.Null(item.Price);

            // 100000000 × 10 is too large, so RefreshPrice returns false and keeps the old price
            // of 7.
            item = new FormItem { Each = 100000000m, Quantity = 10m, Price = 7m };
            Assert.False(item.RefreshPrice(FractionHandling.RoundOff));
            Assert.Equal(7m, item.Price);
        }

        [Theory]
        [InlineData(FractionHandling.RoundDown, -2)]
        [InlineData(FractionHandling.RoundUp, -3)]
        [InlineData(FractionHandling.RoundOff, -3)]
        public void Round_IsSymmetricAroundZero(FractionHandling fraction, int expected)
        {
            // Rounding works on the magnitude, so -2.5 rounds down to -2, rounds up to -3 and
            // rounds off to -3.
            Assert.Equal(expected, fraction.Round(-2.5m));
        }

        [Fact]
        public void Round_WithDigits_And_UndefinedThrows()
        {
            // The digits argument rounds at that decimal place, so 1.235 rounded off to two places
            // is 1.24. Undefined has no rule and throws.
            Assert.Equal(1.24m, FractionHandling.RoundOff.Round(1.235m, 2));
            Assert.Throws<NotSupportedException>(() => FractionHandling.Undefined.Round(1m));
        }

        [Fact]
        public void RefreshSummaryMoney_CarriesPreviousMinusPaid()
        {
            // CarryOver = PrevTotal − PaidMoney = 50000 − 30000 = 20000, and ThisTotal = CarryOver
            // + Total = 20000 + 10000 = 30000.
            var form = new FormQuoteDeliveryInvoice { PrevTotal = 50000m, PaidMoney = 30000m, Total = 10000m };
            form.RefreshSummaryMoney();
            Assert.Equal(20000m, form.CarryOver);
            Assert.Equal(30000m, form.ThisTotal);

            // With no previous total and no payment, CarryOver stays null and ThisTotal equals
            // Total.
            form = new FormQuoteDeliveryInvoice { Total = 10000m };
            form.RefreshSummaryMoney();
            Assert.Null(form.CarryOver);
            Assert.Equal(10000m, form.ThisTotal);
        }
    }

    public class ConsumptionTaxTests
    {
        /// <summary>
        /// Rate maps these IDs to percentages: 10, 8, and 0 for any other ID. It is passed to the
        /// tax helper as the lookup from rate type to rate.
        /// </summary>
        static readonly Guid Rate10 = Guid.NewGuid();
        static readonly Guid Rate8 = Guid.NewGuid();
        static readonly Guid Exempt = Guid.NewGuid();

        static decimal Rate(Guid id) => id == Rate10 ? 10m : id == Rate8 ? 8m : 0m;

        static FormItem Item(decimal price, Guid rate, ItemType type = ItemType.Normal)
            => new FormItem { Price = price, TaxRateTypeID = rate, ItemType = type };

        [Fact]
        public void Excluded_RoundsOncePerRate_SkipsExemptAndOtherLines()
        {
            // The result is 201 + 80 = 281. The exempt line and the Sum-type line add nothing.
            var items = new[]
            {
                Item(1005m, Rate10), Item(1005m, Rate10),   // 201 per rate (200 if rounded per line)
                Item(1010m, Rate8),                          // 80.8 -> 80
                Item(5000m, Exempt), Item(999m, Rate10, ItemType.Sum),
            };
            Assert.Equal(281m, IFormBillingHelper.CalcConsumptionTax(items, FractionHandling.RoundDown, TaxCounting.Excluded, Rate, Exempt));
        }

        [Fact]
        public void Included_TakesTaxOutOfPrice()
        {
            var items = new[] { Item(1100m, Rate10) };
            // Included tax is taken out of the price: 1100 × 10 / 110 = 100.
            Assert.Equal(100m, IFormBillingHelper.CalcConsumptionTax(items, FractionHandling.RoundOff, TaxCounting.Included, Rate, Exempt));
        }

        [Fact]
        public void Excluded_UsesImportedTaxLines()
        {
            // A Tax-type line is used as the tax itself, so the result is 33 rather than the 100
            // computed from the 1000 line.
            var items = new[] { Item(1000m, Rate10), Item(33m, Guid.Empty, ItemType.Tax) };
            Assert.Equal(33m, IFormBillingHelper.CalcConsumptionTax(items, FractionHandling.RoundOff, TaxCounting.Excluded, Rate, Exempt));
        }

        [Theory]
        [InlineData(TaxCounting.ExcludedDetailed)]
        [InlineData(TaxCounting.IncludedDetailed)]
        [InlineData(TaxCounting.Undefined)]
        public void DetailedModesAreRejected(TaxCounting counting)
        {
            // Only Included and Excluded are accepted. The detailed modes and Undefined throw
            // ArgumentException, even for an empty item list.
            Assert.Throws<ArgumentException>(() => IFormBillingHelper.CalcConsumptionTax(new FormItem[0], FractionHandling.RoundOff, counting, Rate, Exempt));
        }

        [Fact]
        public void TaxCountingLabels()
        {
            Assert.Equal("内税", TaxCounting.Included.ToDisplayString());
            Assert.Equal("外税", TaxCounting.Excluded.ToDisplayString());
            // Undefined has no label and throws NotSupportedException.
            Assert.Throws<NotSupportedException>(() => TaxCounting.Undefined.ToDisplayString());
        }
    }

    public class FormAndMenuTests
    {
        [Fact]
        public void RestoreDefault_BuildsTheThreeCommandCategories()
        {
            var menu = new Menu();
            var raised = new List<string>();
            menu.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            // RestoreDefault raises exactly one change, for MenuCategories, and none for the items
            // it builds.
            menu.RestoreDefault();

            Assert.Equal(new[] { "MenuCategories" }, raised);
            Assert.Equal(new[] { MenuCategoryType.Normal, MenuCategoryType.Control, MenuCategoryType.DataManagement },
                menu.MenuCategories.Select(c => c.CategoryType).ToArray());
            // The first category holds 8 items. The first item creates a quote and carries a
            // FormEditActionArgument with FormType.Quote.
            var normal = (CommandMenuCategory)menu.MenuCategories[0];
            Assert.Equal("日常業務", normal.Name);
            Assert.Equal(8, normal.MenuItems.Count);
            var args = (FormEditActionArgument)normal.MenuItems[0].Args;
            Assert.Equal(MenuItemType.CreateQuote, normal.MenuItems[0].ItemType);
            Assert.Equal(FormType.Quote, args.FormType);
        }

        [Fact]
        public void RestoredMenu_SurvivesBinaryStorageWithHandlersAttached()
        {
            var menu = new Menu();
            menu.RestoreDefault();
            // Handlers are attached before serialising, so the round trip shows that attached
            // PropertyChanged handlers do not stop BinaryFormatter.
            menu.MenuCategories[0].PropertyChanged += (s, e) => { };
            ((CommandMenuCategory)menu.MenuCategories[1]).MenuItems[0].PropertyChanged += (s, e) => { };

            var ms = new MemoryStream();
            new BinaryFormatter().Serialize(ms, menu);
            ms.Position = 0;
            var copy = (Menu)new BinaryFormatter().Deserialize(ms);

            var control = (CommandMenuCategory)copy.MenuCategories[1];
            Assert.Equal(MenuCategoryType.Control, control.CategoryType);
            Assert.Equal(MenuItemType.Products, control.MenuItems[0].ItemType);
        }

        [Theory]
        [InlineData(FormType.Quote, typeof(FormQuoteDeliveryInvoice))]
        [InlineData(FormType.Detailed, typeof(FormDetailed))]
        [InlineData(FormType.Reciept, typeof(FormRecipt))]
        public void CreateIForm_PicksTheFormClass(FormType type, Type expected)
        {
            var id = Guid.NewGuid();
            // CreateIForm picks the class from the form type and sets the given ID and that form
            // type on the new form.
            var form = type.CreateIForm(id);
            Assert.IsType(expected, form);
            Assert.Equal(type, form.FormType);
            Assert.Equal(id, form.ID);
        }

        [Fact]
        public void CreateIForm_RejectsFormsWithoutClass()
        {
            // Total has no form class, so CreateIForm throws NotSupportedException.
            Assert.Throws<NotSupportedException>(() => FormType.Total.CreateIForm(Guid.NewGuid()));
        }

        [Fact]
        public void Copy_IsShallowCopyOfTheSameForm()
        {
            FormBase form = new FormQuoteDeliveryInvoice { FormName = "a", Total = 5m };
            // Copy returns a new object with the same ID and values, but it shares the Items
            // collection with the original.
            var copy = form.Copy();
            Assert.NotSame(form, copy);
            var invoice = Assert.IsType<FormQuoteDeliveryInvoice>(copy);
            Assert.Equal(form.ID, invoice.ID);
            Assert.Equal(5m, invoice.Total);
            Assert.Same(((FormQuoteDeliveryInvoice)form).Items, invoice.Items);
        }

        [Fact]
        public void TaxFieldsOfASectionLayoutWithoutRestPageAreHidden()
        {
            // A section layout without a RestPage hides both the consumption tax control and the
            // total-without-tax control.
            var form = new FormQuoteDeliveryInvoice { Layout = new SectionLayout { RestPage = null } };
            Assert.False(form.IsConsumptionTaxControlVisible());
            Assert.False(form.IsTotalWithoutTaxControlVisible());
        }

        [Fact]
        public void CompanyAddressChangesAreRaisedUnderTheirPropertyNames()
        {
            var header = new Header();
            var raised = new List<string>();
            header.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            // Each address setter raises PropertyChanged under its own name, in the order the
            // properties are set.
            header.CompanyAddress1 = "a";
            header.CompanyAddress2 = "b";
            Assert.Equal(new[] { "CompanyAddress1", "CompanyAddress2" }, raised);
        }
    }

    public class FrecencyTests
    {
        [Fact]
        public void UnusedItem_ScoresZero()
        {
            var unused = new Customer(Guid.NewGuid());
            // A customer with no recorded use scores 0.
            Assert.Equal(0, Obtato.Seikyu.Model.Logic.FrecencyManager.GetFrecencyScore(unused));
        }
    }
}
