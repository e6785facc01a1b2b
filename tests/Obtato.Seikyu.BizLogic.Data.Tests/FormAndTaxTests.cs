/*
 * Checks form storage and tax lookups through utilities resolved from the container after DataFile
 * has started the layer. The form test creates a form with its layout inside a transaction and
 * reads it back. The tax tests check the tax type list, the rate chosen by date and tax type, and
 * the rate chosen by a stored product's name.
 */
using System;
using System.Linq;
using Obtato.Seikyu.BizLogic.Data.DataSource;
using Obtato.Seikyu.BizLogic.Data.DataSourceUtlities;
using Obtato.Seikyu.Model;
using Obtato.Seikyu.Model.Helpers;
using Unity;
using Xunit;

namespace Obtato.Seikyu.BizLogic.Data.Tests
{
    public class FormAndTaxTests
    {
        /// <summary>
        /// Two tax type IDs from the file's data. The tests show Kazei is the default type and
        /// Keigen yields a reduction rate type.
        /// </summary>
        private static readonly Guid Kazei = new Guid("29563EF3-6807-435E-91A8-705A0A82A826");
        private static readonly Guid Keigen = new Guid("aef0e738-d833-45d7-81d5-28354c6793bb");

        [Fact]
        public void FormIsStoredWithItsLayoutAndReadBack()
        {
            DataFile.OpenWithSetting();
            var utility = DataFile.Container.Resolve<IFormBaseUtility>();
            // LayoutID is set to the layout's ID by hand, and both go to CreateForm inside one
            // transaction.
            var form = FormType.DeliveryInvoice.CreateIForm(Guid.NewGuid());
            var layout = new SectionLayout();
            form.Layout = layout;
            form.LayoutID = layout.ID;
            DataFile.Dao.Transaction(f => utility.CreateForm(form, f));

            var read = utility.GetForm(form.ID);
            Assert.Equal(FormType.DeliveryInvoice, read.FormType);
            Assert.Equal(layout.ID, read.Layout.ID);
            // A layout made from a form is kept out of the template list.
            var layoutInfo = DataFile.Dao.GetDao<ILayoutTemplateInfoDao>().GetQuery().ToList().Single();
            Assert.True(layoutInfo.Deleted);
            Assert.Equal(form.ID, DataFile.Dao.GetDao<IFormInfoDao>().GetQuery().ToList().Single().ID);
            // An unknown form ID returns null rather than throwing.
            Assert.Null(utility.GetForm(Guid.NewGuid()));
        }

        [Fact]
        public void TaxTypesAndTheirRatesByDate()
        {
            DataFile.OpenWithSetting();
            var taxTypes = DataFile.Container.Resolve<ITaxTypeUtility>();
            var rates = DataFile.Container.Resolve<ITaxRateTypeUtility>();
            Assert.Equal(new[] { "課税", "課税(軽)", "非課税", "対象外" }, taxTypes.GetTaxType().Select(x => x.Name).ToArray());
            Assert.Equal(Kazei, taxTypes.GetDefaultTaxType().ID);

            // The default rate depends on the date: 10, 8 and 5 for the three dates checked. With
            // Keigen, the first date gives 8 and a rate type marked as a reduction.
            Assert.Equal(10m, rates.GetDefaultTaxRateType(new DateTime(2020, 1, 1)).TaxRate);
            Assert.Equal(8m, rates.GetDefaultTaxRateType(new DateTime(2019, 9, 30)).TaxRate);
            Assert.Equal(5m, rates.GetDefaultTaxRateType(new DateTime(2000, 1, 1)).TaxRate);
            var reduced = rates.GetDefaultTaxRateType(new DateTime(2020, 1, 1), Keigen);
            Assert.Equal(8m, reduced.TaxRate);
            Assert.True(rates.IsReductionType(reduced.ID));
            // The exemption rate type has rate 0, and the ID from GetTaishogaiTaxRateTypeId passes
            // IsExemptionOrTaishogaiTaxRateTypeId.
            Assert.Equal(0m, rates.GetTaxRateFromTaxRateTypeID(rates.GetExemptionTaxRateTypeId()));
            Assert.True(rates.IsExemptionOrTaishogaiTaxRateTypeId(rates.GetTaishogaiTaxRateTypeId()));

            // Around the change to 10 %: the current and the previous standard rate.
            var recent = rates.GetRecentAndPreviousTaxRateType(new DateTime(2019, 10, 5));
            // Listed earlier rate first: 8 then 10.
            Assert.Equal(new[] { 8m, 10m }, recent.Select(x => x.TaxRate).ToArray());
        }

        [Fact]
        public void TaxableByIdTextIgnoresCase()
        {
            DataFile.StartLayer();
            var taxTypes = DataFile.Container.Resolve<ITaxTypeUtility>();
            // Neither of these two IDs counts as taxable. Kazei written in upper case still does,
            // so the comparison ignores case.
            Assert.False(taxTypes.IsTaxableTypeId("67C2F160-6F0C-4C49-871C-E90EE61E5B68"));
            Assert.False(taxTypes.IsTaxableTypeId("0aa9a466-66ed-4a9c-891f-1015e4e57556"));
            Assert.True(taxTypes.IsTaxableTypeId(Kazei.ToString().ToUpperInvariant()));
        }

        [Fact]
        public void ProductNameDecidesTheTaxRate()
        {
            DataFile.OpenWithSetting();
            // A product stored with Keigen makes its name choose rate 8 and sets exists. An
            // unknown name falls back to 10 with exists false.
            DataFile.Dao.GetDao<IProductDao>().Create(new Product { ProductName = "牛乳", TaxTypeID = Keigen });
            var rates = DataFile.Container.Resolve<ITaxRateTypeUtility>();
            Assert.Equal(8m, rates.GetDefaultTaxRateType(new DateTime(2021, 4, 1), "牛乳", out var exists).TaxRate);
            Assert.True(exists);
            Assert.Equal(10m, rates.GetDefaultTaxRateType(new DateTime(2021, 4, 1), "未登録", out exists).TaxRate);
            Assert.False(exists);
        }
    }
}
