using System.Data.SQLite;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Models;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands
{
    /// <summary>
    /// ドメインモデルの CUD を実装したコマンドの基本インタフェース
    /// 既に定義されているコマンドがあるが、今後に改修に期待。
    /// </summary>
    /// <typeparam name="T">ドメインモデル</typeparam>
    public interface ICudCommands<T>
    {
        /// <summary>
        /// ドメインモデルを挿入する
        /// </summary>
        /// <param name="model">ドメインモデル</param>
        /// <param name="con">SQLiteコネクション</param>
        /// <param name="tran">SQLiteコネクション先のトランザクション</param>
        /// <returns>実行結果</returns>
        int ExecuteInsert(T model, SQLiteConnection con, SQLiteTransaction tran);

        /// <summary>
        /// ドメインモデルを更新する
        /// </summary>
        /// <param name="model">ドメインモデル</param>
        /// <param name="con">SQLiteコネクション</param>
        /// <param name="tran">SQLiteコネクション先のトランザクション</param>
        /// <returns>実行結果</returns>
        int ExecuteUpdate(T model, SQLiteConnection con, SQLiteTransaction tran);

        /// <summary>
        /// ドメインモデルを削除する
        /// </summary>
        /// <param name="model">ドメインモデル</param>
        /// <param name="con">SQLiteコネクション</param>
        /// <param name="tran">SQLiteコネクション先のトランザクション</param>
        /// <returns>実行結果</returns>
        int ExecuteDelete(T model, SQLiteConnection con, SQLiteTransaction tran);
    }

    /// <summary>
    /// Storageテーブルを操作するための SQL を生成するインタフェース
    /// Select文、CUD文
    /// </summary>
    public interface IStorageCrudCommands : ICudCommands<Storage>
    {
        /// <summary>
        /// 渡ってきた引数をキーに検索するSelect文を生成する
        /// </summary>
        /// <param name="command">キーで渡されてきた引数</param>
        /// <param name="id">Guid</param>
        void FillSelectCommand(SQLiteCommand command, System.Guid id);

        /// <summary>
        /// Fills the given command with a SELECT that returns every Storage row; the caller owns
        /// and executes the command.
        /// </summary>
        void FillSelectAllCommand(SQLiteCommand command);
    }
}
