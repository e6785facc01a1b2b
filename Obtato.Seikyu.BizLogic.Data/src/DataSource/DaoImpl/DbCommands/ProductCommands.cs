using System;
using System.Data.SQLite;
using Obtato.Seikyu.BizLogic.Data.DataSource.Core;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Models;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands
{
    /// <summary>
    /// Product テーブル 操作 Commands クラス
    /// </summary>
    public class ProductCommands : IStorageCrudCommands, ICudCommands<Storage>
    {
        #region コマンド SQL

        /// <summary>
        /// Product テーブルへの 指定 ID に応じた単一行取得 文
        /// </summary>
        private const string SELECT_COMMAND_TEXT =
            @"
SELECT Data FROM Product WHERE ID = @ID
";

        /// <summary>
        /// Product テーブルへの 全行取得 文
        /// </summary>
        private const string SELECT_ALL_COMMAND_TEXT =
            @"
SELECT ID, Data FROM Product
";

        /// <summary>
        /// Product テーブルへの Create 文
        /// </summary>
        private const string INSERT_COMMAND_TEXT =
            @"
INSERT INTO Product (
                      ID,
                      Data)
              VALUES (
                      @ID,
                      @Data)
";

        /// <summary>
        /// Product テーブルへの Update 文
        /// </summary>
        private const string UPDATE_COMMAND_TEXT =
            @"
UPDATE Product
   SET Data = @Data
 WHERE ID = @ID
";

        /// <summary>
        /// Product テーブルへの Delete 文
        /// </summary>
        private const string DELETE_COMMAND_TEXT =
            @"
DELETE FROM Product WHERE ID = @ID
";

        #endregion

        #region IStorageCrudCommands のメンバ

        /// <summary>
        /// 指定 ID に応じた単一行取得 Command の設定を行います。
        /// </summary>
        /// <param name="command">SQLite Command</param>
        /// <param name="id">指定 ID</param>
        public void FillSelectCommand(SQLiteCommand command, Guid id)
        {
            // The caller owns the command and its connection; only the text and the @ID parameter
            // are set here.
            command.CommandText = SELECT_COMMAND_TEXT;
            // The Guid is bound through plain AddWithValue, without null conversion, because a
            // Guid cannot be null.
            command.Parameters.AddWithValue("@ID", id);
        }

        /// <summary>
        /// 全行取得 Command の設定を行います。
        /// </summary>
        /// <param name="command">SQLite Command</param>
        public void FillSelectAllCommand(SQLiteCommand command)
        {
            // No filter is used, so every row is returned, ID first and Data second, in whatever
            // order SQLite gives.
            command.CommandText = SELECT_ALL_COMMAND_TEXT;
        }

        #endregion

        #region ICudCommands のメンバ

        /// <summary>
        /// Create コマンドを実行します。
        /// </summary>
        /// <param name="model">Storageオブジェクト</param>
        /// <param name="con">SQLite 接続</param>
        /// <param name="tran">SQLite トランザクション</param>
        public int ExecuteInsert(Storage model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // Data is written as given, and a null Data is stored as NULL through
            // AddWithValueNullConv.
            using (var command = new SQLiteCommand(INSERT_COMMAND_TEXT, con, tran))
            {
                // パラメータにモデルからの値をセット
                AddPrametersWithValue(command, model);

                // Insert 文を実行し、実行結果を返す
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Update コマンドを実行します。
        /// </summary>
        /// <param name="model">Storageオブジェクト</param>
        /// <param name="con">SQLite 接続</param>
        /// <param name="tran">SQLite トランザクション</param>
        public int ExecuteUpdate(Storage model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // Only Data changes here; a row is located by ID, and 0 is returned when no row has
            // that ID.
            using (var command = new SQLiteCommand(UPDATE_COMMAND_TEXT, con, tran))
            {
                // パラメータにモデルからの値をセット
                AddPrametersWithValue(command, model);

                // Update 文を実行し、実行結果を返す
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Delete コマンドを実行します。
        /// </summary>
        /// <param name="model">Storageオブジェクト</param>
        /// <param name="con">SQLite 接続</param>
        /// <param name="tran">SQLite トランザクション</param>
        public int ExecuteDelete(Storage model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // Deleting an ID that does not exist returns 0 and throws nothing.
            using (var command = new SQLiteCommand(DELETE_COMMAND_TEXT, con, tran))
            {
                // パラメータにモデルからの値をセット
                AddPrametersWithValue(command, model);

                // Delete 文を実行し、実行結果を返す
                return command.ExecuteNonQuery();
            }
        }

        #endregion

        #region 内部メソッド

        /// <summary>
        /// パラメータ値を追加する
        /// </summary>
        /// <param name="command">SQLite コマンド</param>
        /// <param name="model">Storageオブジェクト</param>
        private static void AddPrametersWithValue(SQLiteCommand command, Storage model)
        {
            //ID 値をセットします
            command.Parameters.AddWithValueNullConv("@ID", model.ID);
            // Unlike the string columns of the other tables, Data is not replaced by an empty
            // string when null.
            command.Parameters.AddWithValueNullConv("@Data", model.Data);
        }

        #endregion
    }
}
