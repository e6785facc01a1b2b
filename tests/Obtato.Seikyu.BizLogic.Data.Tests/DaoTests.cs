/*
 * Runs DAO operations against a fresh SQLite data file for each test, checking the main tables and
 * their info rows. Create, Update and Delete on a customer or product keep the matching info row
 * in step. A write outside an explicit transaction runs in one of its own. A failure comes back as
 * DataAccessException and shows an error message unless that message is suppressed. Transaction
 * rolls back every write when its body throws.
 */
using System;
using System.Linq;
using Obtato.Seikyu.BizLogic.Data.DataSource;
using Obtato.Seikyu.BizLogic.Data.DataSource.Core;
using Obtato.Seikyu.Model;
using Unity;
using Xunit;

namespace Obtato.Seikyu.BizLogic.Data.Tests
{
    public class DaoTests
    {
        /// <summary>
        /// Replaces the registered IDataAccessErrorMessage and counts calls to Show, so a test can
        /// see each time an error is reported.
        /// </summary>
        private sealed class MessageRecorder : IDataAccessErrorMessage
        {
            public int Shown;
            public void Show() => Shown++;
        }

        [Fact]
        public void CustomerCreateReadUpdateDeleteKeepsItsListRow()
        {
            // OpenWithSetting makes a new file that holds only a Setting, so customer and product
            // tables start empty.
            DataFile.OpenWithSetting();
            var dao = DataFile.Dao;
            var customer = new Customer { CustomerCode = "C001", CustomerName = "山田商店", Memo = "m" };
            dao.GetDao<ICustomerDao>().Create(customer);

            // Where runs in the DAO query, and AsEnumerable makes Single run over the returned
            // rows.
            var read = dao.GetDao<ICustomerDao>().GetQuery().Where(x => x.ID == customer.ID).AsEnumerable().Single();
            Assert.Equal("山田商店", read.CustomerName);

            read.CustomerName = "山田商事";
            dao.GetDao<ICustomerDao>().Update(read);
            // The info query holds exactly one row. After Update it carries the customer's ID, the
            // new name and the unchanged code.
            var info = dao.GetDao<ICustomerInfoDao>().GetQuery().Single();
            Assert.Equal(customer.ID, info.ID);
            Assert.Equal("山田商事", info.CustomerName);
            Assert.Equal("C001", info.CustomerCode);

            dao.GetDao<ICustomerDao>().Delete(read);
            Assert.Empty(dao.GetDao<ICustomerDao>().GetQuery().ToList());
            Assert.Empty(dao.GetDao<ICustomerInfoDao>().GetQuery().ToList());
        }

        [Fact]
        public void ProductCreateReadUpdateDeleteKeepsItsListRow()
        {
            DataFile.OpenWithSetting();
            var dao = DataFile.Dao;
            // This TaxTypeID is the Guid that FormAndTaxTests calls Kazei, the default tax type.
            var product = new Product { ProductCode = "P1", ProductName = "ボールペン", EachWithoutTax = 100m, EachWithTax = 110m, TaxTypeID = new Guid("29563EF3-6807-435E-91A8-705A0A82A826") };
            dao.GetDao<IProductDao>().Create(product);
            product.EachWithoutTax = 120m;
            dao.GetDao<IProductDao>().Update(product);

            Assert.Equal(120m, dao.GetDao<IProductDao>().GetQuery().Where(x => x.ID == product.ID).AsEnumerable().Single().EachWithoutTax);
            var info = dao.GetDao<IProductInfoDao>().GetQuery().Where(x => x.ProductCode == "P1").ToList().Single();
            Assert.Equal(120m, info.EachWithoutTax);
            Assert.Equal(product.TaxTypeID, info.TaxTypeID);

            dao.GetDao<IProductDao>().Delete(product);
            Assert.Empty(dao.GetDao<IProductInfoDao>().GetQuery().ToList());
        }

        [Fact]
        public void FirstOverSeveralRowsTakesOneRow()
        {
            DataFile.OpenWithSetting();
            // Passing true asks for a DAO whose failures show no error message, as the transaction
            // test checks.
            var dao = DataFile.Dao.GetDao<ICustomerDao>(true);
            dao.Create(new Customer { CustomerName = "a" });
            dao.Create(new Customer { CustomerName = "b" });

            // With two rows present, both First and FirstOrDefault must return a row rather than
            // fail.
            Assert.NotNull(DataFile.Dao.GetDao<ICustomerDao>(true).GetQuery().First());
            Assert.NotNull(DataFile.Dao.GetDao<ICustomerDao>(true).GetQuery().FirstOrDefault());
        }

