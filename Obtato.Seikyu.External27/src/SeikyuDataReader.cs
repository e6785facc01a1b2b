/*
 * Exposes a SQLite data file to callers through integer status codes and quoted, comma-joined
 * strings. The file is either a .SDnn database or a .SBnn zip backup, which is extracted into a
 * temp folder. Open validates the path and version, extracts a backup, opens the shared connection
 * and checks the password stored in the database's own settings. GetRecordCount and GetRecord then
 * read customers, products or the single setting row through DAOs built on that connection. Close
 * drops the cached lists, closes the connection and deletes any extracted copy. Failures never
 * surface as exceptions from the public methods; each records an ErrorCode that GetLastError
 * returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Ionic.Zip;
using System.Data.SQLite;
using System.Runtime.InteropServices;
using Obtato.Seikyu.BizLogic.Data.DataSource;
using Obtato.Seikyu.BizLogic.Data.ServiceAgent;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.External27
{
    /// <summary>
    /// Holds at most one open SQLite connection, and its state decides whether Open, GetRecordCount
    /// and GetRecord proceed.
    /// </summary>
    [Guid("F9D96B5B-F38F-430E-A437-2E74EAF38701")]
    public sealed class SeikyuDataReader : ISeikyuDataReader, IDisposable
    {
        #region Constant values
        const string COMMA = ",";
        const string DQ = "\"";
        /// <summary>
        /// Doubling a quote is how ConvertToCsvFormat escapes quotes embedded in a field.
        /// </summary>
        const string DDQ = "\"\"";
        /// <summary>
        /// FAIL and NULL are the sentinel strings GetRecord returns for an error and for an index
        /// past the end of the list.
        /// </summary>
        const string FAIL = "FAIL";
        const string NULL = "NULL";
        /// <summary>
        /// KEIGEN is the tax type name GetProduct folds into KAZEI, reporting the difference in a
        /// separate reduction column instead.
        /// </summary>
        const string KAZEI = "課税";
        const string KEIGEN = "課税(軽)";
        /// <summary>
        /// Returned by GetRecordCount in place of a count; the reason is then available from
        /// GetLastError.
        /// </summary>
        const int GET_RECORD_COUNT_ERROR = -1;
        #endregion

        /// <summary>
        /// Backups are extracted here, and Close deletes the opened file only when its parent
        /// folder is exactly this path.
        /// </summary>
        readonly string TEMP_FOLDER_PATH = Path.Combine(Path.GetTempPath(), "Obtato", "Seikyu", "External");

        #region Enumralations
        enum OpenResult
        {
            Success = 0x00,
            AuthenticationFailed = 0x01,
            AlreadyConnected = 0x02,
            Failed = 0x09
        }

        enum CloseResult
        {
            Success = 0x00,
            AlreadyClosed = 0x01
        }

        enum DataType
        {
            Customer = 0x00,
            Product = 0x01,
            UserInfo = 0x02,
        }

        /// <summary>
        /// The hundreds digit groups the codes: 1xx file, 2xx database, 3xx authentication, 4xx
        /// unzip, 5xx unknown type argument.
        /// </summary>
        enum ErrorCode
        {
            Success = 0,
            // FILE error
            FileAccessFailed = 100,
            InvalidFilePath = 101,
            // DB error
            DBAccessFailed = 200,
            AnotherConnectionExists = 201,
            ConnectionDoesNotExists = 202,
            TaxTypeIdDoesNotExists = 203,
            // User error
            AuthenticationFailed = 300,
            // Unknown error
            UnzipFailed = 400,
            // Program bug
            InvalidType = 500
        }
        #endregion
        
        /// <summary>
        /// Created once and reused across Open/Close cycles; its ConnectionString also records
        /// which file is open, as read back by OpenedFilePath.
        /// </summary>
        SQLiteConnection _connection = new SQLiteConnection();
        /// <summary>
        /// Lazily filled, sorted caches for GetRecord; null until first use and reset by Close.
        /// </summary>
        List<Customer> _customerList;
        List<Product> _productList;
        /// <summary>
        /// Set on each failure path, while successful calls leave it unchanged, so it reports the
        /// most recent failure (Success until the first one).
        /// </summary>
        ErrorCode _lastError;

        /// <summary>
        /// Returns an OpenResult as int. The order matters: an already-open connection is handled
        /// first, then the path is validated, a backup extracted, the connection opened, and only
        /// then the password checked, because the check reads settings from the opened database.
        /// </summary>
        public int Open(string filePath, string password)
        {
            // Re-opening a backup re-extracts it into a Temp subfolder just to learn the inner
            // file name, deletes that copy, and rebuilds the path the first Open would have
            // produced, so it can be compared with the opened file path.
            if (_connection.State == System.Data.ConnectionState.Open)
            {
                string targetFilePath = filePath;
                if (IsBackupFile(filePath))
                {
                    string[] extractedFilePath = null;
                    try
                    {
                        var zipService = new DotNetZipService();
                        // Extracting into the Temp subfolder keeps the copy already opened from
                        // TEMP_FOLDER_PATH from being overwritten while in use.
                        extractedFilePath = zipService.Extract(filePath, Path.Combine(TEMP_FOLDER_PATH, "Temp"), false);
                        File.Delete(Path.Combine(TEMP_FOLDER_PATH, "Temp", extractedFilePath.AsEnumerable().FirstOrDefault()));
                    }
                    catch (ZipException)
                    {
                        _lastError = ErrorCode.UnzipFailed;
                        return (int)OpenResult.Failed;
                    }
                    catch
                    {
                        _lastError = ErrorCode.FileAccessFailed;
                        return (int)OpenResult.Failed;
                    }
                    // Example: a backup data.sb27 whose first entry is Data.sd27 gives
                    // TEMP_FOLDER_PATH\Data.SD27, the upper-cased extension with SB replaced by
                    // SD.
                    targetFilePath = Path.Combine(TEMP_FOLDER_PATH, Path.GetFileNameWithoutExtension(extractedFilePath.FirstOrDefault()) + Path.GetExtension(filePath).ToUpper().Replace("SB", "SD"));
                }
                // Ordinal string comparison of paths, so the same file reached through a different
                // spelling counts as another connection.
                if (OpenedFilePath == targetFilePath)
                {
                    return (int)OpenResult.AlreadyConnected;
                }
                else
                {
                    _lastError = ErrorCode.AnotherConnectionExists;
                    return (int)OpenResult.Failed;
                }
            }
            // Rejects relative, missing, wrongly named or wrong-version files before anything is
            // extracted.
            if (!IsSupportedFile(filePath))
            {
                // FILE ACCESS ERROR!
                _lastError = ErrorCode.InvalidFilePath;
                return (int)OpenResult.Failed;
            }

            string tmpFileName = filePath;

            if (IsBackupFile(filePath))
            {
                try
                {
                    var zipService = new DotNetZipService();
                    var result = zipService.Extract(filePath, TEMP_FOLDER_PATH, false);
                    // The first extracted entry is taken as the database file.
                    tmpFileName = Path.Combine(TEMP_FOLDER_PATH, result.AsEnumerable().FirstOrDefault());
                }
                catch (ZipException)
                {
                    _lastError = ErrorCode.UnzipFailed;
                    return (int)OpenResult.Failed;
                }
                catch
                {
                    _lastError = ErrorCode.FileAccessFailed;
                    return (int)OpenResult.Failed;
                }
            }

            try
            {
                // A plain .SDnn file is opened at its original path, so reads go against that
                // file; a backup is opened through its temp copy.
                var connectionString = new SQLiteConnectionStringBuilder() { DataSource = tmpFileName };
                _connection.ConnectionString = connectionString.ConnectionString;
                _connection.Open();
            }
            catch
            {
                _lastError = ErrorCode.DBAccessFailed;
                return (int)OpenResult.Failed;
            }

            try
            {
                // The password can only be checked after opening, because it is stored in the
                // database's own settings.
                if (!IsPasswordValid(password))
                {
                    _lastError = ErrorCode.AuthenticationFailed;
                    _connection.Close();
                    // OpenedFilePath still gives the extracted copy after Close because the
                    // connection string is kept; a plain .SDnn is never deleted here.
                    if (IsBackupFile(filePath))
                    {
                        try
                        {
                            File.Delete(OpenedFilePath);
                        }
                        catch {}
                    }
                    return (int)OpenResult.AuthenticationFailed;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the check, including a missing settings row, closes the
                // connection and is reported as DBAccessFailed.
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                _connection.Close();
                _lastError = ErrorCode.DBAccessFailed;
                return (int)OpenResult.Failed;
            }
            return (int)OpenResult.Success;
        }

        /// <summary>
        /// An empty or null stored password accepts any input; otherwise the stored value is
        /// decrypted and compared exactly, case-sensitively, with the argument.
        /// </summary>
        bool IsPasswordValid(string password)
        {
            var settingDao = new Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.SettingDao(_connection, null, true)
            {
                Provider = new Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Linq.StorageQueryProvider<Setting>(),
                CudCommands = new Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands.CommonStorageCommands(),
            };
            // Only the first setting row is read; with none, setting is null and the next line
            // throws, which Open reports as DBAccessFailed.
            var setting = settingDao.GetQuery().AsEnumerable().Take(1).FirstOrDefault();
            if (string.IsNullOrEmpty(setting.DataManagement.Password))
            {
                return true;
            }
            var cryptoManager = new Obtato.Seikyu.BizLogic.Data.EncryptionManager();
            return cryptoManager.Decrypt(setting.DataManagement.Password) == password;
        }

        /// <summary>
        /// Counts are queried fresh on every call rather than taken from the cached lists. UserInfo
        /// has no count, so type 2 gives InvalidType and -1.
        /// </summary>
        public int GetRecordCount(int type)
        {
            if (_connection.State == System.Data.ConnectionState.Open)
            {
                try
                {
                    switch (type)
                    {
                        case (int)DataType.Customer:
                            return GetCustomerCount();
                        case (int)DataType.Product:
                            return GetProductCount();
                        default:
                            _lastError = ErrorCode.InvalidType;
                            return GET_RECORD_COUNT_ERROR;
                    }
                }
                catch
                {
                    // Any exception from the query, not only database errors, is mapped to
                    // DBAccessFailed.
                    _lastError = ErrorCode.DBAccessFailed;
                    return GET_RECORD_COUNT_ERROR;
                }
            }
            else
            {
                _lastError = ErrorCode.ConnectionDoesNotExists;
                return GET_RECORD_COUNT_ERROR;
            }
        }

        int GetCustomerCount()
        {
            var customerDao = new Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.CustomerDao(_connection, null, true)
            {
                Provider = new Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Linq.KeyValueQueryProvider<Customer>(),
                CudCommands = new Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands.CustomerCommands(),
                Cache = new Obtato.Seikyu.BizLogic.Data.DataSource.Cache.LayoutTemplateCache()
            };
            // The whole table is materialized just to count it.
            return customerDao.GetQuery().AsEnumerable().ToList().Count;
        }

        int GetProductCount()
        {
            var productDao = new Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.ProductDao(_connection, null, true)
            {
                Provider = new Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Linq.KeyValueQueryProvider<Product>(),
                CudCommands = new Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands.ProductCommands(),
                Cache = new Obtato.Seikyu.BizLogic.Data.DataSource.Cache.LayoutTemplateCache()
            };
            return productDao.GetQuery().AsEnumerable().ToList().Count;
        }

        /// <summary>
        /// Returns one record as quoted comma-joined fields, NULL past the end of the list, or FAIL
        /// with the reason in GetLastError; UserInfo ignores index.
        /// </summary>
        public string GetRecord(int type, int index)
        {
            if (_connection.State == System.Data.ConnectionState.Open)
            {
                try
                {
                    switch (type)
                    {
                        case (int)DataType.Customer:
                            return GetCustomer(index);
                        case (int)DataType.Product:
                            return GetProduct(index);
                        case (int)DataType.UserInfo:
                            return GetUserInfo();
                        default:
                            _lastError = ErrorCode.InvalidType;
                            return FAIL;
                    }
                }
                catch
                {
                    // This also catches a negative index, which the list indexer rejects, and a
                    // null field value reaching ConvertToCsvFormat; both are reported as
                    // DBAccessFailed.
                    _lastError = ErrorCode.DBAccessFailed;
                    return FAIL;
                }
            }
            else
            {
                _lastError = ErrorCode.ConnectionDoesNotExists;
                return FAIL;
            }
        }

        /// <summary>
        /// Index 0 is the first customer after sorting by code, then kana, then most recently
        /// updated, so a caller can read indexes 0 up to GetRecordCount minus one.
        /// </summary>
        string GetCustomer(int index)
        {
            if (_customerList == null)
            {
                var customerDao = new Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.CustomerDao(_connection, null, true)
                {
                    Provider = new Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Linq.KeyValueQueryProvider<Customer>(),
                    CudCommands = new Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands.CustomerCommands(),
                    Cache = new Obtato.Seikyu.BizLogic.Data.DataSource.Cache.LayoutTemplateCache()
                };
                _customerList = customerDao.GetQuery().AsEnumerable().ToList()
                    .OrderBy(x => x.CustomerCode)
                    .ThenBy(x => x.CustomerKana)
                    .ThenByDescending(x => x.DateUpdated)
                    .ToList();
            }
            // An index equal to or above the count gives NULL; for example, index 5 with 5
            // customers.
            if(_customerList.Count <= index)
            {
                return NULL;
            }
            var result = new List<string>();
            result.Add(ConvertToCsvFormat(_customerList[index].CustomerCode));
            result.Add(ConvertToCsvFormat(_customerList[index].CustomerName));
            result.Add(ConvertToCsvFormat(_customerList[index].CustomerKana));
            result.Add(ConvertToCsvFormat(_customerList[index].Zip));
            result.Add(ConvertToCsvFormat(_customerList[index].Address1));
            result.Add(ConvertToCsvFormat(_customerList[index].Address2));
            result.Add(ConvertToCsvFormat(_customerList[index].Tel));
            result.Add(ConvertToCsvFormat(_customerList[index].Fax));
            result.Add(ConvertToCsvFormat(_customerList[index].Department));
            result.Add(ConvertToCsvFormat(_customerList[index].Position));
            result.Add(ConvertToCsvFormat(_customerList[index].ContactPerson));
            result.Add(ConvertToCsvFormat(_customerList[index].Title));
            result.Add(ConvertToCsvFormat(_customerList[index].Memo));
            // Produces 13 quoted fields in the order added above.
            return string.Join(COMMA, result.ToArray());
        }

        /// <summary>
        /// Works like GetCustomer but with 9 fields; the tax type is resolved before the tax
        /// columns, and an unknown tax type ID makes the whole record FAIL.
        /// </summary>
        string GetProduct(int index)
        {
            if (_productList == null)
            {
                InitializeProductList();
            }
            if(_productList.Count <= index)
            {
                return NULL;
            }
            var result = new List<string>();
            result.Add(ConvertToCsvFormat(_productList[index].ProductCode));
            result.Add(ConvertToCsvFormat(_productList[index].ProductName));
            result.Add(ConvertToCsvFormat(_productList[index].ProductKana));
            result.Add(ConvertToCsvFormat(_productList[index].Unit));
            result.Add(ConvertToCsvFormat(_productList[index].EachWithoutTax.ToString()));
            result.Add(ConvertToCsvFormat(_productList[index].EachWithTax.ToString()));
            string taxType = string.Empty;
            if(!GetTaxType(index, ref taxType))
            {
                return FAIL;
            }
            // Example: tax type 課税(軽) is written as 課税 here and as flag 1 in the next column,
            // while 課税 gives 課税 and 0.
            result.Add(ConvertToCsvFormat(taxType.Replace(KEIGEN, KAZEI)));
            result.Add(ConvertToCsvFormat(GetReductionType(taxType)));
            result.Add(ConvertToCsvFormat(_productList[index].Memo));
            return string.Join(COMMA, result.ToArray());
        }

        /// <summary>
        /// Sorted by code, kana and unit, then newest update first, so product indexes follow that
        /// order.
        /// </summary>
        void InitializeProductList()
        {
            var productDao = new Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.ProductDao(_connection, null, true)
            {
                Provider = new Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Linq.KeyValueQueryProvider<Product>(),
                CudCommands = new Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands.ProductCommands(),
                Cache = new Obtato.Seikyu.BizLogic.Data.DataSource.Cache.LayoutTemplateCache()
            };
            _productList = productDao.GetQuery().AsEnumerable().ToList()
                .OrderBy(x => x.ProductCode)
                .ThenBy(x => x.ProductKana)
                .ThenBy(x => x.Unit)
                .ThenByDescending(x => x.DateUpdated)
                .ToList();
        }

        /// <summary>
        /// Looks up the product's TaxTypeID in the built-in tax type list and writes the first
        /// match's name to taxType; with no match it sets TaxTypeIdDoesNotExists, leaves taxType
        /// unchanged and returns false.
        /// </summary>
        bool GetTaxType(int index, ref string taxType)
        {
            var taxTypes = Obtato.Seikyu.BizLogic.Data.DataSourceUtlities.TaxTypeList.DefinedTaxType.Where(x => x.ID == _productList[index].TaxTypeID);
            if (taxTypes.Any())
            {
                taxType = taxTypes.AsEnumerable().FirstOrDefault().Name;
            }
            else
            {
                // INVALID FILE ERROR!
                _lastError = ErrorCode.TaxTypeIdDoesNotExists;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Exact, case-sensitive comparison: only the full KEIGEN name yields "1", and every other
        /// name "0".
        /// </summary>
        static string GetReductionType(string taxType)
        {
            var reductionType = 0;
            if (taxType.Equals(KEIGEN))
            {
                reductionType = 1;
            }
            return reductionType.ToString();
        }

        /// <summary>
        /// Reads the single setting row; First throws when none exists, which GetRecord reports as
        /// DBAccessFailed. Produces 15 fields.
        /// </summary>
        string GetUserInfo()
        {
            var settingDao = new Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.SettingDao(_connection, null, true)
            {
                Provider = new Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Linq.StorageQueryProvider<Setting>(),
                CudCommands = new Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands.CommonStorageCommands(),
            };
            var setting = settingDao.GetQuery().AsEnumerable().Take(1).First();

            var result = new List<string>();
            result.Add(ConvertToCsvFormat(setting.UserInfo.BusinessName));
            result.Add(ConvertToCsvFormat(setting.UserInfo.Zip));
            result.Add(ConvertToCsvFormat(setting.UserInfo.Address1));
            result.Add(ConvertToCsvFormat(setting.UserInfo.Address2));
            result.Add(ConvertToCsvFormat(setting.UserInfo.Tel));
            result.Add(ConvertToCsvFormat(setting.UserInfo.Fax));
            result.Add(ConvertToCsvFormat(setting.UserInfo.BusinessNumber));
            // The fraction-handling values are written by their enum names through ToString.
            result.Add(ConvertToCsvFormat(setting.FormOption.BasicFractionHandling.ToString()));
            result.Add(ConvertToCsvFormat(setting.FormOption.TaxFractionHandling.ToString()));
            var era = setting.FormOption.Era.ToString();
            // The Era name Japanease is written out as Japanese; other names pass through
            // unchanged.
            result.Add(ConvertToCsvFormat(era == "Japanease" ? "Japanese" : era));
            result.Add(ConvertToCsvFormat(setting.ReduceSetting.ReduceMark));
            result.Add(ConvertToCsvFormat(setting.ReduceSetting.ReduceDescription));
            result.Add(ConvertToCsvFormat(setting.ReduceSetting.ReduceUsing ? "True" : "False"));
            // The two fields are written only when both GyoshuDaiBunrui and GyoshuChuBunrui are
            // non-null; otherwise two empty quoted fields keep the record at 15 columns.
            if(setting.UserInfo.GyoshuDaiBunrui != null && setting.UserInfo.GyoshuChuBunrui != null)
            {
                result.Add(ConvertToCsvFormat(setting.UserInfo.GyoshuDaiBunrui));
                result.Add(ConvertToCsvFormat(setting.UserInfo.GyoshuChuBunrui));
            }
            else
            {
                result.Add(ConvertToCsvFormat(string.Empty));
                result.Add(ConvertToCsvFormat(string.Empty));
            }
            return string.Join(COMMA, result.ToArray());
        }

        /// <summary>
        /// Wraps the value in quotes and doubles any embedded quotes, so He said "hi" becomes "He
        /// said ""hi""". A null argument throws NullReferenceException.
        /// </summary>
        static string ConvertToCsvFormat(string target)
        {
            return DQ + target.Replace(DQ, DDQ) + DQ;
        }

        /// <summary>
        /// Clears the cached lists even when already closed, so the next Open reloads them. Returns
        /// a CloseResult as int and leaves _lastError unchanged.
        /// </summary>
        public int Close()
        {
            _customerList = null;
            _productList = null;
            if(_connection.State != System.Data.ConnectionState.Open)
            {
                return (int)CloseResult.AlreadyClosed;
            }
            _connection.Close();
            // Only extracted backup copies sit directly in TEMP_FOLDER_PATH, so a plain .SDnn
            // opened from elsewhere is left in place; deletion failures are ignored.
            if (Directory.GetParent(OpenedFilePath).FullName == TEMP_FOLDER_PATH)
            {
                try
                {
                    File.Delete(OpenedFilePath);
                }
                catch{}
            }
            return (int)CloseResult.Success;
        }

        /// <summary>
        /// The file the connection was opened on (DataSource and Database give only its name and
        /// "main").
        /// </summary>
        string OpenedFilePath
        {
            get { return new SQLiteConnectionStringBuilder(_connection.ConnectionString).DataSource; }
        }

        /// <summary>
        /// Returns the numeric ErrorCode value, 0 until the first failure.
        /// </summary>
        public int GetLastError()
        {
            return (int)_lastError;
        }

        /// <summary>
        /// Requires a rooted path, an existing file, and an extension of .SD or .SB plus two digits
        /// (case-insensitive), where those digits equal the major version of the assembly
        /// containing SettingDao. For example, C:\x\data.sd27 passes only when that major version
        /// is 27.
        /// </summary>
        static bool IsSupportedFile(string filePath)
        {
            if (
                !Path.IsPathRooted(filePath) ||
                !File.Exists(filePath) ||
                !IsExtensionMatch(filePath, @"^\.S[DB][0-9]{2}$") ||
                int.Parse(filePath.Substring(filePath.Length - 2)) != System.Reflection.Assembly.GetAssembly(typeof(Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.SettingDao)).GetName().Version.Major
                )
            {
                return false;
            }
            return true;
        }

        static bool IsBackupFile(string filePath)
        {
            // Backups are the .SBnn form; the version check is left to IsSupportedFile.
            return IsExtensionMatch(filePath, @"^\.SB[0-9]{2}$");
        }

        static bool IsExtensionMatch(string filePath, string regex)
        {
            // The extension is upper-cased first, so the uppercase patterns also match lowercase
            // names; a non-empty match value means the extension matched.
            string extension = Path.GetExtension(filePath).ToUpper();
            return !string.IsNullOrEmpty(new Regex(regex).Match(extension).Value);
        }

        public void Dispose()
        {
            // After this the connection field is null, so any further call on this instance throws
            // NullReferenceException.
            _connection.Dispose();
            _connection = null;
        }
    }
}
