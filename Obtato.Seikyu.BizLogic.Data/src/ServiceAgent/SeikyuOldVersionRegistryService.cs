/*
 * Reads per-user registry values under HKEY_CURRENT_USER that earlier program versions left
 * behind. It reads the work directory and current data name from the fixed 11.0 Setting key, and
 * the Folder and DataSource values from the Data key of each version from 13.0 to 26.0. Every
 * getter opens its key read-only, reads one value and disposes the key, returning null when the
 * key or the value is absent. TryGet11SettingCurrentData builds on Get11SettingCurrentData and
 * substitutes a default name when nothing is read. Only DataServiceException is caught and
 * rewrapped after logging; exceptions of any other type reach the caller unchanged.
 */
using Slf;
using Unity;
using Microsoft.Win32;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// 旧バージョンのレジストリからデータ格納先を取得する
    /// </summary>
    public class SeikyuOldVersionRegistryService : ISeikyuOldVersionRegistryService
    {
        /// <summary>
        /// This is the fixed key for the version 11.0 settings. Unlike DATA_KEY_PATH it has no
        /// placeholder and ends in Setting rather than Data, so both 11 getters read this same key.
        /// </summary>
        private const string SETTING_KEY_PATH = @"Software\Obtato\Seikyu\11.0\Setting";
        /// <summary>
        /// {0} is filled with a version string such as "13.0", giving
        /// Software\Obtato\Seikyu\13.0\Data under HKEY_CURRENT_USER.
        /// </summary>
        private const string DATA_KEY_PATH = @"Software\Obtato\Seikyu\{0}\Data";

        /// <summary>
        /// ロガー
        /// </summary>
        [Dependency]
        public ILogger Logger { get; set; }

        /// <inheritdoc />
        public string Get11SettingWorkDirectory()
        {
            try
            {
                // OpenSubKey returns null when the key does not exist. The null-conditional below
                // then makes the method return null instead of throwing, and the using block
                // accepts a null key.
                using (var key = Registry.CurrentUser.OpenSubKey(SETTING_KEY_PATH))
                {
                    // The as cast yields null both for a missing value and for a value stored as a
                    // non-string type such as a DWORD, so callers see the two cases alike.
                    return key?.GetValue("WorkDirectory") as string;
                }
            }
            catch (DataServiceException DSEx)
            {
                // The catch filters on DataServiceException only, so exceptions of any other type
                // propagate unchanged and unlogged. The log text here is shared by every getter in
                // this class.
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                // Rewrapping copies the message and keeps the original as the inner exception, so
                // the caller gets a fresh DataServiceException whose stack starts here.
                throw new DataServiceException( DSEx.Message,  DSEx);
            }
        }
        /// <inheritdoc />
        public string Get11SettingCurrentData()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(SETTING_KEY_PATH))
                {
                    // Returns the CurrentData name, or null; TryGet11SettingCurrentData treats
                    // that null as a failure.
                    return key?.GetValue("CurrentData") as string;
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                // Same rewrap as in Get11SettingWorkDirectory, with the same log text.
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public bool TryGet11SettingCurrentData(out string val)
        {
            // Every failure, whether a null read or an exception from the getter, lands in the
            // bare catch below, so this method does not throw.
            try
            {
                val = Get11SettingCurrentData();
                // A missing key and a missing value both come back as null here.
                if (val == null)
                {
                    Logger.Error("レジストリの書き込み、または、読み込みができませんでした。");
                    // This exception only jumps into the catch below; it carries no message and is
                    // not seen outside the method.
                    throw new System.Exception();
                }
                return true;
            }
            catch
            {
                // Fallback name handed to callers when no current data is read; for example, with
                // no 11.0 Setting key the caller gets this string and false.
                val = "新しいデータ";
                return false;
            }
        }
        /// <inheritdoc />
        public string Get13DataFolder()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "13.0")))
                {
                    // Folder is read with ToString rather than as string, so a value of a
                    // non-string registry type still comes back as text, for example a DWORD of 5
                    // as "5".
                    return key?.GetValue("Folder")?.ToString();
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get13DataDataSource()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "13.0")))
                {
                    // DataSource is read with as string, so unlike Folder, a non-string value
                    // yields null.
                    return key?.GetValue("DataSource") as string;
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get14DataFolder()
        {
            try
            {
                // The 14.0 key is opened fresh on each call, and nothing is cached in this class.
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "14.0")))
                {
                    return key?.GetValue("Folder")?.ToString();
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get14DataDataSource()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "14.0")))
                {
                    return key?.GetValue("DataSource") as string;
                }
            }
            catch (DataServiceException DSEx)
            {
                // The log entry keeps the original exception with its stack, while the rethrown
                // wrapper starts a new stack.
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get15DataFolder()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "15.0")))
                {
                    // Returns null when the 15.0 Data key exists but holds no Folder value, the
                    // same result as a missing key.
                    return key?.GetValue("Folder")?.ToString();
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get15DataDataSource()
        {
            try
            {
                // The using block closes the 15.0 key handle even when GetValue throws.
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "15.0")))
                {
                    return key?.GetValue("DataSource") as string;
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get16DataFolder()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "16.0")))
                {
                    return key?.GetValue("Folder")?.ToString();
                }
            }
            catch (DataServiceException DSEx)
            {
                // The catch covers only DataServiceException, so a SecurityException from opening
                // the key propagates unlogged.
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get16DataDataSource()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "16.0")))
                {
                    // An empty DataSource string is returned as is; only absent or non-string
                    // values become null.
                    return key?.GetValue("DataSource") as string;
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }

        /// <inheritdoc />
        public string Get17DataFolder()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "17.0")))
                {
                    // A REG_EXPAND_SZ Folder value comes back with its environment variables
                    // already expanded, because GetValue expands them by default.
                    return key?.GetValue("Folder")?.ToString();
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get17DataDataSource()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "17.0")))
                {
                    return key?.GetValue("DataSource") as string;
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                // Wrapping copies the caught message, so callers see the same text as in the inner
                // exception.
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get18DataFolder()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "18.0")))
                {
                    // A REG_BINARY Folder value would come back as "System.Byte[]" through
                    // ToString.
                    return key?.GetValue("Folder")?.ToString();
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get18DataDataSource()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "18.0")))
                {
                    // Null means either there is no 18.0 Data key or there is no string value
                    // named DataSource.
                    return key?.GetValue("DataSource") as string;
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get19DataFolder()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "19.0")))
                {
                    return key?.GetValue("Folder")?.ToString();
                }
            }
            catch (DataServiceException DSEx)
            {
                // The log uses the same fixed text as the other getters, so the log alone does not
                // tell which version or which value failed.
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get19DataDataSource()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "19.0")))
                {
                    // A multi-string value is a string array, which the as cast turns into null.
                    return key?.GetValue("DataSource") as string;
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get20DataFolder()
        {
            try
            {
                // Only HKEY_CURRENT_USER is read; HKEY_LOCAL_MACHINE is not consulted for any
                // version.
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "20.0")))
                {
                    return key?.GetValue("Folder")?.ToString();
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get20DataDataSource()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "20.0")))
                {
                    return key?.GetValue("DataSource") as string;
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                // The new exception keeps DSEx as InnerException, so callers can reach the
                // original type and stack.
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get21DataFolder()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "21.0")))
                {
                    // Returns the 21.0 Folder as text; an empty registry string stays empty rather
                    // than becoming null.
                    return key?.GetValue("Folder")?.ToString();
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get21DataDataSource()
        {
            try
            {
                // The key is opened without write access, so reading DataSource leaves the 21.0
                // key unchanged.
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "21.0")))
                {
                    return key?.GetValue("DataSource") as string;
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get22DataFolder()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "22.0")))
                {
                    return key?.GetValue("Folder")?.ToString();
                }
            }
            catch (DataServiceException DSEx)
            {
                // Logging comes before the rethrow, so the error is recorded even if the caller
                // ignores the wrapper.
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get22DataDataSource()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "22.0")))
                {
                    // Like every DataSource getter from 13.0 to 26.0, this returns either a string
                    // or null.
                    return key?.GetValue("DataSource") as string;
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get23DataFolder()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "23.0")))
                {
                    // A DWORD Folder value of 0 becomes "0", not null, because ToString runs on
                    // any non-null value.
                    return key?.GetValue("Folder")?.ToString();
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get23DataDataSource()
        {
            try
            {
                // The 23.0 Data key is opened, read once and closed before the method returns.
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "23.0")))
                {
                    return key?.GetValue("DataSource") as string;
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get24DataFolder()
        {
            try
            {
                // When the 24.0 Data key is absent, OpenSubKey yields null, and the method returns
                // null without an exception.
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "24.0")))
                {
                    return key?.GetValue("Folder")?.ToString();
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get24DataDataSource()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "24.0")))
                {
                    return key?.GetValue("DataSource") as string;
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                // For every caught failure in this getter, callers receive a DataServiceException
                // that carries DSEx's message.
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get25DataFolder()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "25.0")))
                {
                    // The null-conditionals guard against both a missing key and a missing value
                    // before ToString runs.
                    return key?.GetValue("Folder")?.ToString();
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get25DataDataSource()
        {
            try
            {
                // The 25.0 path is formatted on each call and is not cached.
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "25.0")))
                {
                    return key?.GetValue("DataSource") as string;
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get26DataFolder()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "26.0")))
                {
                    // 26.0 is the last version with a getter; keys of any later version are not
                    // read by this class.
                    return key?.GetValue("Folder")?.ToString();
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
        /// <inheritdoc />
        public string Get26DataDataSource()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(string.Format(DATA_KEY_PATH, "26.0")))
                {
                    // As with all the DataSource getters, a non-string value reads as null.
                    return key?.GetValue("DataSource") as string;
                }
            }
            catch (DataServiceException DSEx)
            {
                Logger.Error(DSEx, "レジストリの書き込み、または、読み込みができませんでした。");
                // Supporting another version needs another pair of Folder and DataSource getters
                // with its own version literal.
                throw new DataServiceException(DSEx.Message, DSEx);
            }
        }
    }
}