        [Fact]
        public void WriteOutsideTransactionRunsInOneAndFailureIsWrappedAndShown()
        {
            DataFile.OpenWithSetting();
            var recorder = new MessageRecorder();
            // The finally block registers the normal message type again, so later tests do not
            // report to this recorder.
            DataFile.Container.RegisterInstance<IDataAccessErrorMessage>(recorder);
            try
            {
                // The DAO's own connection is closed: only the behaviors' transaction lets it write,
                // and the commit makes the row visible to a later transaction.
                var customer = new Customer { CustomerName = "a" };
                DataFile.Dao.GetDao<ICustomerDao>().Create(customer);
                DataFile.Dao.Transaction(f => Assert.Single(f.GetDao<ICustomerInfoDao>().GetQuery().ToList()));

                // The same ID again breaks the key: the whole write is rolled back.
                var ex = Assert.Throws<DataAccessException>(() => DataFile.Dao.GetDao<ICustomerDao>().Create(customer));
                // The SQLite key error is kept as the inner exception, the message is shown once,
                // and the first row is still the only one.
                Assert.IsType<System.Data.SQLite.SQLiteException>(ex.InnerException);
                Assert.Equal(1, recorder.Shown);
                Assert.Single(DataFile.Dao.GetDao<ICustomerInfoDao>().GetQuery().ToList());

                // A DAO asked for with errors suppressed shows nothing.
                Assert.Throws<DataAccessException>(() => DataFile.Dao.GetDao<ICustomerDao>(true).Create(customer));
                // Shown stays at 1 because this DAO was asked for with errors suppressed.
                Assert.Equal(1, recorder.Shown);
            }
            finally
            {
                DataFile.Container.RegisterType<IDataAccessErrorMessage, DataAccessErrorMessage>();
            }
        }

        [Fact]
        public void TransactionRollsBackAllItsWritesOnError()
        {
            DataFile.OpenWithSetting();
            // Two writes go through the transaction's own DAOs, then the body throws. The
            // exception passes through unchanged, and neither row remains.
            Assert.Throws<InvalidOperationException>(() => DataFile.Dao.Transaction(f =>
            {
                f.GetDao<ICustomerDao>().Create(new Customer { CustomerName = "a" });
                f.GetDao<IProductDao>().Create(new Product { ProductName = "b" });
                throw new InvalidOperationException();
            }));
            Assert.Empty(DataFile.Dao.GetDao<ICustomerInfoDao>().GetQuery().ToList());
            Assert.Empty(DataFile.Dao.GetDao<IProductInfoDao>().GetQuery().ToList());
        }

        [Fact]
        public void SettingAndStaticsAreSingleEntries()
        {
            // Open, not OpenWithSetting, so this test creates the only Setting entry itself.
            DataFile.Open();
            var dao = DataFile.Dao;
            var setting = new Setting();
            setting.UserInfo.BusinessName = "テスト商会";
            dao.GetDao<ISettingDao>().Create(setting);
            setting.UserInfo.BusinessName = "テスト商事";
            dao.GetDao<ISettingDao>().Update(setting);
            // Update changes the single Setting entry in place, and reading it back shows the
            // second name.
            Assert.Equal("テスト商事", dao.GetDao<ISettingDao>().GetQuery().First().UserInfo.BusinessName);

            // Updating an entry that was never created is an error.
            Assert.Throws<DataAccessException>(() => dao.GetDao<IStaticsDao>().Update(new Statics()));
            // Create then stores the Statics entry that Update could not, and Single confirms it
            // is the only entry.
            var date = new DateTime(2024, 5, 1);
            dao.GetDao<IStaticsDao>().Create(new Statics { LastFormDate = date });
            Assert.Equal(date, dao.GetDao<IStaticsDao>().GetQuery().Single().LastFormDate);
        }

        [Fact]
        public void CollationAndLikeIgnoreCaseKanaAndWidth()
        {
            DataFile.OpenWithSetting();
            var dao = DataFile.Dao;
            dao.GetDao<ICustomerDao>().Create(new Customer { CustomerName = "あいう商店" });
            dao.GetDao<ICustomerDao>().Create(new Customer { CustomerName = "ABC Trading" });

            var infos = dao.GetDao<ICustomerInfoDao>().GetQuery();
            // The half-width katakana query matches the hiragana name, and the full-width
            // lower-case fragment matches the ASCII name. So equality and Contains both run under
            // a collation that ignores case, kana and width.
            Assert.Equal("あいう商店", infos.Where(x => x.CustomerName == "ｱｲｳ商店").ToList().Single().CustomerName);
            Assert.Equal("ABC Trading", infos.Where(x => x.CustomerName.Contains("ｂｃ ｔ")).ToList().Single().CustomerName);
            Assert.Empty(infos.Where(x => x.CustomerName.Contains("xyz")).ToList());
        }
    }
}
