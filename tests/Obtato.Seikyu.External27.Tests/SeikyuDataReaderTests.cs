/*
 * Builds one data file through the data layer, makes a zipped backup of it, then drives a
 * SeikyuDataReader against both. The fixture runs once for the class. It points HOME at a fresh
 * temp folder and initialises the DI container and environment. It creates the schema from the
 * shipped SQL script, inserts settings, two customers and two products through the DAO manager,
 * releases the data source and zips the file. The tests open the file or the backup and read
 * records by table index and record index as quoted CSV lines. They check the integer codes Open
 * and Close return and the GetLastError values for a wrong password and a rejected path.
 */
using System;
using System.Data.SQLite;
using System.IO;
using Obtato.Seikyu.BizLogic.Data;
using Obtato.Seikyu.BizLogic.Data.DataSource;
using Obtato.Seikyu.BizLogic.Data.ServiceAgent;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Seikyu.Model;
using Unity;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Obtato.Seikyu.External27.Tests
{
    /// <summary>
    /// A data file made through the data layer (schema shipped with it, two customers, two
    /// products, business information, password "pw"), and its zipped backup.
    /// </summary>
    public sealed class DataFileFixture
    {
        /// <summary>
        /// Each fixture instance gets its own folder under the temp path, so the data file and
        /// backup are not shared with other runs.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "sd27-" + Guid.NewGuid().ToString("N"));
        public string DataFile => Path.Combine(Folder, "Data.SD27");
        public string Backup => Path.Combine(Folder, "Data.SB27");

        public DataFileFixture()
        {
            Directory.CreateDirectory(Folder);
            // Set before the container and environment are initialised, so any path they derive
            // from HOME falls inside this run's folder.
            Environment.SetEnvironmentVariable("HOME", Folder);
            new BizLogicDataDIInitializer().Initialize();
            ElvevioEnvironment.Initialize(UnitySingleton.Container);

            // Opening the connection creates the empty data file, and the whole schema script then
            // runs as a single command.
            using (var con = new SQLiteConnection(DataBaseEngine.CreateConnectionStringBuilder(DataFile).ConnectionString, true))
            {
                con.Open();
                using (var cmd = con.CreateCommand())
                {
                    cmd.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema", "Seikyu.sql"));
                    cmd.ExecuteNonQuery();
                }
            }
            // The DAOs work against the current data source, so it is set before they are
            // resolved. It is released before the file is zipped, so the archive is taken from the
            // finished file.
            DataBaseEngine.ChangeCurrentDataSource(DataFile);
            var dao = UnitySingleton.Container.Resolve<IDaoManager>();

            var setting = new Setting();
            // The embedded quotes exercise CSV escaping; the reader doubles them, as the
            // business-line assertion expects.
            setting.UserInfo.BusinessName = "見本\"商店\"";
            setting.UserInfo.Zip = "100-0001";
            // Only the encrypted form is stored, while the tests pass the plain text "pw" to Open.
            setting.DataManagement.Password = new EncryptionManager().Encrypt("pw");
            dao.GetDao<ISettingDao>().Create(setting);
            // C2 is inserted before C1, so C1 coming back as record 0 shows the read order is not
            // just insertion order.
            dao.GetDao<ICustomerDao>().Create(new Customer { CustomerCode = "C2", CustomerName = "乙商事" });
            dao.GetDao<ICustomerDao>().Create(new Customer { CustomerCode = "C1", CustomerName = "甲商店", Memo = "m" });
            // The two products carry different tax type IDs, and their records end in "0" and "1"
            // respectively in the reader's output.
            dao.GetDao<IProductDao>().Create(new Product { ProductCode = "P1", ProductName = "ペン", EachWithoutTax = 100m, EachWithTax = 110m, TaxTypeID = new Guid("29563EF3-6807-435E-91A8-705A0A82A826") });
            dao.GetDao<IProductDao>().Create(new Product { ProductCode = "P2", ProductName = "お茶", EachWithoutTax = 100m, EachWithTax = 108m, TaxTypeID = new Guid("aef0e738-d833-45d7-81d5-28354c6793bb") });
            DataBaseEngine.ReleaseCurrentDataSource();

            new DotNetZipService().Archive(Backup, DataFile);
        }
    }

    public class SeikyuDataReaderTests : IClassFixture<DataFileFixture>
    {
        // Codes the reader defines.
        const int Success = 0, AuthenticationFailed = 1, AlreadyConnected = 2, Failed = 9;
        /// <summary>
        /// InvalidFilePath and AuthenticationError are values of GetLastError, not results of Open.
        /// </summary>
        const int InvalidFilePath = 101, AuthenticationError = 300;

        /// <summary>
        /// The folder where the reader extracts a backup before opening it; the backup tests look
        /// for the extracted copy here.
        /// </summary>
        static readonly string ExtractFolder = Path.Combine(Path.GetTempPath(), "Obtato", "Seikyu", "External");
        readonly DataFileFixture _data;

        public SeikyuDataReaderTests(DataFileFixture data)
        {
            _data = data;
        }

        [Fact]
        public void DataFile_ReadsCustomersProductsAndBusinessLine()
        {
            using (var reader = new SeikyuDataReader())
            {
                Assert.Equal(Success, reader.Open(_data.DataFile, "pw"));
                // A second Open on a reader that is already connected returns AlreadyConnected
                // instead of reopening.
                Assert.Equal(AlreadyConnected, reader.Open(_data.DataFile, "pw"));

                // Table 0 holds customers, table 1 products and table 2 the business information
                // from the settings.
                Assert.Equal(2, reader.GetRecordCount(0));
                Assert.Equal("\"C1\",\"甲商店\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"m\"", reader.GetRecord(0, 0));
                Assert.StartsWith("\"C2\",\"乙商事\"", reader.GetRecord(0, 1));
                // An index past the last record returns the string "NULL" rather than throwing.
                Assert.Equal("NULL", reader.GetRecord(0, 2));

                Assert.Equal(2, reader.GetRecordCount(1));
                Assert.Equal("\"P1\",\"ペン\",\"\",\"\",\"100\",\"110\",\"課税\",\"0\",\"\"", reader.GetRecord(1, 0));
                Assert.EndsWith("\"課税\",\"1\",\"\"", reader.GetRecord(1, 1));

                // A quote inside a field is doubled, and every field is wrapped in quotes.
                Assert.StartsWith("\"見本\"\"商店\"\"\",\"100-0001\",", reader.GetRecord(2, 0));
                Assert.Equal(0, reader.Close());
                // Close returns 0 when it closes something and 1 when nothing is open.
                Assert.Equal(1, reader.Close());
            }
            // Closing a data file that was opened directly leaves the file in place, unlike an
            // extracted backup.
            Assert.True(File.Exists(_data.DataFile));
        }

        [Fact]
        public void Backup_IsExtractedReadAndRemovedOnClose()
        {
            var extracted = Path.Combine(ExtractFolder, "Data.SD27");
            using (var reader = new SeikyuDataReader())
            {
                // Opening the .SB27 backup first extracts Data.SD27 into the extract folder and
                // then reads that copy.
                Assert.Equal(Success, reader.Open(_data.Backup, "pw"));
                Assert.True(File.Exists(extracted));
                Assert.Equal(AlreadyConnected, reader.Open(_data.Backup, "pw"));
                Assert.Equal(2, reader.GetRecordCount(1));
                reader.Close();
            }
            // Closing and disposing the reader removes the extracted copy.
            Assert.False(File.Exists(extracted));
        }

        [Fact]
        public void WrongPassword_FailsAndLeavesNoExtractedCopy()
        {
            using (var reader = new SeikyuDataReader())
            {
                // A wrong password makes Open return 1, while GetLastError gives the more specific
                // 300.
                Assert.Equal(AuthenticationFailed, reader.Open(_data.DataFile, "x"));
                Assert.Equal(AuthenticationError, reader.GetLastError());
                Assert.Equal(AuthenticationFailed, reader.Open(_data.Backup, "x"));
                // A failed authentication on the backup leaves no extracted file behind.
                Assert.False(File.Exists(Path.Combine(ExtractFolder, "Data.SD27")));
                // With nothing open, GetRecordCount returns -1.
                Assert.Equal(-1, reader.GetRecordCount(0));
            }
        }

        [Fact]
        public void OtherExtensionOrRelativePath_IsRejected()
        {
            // The copy has the same content as the data file, so its rejection comes from the
            // extension alone.
            var other = Path.Combine(_data.Folder, "Data.SD26");
            File.Copy(_data.DataFile, other, true);
            using (var reader = new SeikyuDataReader())
            {
                Assert.Equal(Failed, reader.Open(other, "pw"));
                Assert.Equal(InvalidFilePath, reader.GetLastError());
                // A bare file name is rejected with InvalidFilePath too.
                Assert.Equal(Failed, reader.Open("Data.SD27", "pw"));
                Assert.Equal(InvalidFilePath, reader.GetLastError());
            }
        }
    }
}
