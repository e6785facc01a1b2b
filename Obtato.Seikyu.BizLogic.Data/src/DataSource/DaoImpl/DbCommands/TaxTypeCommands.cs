using System.Data.SQLite;
using Obtato.Seikyu.BizLogic.Data.DataSource.Core;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands
{
    /// <summary>
    /// TaxType テーブル 操作 Commands クラス
    /// </summary>
    public class TaxTypeCommands : ICudCommands<TaxType>
    {
        #region コマンド SQL

        /// <summary>
        /// TaxType テーブルへの Create 文
        /// </summary>
        private const string INSERT_COMMAND_TEXT =
            @"
INSERT INTO TaxType (
                      ID,
                      Name,
                      OrderNo,
                      CanChange,
                      Deleted)
              VALUES (
                      @ID,
                      @Name,
                      @OrderNo,
                      @CanChange,
                      @Deleted)
";

        /// <summary>
        /// TaxType テーブルへの Update 文
        /// </summary>
        private const string UPDATE_COMMAND_TEXT =
            @"
UPDATE TaxType
   SET Name = @Name,
   OrderNo = @OrderNo,
   CanChange = @CanChange,
   Deleted = @Deleted
 WHERE ID = @ID
";

        /// <summary>
        /// TaxType テーブルへの Delete 文
        /// </summary>
        private const string DELETE_COMMAND_TEXT =
            @"
DELETE FROM TaxType WHERE ID = @ID
";

        #endregion

        #region ICudCommands のメンバ

        /// <summary>
        /// Create コマンドを実行します。
        /// </summary>
        /// <param name="model">TaxType オブジェクト</param>
        /// <param name="con">SQLite 接続</param>
        /// <param name="tran">SQLite トランザクション</param>
        public int ExecuteInsert(TaxType model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // OrderNo and the Deleted flag are taken from the model as given; nothing is computed
            // at insert time.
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
        /// <param name="model">TaxType オブジェクト</param>
        /// <param name="con">SQLite 接続</param>
        /// <param name="tran">SQLite トランザクション</param>
        public int ExecuteUpdate(TaxType model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // The Deleted flag is written like any other column, so a soft delete goes through
            // this update.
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
        /// <param name="model">TaxType オブジェクト</param>
        /// <param name="con">SQLite 接続</param>
        /// <param name="tran">SQLite トランザクション</param>
        public int ExecuteDelete(TaxType model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // This removes the row itself, not only the Deleted flag; TaxRateType rows that use
            // its TaxTypeID are left untouched here.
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
        /// <param name="model">TaxType オブジェクト</param>
        private static void AddPrametersWithValue(SQLiteCommand command, TaxType model)
        {
            //ID 値をセットします
            command.Parameters.AddWithValueNullConv("@ID", model.ID);
            // A null Name is stored as an empty string.
            command.Parameters.AddWithValueNullConv("@Name", model.Name is null ? string.Empty : model.Name);
            command.Parameters.AddWithValueNullConv("@OrderNo", model.OrderNo);
            command.Parameters.AddWithValueNullConv("@CanChange", model.CanChange);
            command.Parameters.AddWithValueNullConv("@Deleted", model.Deleted);
        }

        #endregion
    }
}
