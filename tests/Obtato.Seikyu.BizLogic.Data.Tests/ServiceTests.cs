using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Ionic.Zip;
using Obtato.Seikyu.BizLogic.Data.DataSource;
using Obtato.Seikyu.BizLogic.Data.ServiceAgent;
using Obtato.Seikyu.Model;
using Unity;
using Xunit;

namespace Obtato.Seikyu.BizLogic.Data.Tests
{
    public class ServiceTests
    {
        private static string TempDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "seikyu-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void ProductsAndCustomersExportAsCsv()
        {
            DataFile.OpenWithSetting();
            var csv = DataFile.Container.Resolve<ICsvService>();
            var dir = TempDir();
            var sjis = Encoding.GetEncoding("shift_jis");

            var product = new Product { ProductCode = "P1", ProductName = "ペン \"赤\"", EachWithoutTax = 100m, EachWithTax = 110m };
            csv.OutputProductUnitUpdateCsv(Path.Combine(dir, "p.csv"), new List<Product> { product });
            Assert.Equal("\"{" + product.ID + "}\",\"P1\",\"ペン \"\"赤\"\"\",\"100\",\"110\"",
                File.ReadAllLines(Path.Combine(dir, "p.csv"), sjis).Single());

            var customer = new Customer { CustomerCode = "C1", CustomerName = "山田", CustomerKana = "ﾔﾏﾀﾞ", Zip = "", Address1 = "", Address2 = "",
                Tel = "", Fax = "", Department = "", Position = "", ContactPerson = "", Title = "様", Memo = "" };
            csv.OutputCustomerCsv(Path.Combine(dir, "c.csv"), new List<Customer> { customer });
            var fields = File.ReadAllLines(Path.Combine(dir, "c.csv"), sjis).Single().Split(',');
            Assert.Equal(14, fields.Length);
            Assert.Equal("\"ﾔﾏﾀﾞ\"", fields[3]);

            Assert.Throws<ArgumentNullException>(() => csv.OutputCustomerCsv(Path.Combine(dir, "e.csv"), new List<Customer>()));
        }

        [Fact]
        public void DataFileBacksUpToZipAndRestores()
        {
            var path = DataFile.OpenWithSetting();
            DataFile.Dao.GetDao<ICustomerDao>().Create(new Customer { CustomerName = "控え" });
            var zip = DataFile.Container.Resolve<IDotNetZipService>();
            var dir = TempDir();
            var archive = Path.Combine(dir, "backup.zip");
            DataBaseEngine.ReleaseCurrentDataSource();
            zip.Archive(archive, path);

            var restored = Path.Combine(dir, "restored");
            Assert.Equal(new[] { Path.GetFileName(path) }, zip.Extract(archive, restored));
            DataBaseEngine.ChangeCurrentDataSource(Path.Combine(restored, Path.GetFileName(path)));
            Assert.Equal("控え", DataFile.Dao.GetDao<ICustomerInfoDao>().GetQuery().ToList().Single().CustomerName);
        }

        [Fact]
        public void ZipEntryOutsideTheTargetIsRefusedBeforeExtracting()
        {
            DataFile.StartLayer();
            var dir = TempDir();
            var archive = Path.Combine(dir, "bad.zip");
            using (var z = new ZipFile())
            {
                z.AddEntry("ok.txt", "ok");
                z.AddEntry("../evil.txt", "x");
                z.Save(archive);
            }
            var target = Path.Combine(dir, "out");
            Assert.Throws<InvalidDataException>(() => DataFile.Container.Resolve<IDotNetZipService>().Extract(archive, target));
            Assert.False(File.Exists(Path.Combine(dir, "evil.txt")));
            Assert.False(File.Exists(Path.Combine(target, "ok.txt")));
        }

        [Fact]
        public void RecentFileHistoryKeepsOneEntryPerFile()
        {
            DataFile.StartLayer();
            Directory.CreateDirectory(ElvevioEnvironment.SeikyuWorkDirectory);
            var history = DataFile.Container.Resolve<IFileHistoryService>();
            var folder = TempDir();
            history.UpdateFileHistory(folder, "a.SD27", true);
            history.UpdateFileHistory(folder, "b.SD27", true);
            history.UpdateFileHistory(folder.ToUpperInvariant(), "A.sd27", true);
            // The program's own work folder is never listed.
            history.UpdateFileHistory(ElvevioEnvironment.SeikyuWorkDirectory, "c.SD27", true);

            var mine = history.GetFileHistoryList(string.Empty).Where(h => h.Folder == folder).Select(h => h.FileName).OrderBy(n => n).ToArray();
            Assert.Equal(new[] { "a.SD27", "b.SD27" }, mine);

            history.RenameFileHistory(folder, "a.SD27", "d.SD27");
            history.DeleteFileHistory(folder, "b.SD27");
            Assert.Equal(new[] { "d.SD27" }, history.GetFileHistoryList(string.Empty).Where(h => h.Folder == folder).Select(h => h.FileName).ToArray());
        }
    }
}
