using System.Data.SQLite;
using Obtato.Seikyu.BizLogic.Data.DataSource.Core;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands
{
    /// <summary>
    /// SeikyuVersion テーブル 操作 Commands クラス
    /// </summary>
    public class SeikyuVersionCommands : ICudCommands<SeikyuVersion>
    {
        #region コマンド SQL

        /// <summary>
        /// SeikyuVersion テーブルへの Create 文
        /// </summary>
        private const string INSERT_COMMAND_TEXT =
            @"
INSERT INTO SeikyuVersion (
                      ID,
                      DataVersion)
              VALUES (
                      @ID,
                      @DataVersion)
";

        /// <summary>
        /// SeikyuVersion テーブルへの Update 文
        /// </summary>
        private const string UPDATE_COMMAND_TEXT =
            @"
UPDATE SeikyuVersion
   SET DataVersion = @DataVersion
 WHERE ID = @ID
";

        /// <summary>
        /// SeikyuVersion テーブルへの Delete 文
        /// </summary>
        private const string DELETE_COMMAND_TEXT =
            @"
DELETE FROM SeikyuVersion WHERE ID = @ID
";

        #endregion

        #region ICudCommands のメンバ

        /// <summary>
        /// Create コマンドを実行します。
        /// </summary>
        /// <param name="model">SeikyuVersion オブジェクト</param>
        /// <param name="con">SQLite 接続</param>
        /// <param name="tran">SQLite トランザクション</param>
        public int ExecuteInsert(SeikyuVersion model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // Inserting a second row with an existing ID fails only if the table enforces the key;
            // this class allows any number of rows.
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
        /// <param name="model">SeikyuVersion オブジェクト</param>
        /// <param name="con">SQLite 接続</param>
        /// <param name="tran">SQLite トランザクション</param>
        public int ExecuteUpdate(SeikyuVersion model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // The version row is found by ID; when no row matches, 0 is returned and nothing is
            // inserted.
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
        /// <param name="model">SeikyuVersion オブジェクト</param>
        /// <param name="con">SQLite 接続</param>
        /// <param name="tran">SQLite トランザクション</param>
        public int ExecuteDelete(SeikyuVersion model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // Deleting the version row leaves the table empty, and nothing here recreates it.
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
        /// <param name="model">SeikyuVersion オブジェクト</param>
        private static void AddPrametersWithValue(SQLiteCommand command, SeikyuVersion model)
        {
            //ID 値をセットします
            command.Parameters.AddWithValueNullConv("@ID", model.ID);
            // A null DataVersion is stored as an empty string, so a read-back value is never null.
            command.Parameters.AddWithValueNullConv("@DataVersion", model.DataVersion is null ? string.Empty : model.DataVersion);
        }

        #endregion
    }
}
