/*
 * Checks how DataBaseEngine and EnterpriseDataFile judge data files. An opened file becomes
 * current and keeps its dummy connection open. GetErrorType tells apart a missing file, a file
 * without settings, a locked file and a read-only file. A missing current file yields no
 * connection.
 */
using System;
using System.IO;
using Obtato.Seikyu.BizLogic.Data.DataSource;
using Xunit;

namespace Obtato.Seikyu.BizLogic.Data.Tests
{
    public class DataFileTests
    {
        [Fact]
        public void OpenedDataFileIsCurrentAndHeldOpen()
        {
            var path = DataFile.OpenWithSetting();
            Assert.Equal(path, DataBaseEngine.CurrentDataSource);
            Assert.True(DataBaseEngine.IsOpenDummyConnection);
            Assert.Equal(EnterpriseDataFile.ErrorType.NoError, EnterpriseDataFile.GetErrorType(path));
        }

        [Fact]
        public void ErrorTypesOfDataFiles()
        {
            var path = DataFile.OpenWithSetting();
            Assert.Equal(EnterpriseDataFile.ErrorType.NotExist, EnterpriseDataFile.GetErrorType(path + ".missing"));

            // A file without the settings entry is no data file of the product.
            var bare = DataFile.Open();
            Assert.Equal(EnterpriseDataFile.ErrorType.DBAccess, EnterpriseDataFile.GetErrorType(bare));

            // FileShare.None holds the file exclusively while the using block runs, so
            // GetErrorType sees DBSharedAccess.
            using (File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Assert.Equal(EnterpriseDataFile.ErrorType.DBSharedAccess, EnterpriseDataFile.GetErrorType(path));
            }

            // The attribute is reset right after the check, so the temp file is not left
            // read-only.
            File.SetAttributes(path, FileAttributes.ReadOnly);
            Assert.Equal(EnterpriseDataFile.ErrorType.IsReadOnly, EnterpriseDataFile.GetErrorType(path));
            File.SetAttributes(path, FileAttributes.Normal);
        }

        [Fact]
        public void MissingCurrentFileGivesNoConnection()
        {
            DataFile.StartLayer();
            // A random path under the temp folder, never created, made the current data source.
            DataBaseEngine.ChangeCurrentDataSource(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db"));
            Assert.False(DataBaseEngine.IsOpenDummyConnection);
            Assert.Null(new DataBaseEngine().CreateConnection());
            // ThrowsAny accepts any exception type, including derived ones, from a transaction
            // with an empty body.
            Assert.ThrowsAny<Exception>(() => DataFile.Dao.Transaction(f => { }));
        }
    }
}
