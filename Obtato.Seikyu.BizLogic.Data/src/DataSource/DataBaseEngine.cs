/*
 * Holds the path to a SQLite database file and creates connections to it. Static state tracks the
 * application-wide current data source and a dummy connection kept open on it. Changing or
 * releasing the source closes that connection, reopens it on the new file when the file exists,
 * and clears every registered IKeyValueDataCache so data cached from the old file is dropped. The
 * parameterless constructor copies the current source when it runs, so later changes leave
 * existing engines pointing at the old file.
 */
using System.Data;
using System.Data.SQLite;
using Unity;
using Obtato.Seikyu.BizLogic.Data.DataSource.Cache;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands;
using Obtato.Seikyu.BizLogic.Data.ServiceAgent;
using Obtato.Seikyu.BizLogic.DI;

namespace Obtato.Seikyu.BizLogic.Data.DataSource
{
    public class DataBaseEngine
    {
        /// <summary>
        /// Static and shared by all instances with no locking; only the static methods here change
        /// it.
        /// </summary>
        private static SQLiteConnection _currentDummyConnection;
        private static string _currentDataSource;
        private string _dataSource;

        public static string CurrentDataSource
        {
            get { return _currentDataSource; }
        }

        public static bool IsOpenDummyConnection
        {
            // False both when no dummy connection exists and when one exists but did not open.
            get { return (_currentDummyConnection == null ? false : _currentDummyConnection.State == ConnectionState.Open); }
        }

        public static void ChangeCurrentDataSource(string datasource)
        {
            // The order matters: the old connection is closed before the path changes,
            // OpenDummyConnection reads the new _currentDataSource, and caches are cleared last.
            CloseDummyConnection();
            _currentDataSource = datasource;
            OpenDummyConnection();
            ClearCache();
        }

        public static void ReleaseCurrentDataSource()
        {
            CloseDummyConnection();
            _currentDataSource = null;
            ClearCache();
        }

        private static void ClearCache()
        {
            // 登録されているキャッシュを消去する
            foreach (var cache in UnitySingleton.Container.ResolveAll<IKeyValueDataCache>())
            {
                cache.Clear();
            }
        }

        [InjectionConstructor]
        public DataBaseEngine()
        {
            // Throws until ChangeCurrentDataSource has set a non-empty path, and again after
            // ReleaseCurrentDataSource.
            if(string.IsNullOrEmpty(_currentDataSource))
            {
                throw new DataAccessException("カレントのデータソースが初期化されていません。");
            }
            _dataSource = _currentDataSource;
        }

        public DataBaseEngine(string dataSource)
        {
            _dataSource = dataSource;
            // Unlike the parameterless constructor, this one also clears all registered caches.
            ClearCache();
        }

        private static void OpenDummyConnection()
        {
            // Any error is swallowed: with a missing file the field stays null, and if Open throws
            // the field holds an unopened connection, so IsOpenDummyConnection reports false.
            try
            {
                var fileService = UnitySingleton.Container.Resolve<IFileSystemService>();
                if (fileService.FileExists(_currentDataSource))
                {
                    _currentDummyConnection = new SQLiteConnection(CreateConnectionStringBuilder(_currentDataSource).ConnectionString, true);
                    _currentDummyConnection.Open();
                }
            }
            catch
            {
            }
        }

        private static void CloseDummyConnection()
        {
            try
            {
                if (_currentDummyConnection != null)
                {
                    _currentDummyConnection.Close();
                    _currentDummyConnection = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        ///     データベース接続オブジェクトを作成します。
        /// </summary>
        /// <returns></returns>
        public SQLiteConnection CreateConnection()
        {
            var fileService = UnitySingleton.Container.Resolve<IFileSystemService>();
            if(!fileService.FileExists(_dataSource))
            {
                // A missing file gives null, not an exception.
                return null;
            }

            return new SQLiteConnection(CreateConnectionStringBuilder(_dataSource).ConnectionString, true);
        }

        /// <summary>
        ///     SQLite接続文字列ビルダーを作成します。
        /// </summary>
        /// <param name="dataSource">データソースを表すデータベースファイルのパスを指定します。</param>
        /// <returns></returns>
        public static SQLiteConnectionStringBuilder CreateConnectionStringBuilder(string dataSource)
        {
            // Only the path and BusyTimeout of 3 are set; every other option keeps the builder
            // default.
            return new SQLiteConnectionStringBuilder
            {
                DataSource = dataSource,
                BusyTimeout = 3,
            };
        }

        /// <summary>
        ///     API経由で他のユーザーがデータベースを使用しているか調べます。
        /// </summary>
        /// <param name="dataSource">調べたいデータソースを表すデータベースファイルのパスを指定します。</param>
        /// <returns>データベースファイルを開いていればtrue、開いていなければfalse</returns>
        public static bool ConfirmExistenceOfAnotherUserAccessingDB(string dataSource)
        {
            // 現在のデータソースが対象のデータソースと同じ場合
            if(_currentDataSource == dataSource && IsOpenDummyConnection)
            {
                // ダミー接続を一時的に閉じてファイルが開いているか調べる
                CloseDummyConnection();
                // The dummy connection is reopened whatever the check returns.
                var result = UnitySingleton.Container.Resolve<IFileSystemService>().FileIsOpened(dataSource);
                OpenDummyConnection();
                return result;
            }
            // For any other path, or with no open dummy connection, the check runs without
            // touching the dummy connection.
            return UnitySingleton.Container.Resolve<IFileSystemService>().FileIsOpened(dataSource);
        }

        /// <summary>
        /// データベースがOpenできるかを確認します
        /// </summary>
        /// <param name="dataSource">調べたいデータソースを表すデータベースファイルのパスを指定します。</param>
        /// <returns></returns>
        public static bool CanOpenDatabase(string dataSource)
        {
            // Every failure, from a missing file through an open error to a failing query, gives
            // false.
            try
            {
                var fileService = UnitySingleton.Container.Resolve<IFileSystemService>();
                if (!fileService.FileExists(dataSource))
                {
                    return false;
                }

                using (var con = new SQLiteConnection(CreateConnectionStringBuilder(dataSource).ConnectionString, true))
                {
                    con.Open();
                    using (var testCommand = con.CreateCommand())
                    {
                        var innerHelper = new CommonStorageCommands();
                        // The database counts as usable only when the select for the Setting
                        // storage key returns a non-null scalar.
                        innerHelper.FillSelectCommand(testCommand, StorageID.Setting);
                        return testCommand.ExecuteScalar() != null;
                    }
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
