/*
 * Tests the data-layer services through the Unity container in DataFile: CSV export, zip backup
 * and restore, the old-version registry readers, address book XML writes, postal code lookup and
 * recent-file history. Tests that touch the database first open a data file with OpenWithSetting,
 * while the others only call StartLayer before resolving services from DataFile.Container. Each
 * test writes into its own temporary folder from TempDir, except the history test, which writes
 * into the shared work directory and deletes its file at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Slf;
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
        /// <summary>
        /// Gives each caller a fresh, empty folder under the system temp path, named with a GUID in
        /// "N" form (32 hex digits, no hyphens), so tests never share files; the folders are not
        /// deleted afterwards.
        /// </summary>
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
            // Both CSV files are read back as Shift_JIS, so the expected text compares the decoded
            // characters.
            var sjis = Encoding.GetEncoding("shift_jis");

            var product = new Product { ProductCode = "P1", ProductName = "ペン \"赤\"", EachWithoutTax = 100m, EachWithTax = 110m };
            csv.OutputProductUnitUpdateCsv(Path.Combine(dir, "p.csv"), new List<Product> { product });
            // The product ID is written in braces and every field is quoted, with the quotes
            // inside the name doubled, so ペン "赤" becomes "ペン ""赤""".
            Assert.Equal("\"{" + product.ID + "}\",\"P1\",\"ペン \"\"赤\"\"\",\"100\",\"110\"",
                File.ReadAllLines(Path.Combine(dir, "p.csv"), sjis).Single());

            var customer = new Customer { CustomerCode = "C1", CustomerName = "山田", CustomerKana = "ﾔﾏﾀﾞ", Zip = "", Address1 = "", Address2 = "",
                Tel = "", Fax = "", Department = "", Position = "", ContactPerson = "", Title = "様", Memo = "" };
            csv.OutputCustomerCsv(Path.Combine(dir, "c.csv"), new List<Customer> { customer });
            // Splitting on commas is enough here only because no customer field contains a comma.
            var fields = File.ReadAllLines(Path.Combine(dir, "c.csv"), sjis).Single().Split(',');
            Assert.Equal(14, fields.Length);
            Assert.Equal("\"ﾔﾏﾀﾞ\"", fields[3]);

            // An empty customer list is rejected with ArgumentNullException rather than producing
            // an empty file.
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
            // The archive is taken only after the current data source is released, so no open data
            // source is pointing at the file being zipped.
            DataBaseEngine.ReleaseCurrentDataSource();
            zip.Archive(archive, path);

            var restored = Path.Combine(dir, "restored");
            // Extract returns the names of the entries it wrote, here just the one data file.
            Assert.Equal(new[] { Path.GetFileName(path) }, zip.Extract(archive, restored));
            DataBaseEngine.ChangeCurrentDataSource(Path.Combine(restored, Path.GetFileName(path)));
            // The record is read back through a different DAO from the restored copy, which shows
            // the created customer survived the round trip.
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
            // The bad entry comes after a valid one, so the checks on both files below show that
            // nothing is written once any entry would land outside the target.
            Assert.Throws<InvalidDataException>(() => DataFile.Container.Resolve<IDotNetZipService>().Extract(archive, target));
            Assert.False(File.Exists(Path.Combine(dir, "evil.txt")));
            Assert.False(File.Exists(Path.Combine(target, "ok.txt")));
        }

        [Fact]
        public void OldVersionReadersGiveNullWithoutTheirKey()
        {
            DataFile.StartLayer();
            var registry = new SeikyuOldVersionRegistryService();
            // Each reader is expected to return null, not throw, when its registry value is
            // absent.
            Assert.Null(registry.Get11SettingWorkDirectory());
            Assert.Null(registry.Get13DataFolder());
            Assert.Null(registry.Get26DataDataSource());
        }

        [Fact]
        public void AddressBookWriteThatFailsKeepsTheEarlierFile()
        {
            var file = Path.Combine(TempDir(), "jyusyoroku.xml");
            CustomerInfoXMLSerializer.Write(new AddressBook { Data = new[] { new Person { Name = "山田" } } }, file);
            var saved = File.ReadAllText(file);

            // Half of a surrogate pair cannot be written as UTF-8 XML, so serialization throws.
            Assert.ThrowsAny<Exception>(() =>
                CustomerInfoXMLSerializer.Write(new AddressBook { Data = new[] { new Person { Name = "山\uD800田" } } }, file));
            // The earlier file must be unchanged byte for byte after the failed write.
            Assert.Equal(saved, File.ReadAllText(file));
        }

        [Fact]
        public void ZipSearchGivesNoAddressForAnEmptyCode()
        {
            var dictionary = Path.Combine(TempDir(), "zip.txt");
            File.WriteAllText(dictionary, "1000001\t東京都\t千代田区\t千代田\n");
            var wrapper = new ZipSearchControllerClassWrapper();
            wrapper.Initialize(dictionary);
            var zip = new ZipService { ZipSearchControllerClassWrapper = wrapper };

            // The hyphenated code matches the seven-digit key in the dictionary, and the address
            // is the three columns joined with no separator.
            Assert.True(zip.TryGetAddress("100-0001", out var address));
            Assert.Equal("東京都千代田区千代田", address);
            Assert.False(zip.TryGetAddress(string.Empty, out address));
            // On a miss the out value is set to an empty string, not left null.
            Assert.Equal(string.Empty, address);
        }

        [Fact]
        public void RecentFileHistoryIsReadAndFilteredByExtension()
        {
            // Built without its drive service: Mono cannot load DBSService (a WPF Window in a
            // signature), which only the history's write path asks.
            DataFile.StartLayer();
            var history = new FileHistoryService
            {
                FileSystemService = DataFile.Container.Resolve<IFileSystemService>(),
                Logger = DataFile.Container.Resolve<ILogger>(),
            };
            // The first call expects an empty list.
            Assert.Empty(history.GetFileHistoryList(string.Empty));

            var folder = TempDir();
            var entries = new List<FileHistory>
            {
                new FileHistory { Folder = folder, FileName = "a.SD27", Timestamp = DateTime.Now },
                new FileHistory { Folder = folder, FileName = "b.txt", Timestamp = DateTime.Now },
            };
            var xml = new MemoryStream();
            new XmlSerializer(typeof(List<FileHistory>)).Serialize(xml, entries);
            Directory.CreateDirectory(ElvevioEnvironment.SeikyuWorkDirectory);
            var file = Path.Combine(ElvevioEnvironment.SeikyuWorkDirectory, "取消ファイル履歴.xml");
            // The history file holds a serialized List<FileHistory>, stored as the encrypted form
            // of its UTF-8 XML text.
            File.WriteAllText(file, new EncryptionManager().Encrypt(Encoding.UTF8.GetString(xml.ToArray())));

            // Filtering by ".SD27" keeps only a.SD27, while an empty extension returns both
            // entries.
            Assert.Equal(new[] { "a.SD27" }, history.GetFileHistoryList(".SD27").Select(h => h.FileName).ToArray());
            Assert.Equal(2, history.GetFileHistoryList(string.Empty).Count);

            // A damaged history file reads as empty.
            File.WriteAllText(file, "not encrypted");
            Assert.Empty(history.GetFileHistoryList(string.Empty));
            // Removing the file keeps later runs from reading this test's history.
            File.Delete(file);
        }
    }
}
