using Unity;
using Unity.Resolution;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.Core
{
    /// <summary>
    /// IUnityContainer 型の拡張ヘルパー メソッドを定義します。
    /// </summary>
    public static class IUnityContainerExtensions
    {
        /// <summary>
        /// IDaoManager 型の DI コンテナからのリゾルブ 処理
        /// </summary>
        /// <param name="container">DI コンテナ</param>
        /// <param name="dbEngine">使用 DataBaseEngine 値</param>
        /// <returns>IDaoManager 型の解決結果</returns>
        public static IDaoManager ResolveDaoManager(this IUnityContainer container, DataBaseEngine dbEngine)
        {
            // The string "dbEngine" must match a constructor parameter name of the registered
            // IDaoManager type, or the override is ignored.
            return container.Resolve<IDaoManager>(new ParameterOverride("dbEngine", dbEngine));
        }

        /// <summary>
        /// IDaoFactory 型の DI コンテナからのリゾルブ 処理
        /// </summary>
        /// <param name="container">DI コンテナ</param>
        /// <param name="connection">使用 SQLiteConnection 値</param>
        /// <param name="transaction">使用 SQLiteTransaction 値</param>
        /// <returns>IDaoFactory 型の解決結果</returns>
        public static IDaoFactory ResolveDaoFactory(this IUnityContainer container, System.Data.SQLite.SQLiteConnection connection, System.Data.SQLite.SQLiteTransaction transaction)
        {
            // "con" and "tran" must match constructor parameter names exactly; a rename on the
            // constructor side silently stops the override.
            return container.Resolve<IDaoFactory>(new ParameterOverride("con", connection)
                                                , new ParameterOverride("tran", transaction));
        }

        /// <summary>
        /// T 型の DI コンテナからのリゾルブ 処理
        /// </summary>
        /// <param name="container">DI コンテナ</param>
        /// <param name="connection">使用 SQLiteConnection 値</param>
        /// <returns>T 型の解決結果</returns>
        public static T ResolveDao<T>(this IUnityContainer container, System.Data.SQLite.SQLiteConnection connection)
        {
            // With no transaction passed, a DAO's Create, Update and Delete calls each get their
            // own transaction from TransactionManagerBehavior.
            return container.Resolve<T>(new ParameterOverride("con", connection));
        }

        /// <summary>
        /// T 型の DI コンテナからのリゾルブ 処理
        /// </summary>
        /// <param name="container">DI コンテナ</param>
        /// <param name="connection">使用 SQLiteConnection 値</param>
        /// <param name="supressError">エラー表示を抑止するかどうか</param>
        /// <returns>T 型の解決結果</returns>
        public static T ResolveDao<T>(this IUnityContainer container, System.Data.SQLite.SQLiteConnection connection, bool supressError)
        {
            // supressError feeds IDao.SupressError, which stops DataAccessErrorMessageBehavior
            // from showing the message; the exception is still returned.
            return container.Resolve<T>(new ParameterOverride("con", connection)
                                      , new ParameterOverride("supressError", supressError));
        }

        /// <summary>
        /// T 型の DI コンテナからのリゾルブ 処理
        /// </summary>
        /// <param name="container">DI コンテナ</param>
        /// <param name="connection">使用 SQLiteConnection 値</param>
        /// <param name="transaction">使用 SQLiteTransaction 値</param>
        /// <returns>T 型の解決結果</returns>
        public static T ResolveDao<T>(this IUnityContainer container, System.Data.SQLite.SQLiteConnection connection, System.Data.SQLite.SQLiteTransaction transaction)
        {
            // Passing a transaction makes TransactionManagerBehavior skip its own, so the caller
            // must commit or roll it back.
            return container.Resolve<T>(new ParameterOverride("con", connection)
                                      , new ParameterOverride("tran", transaction));
        }
    }
}
