/*
 * Writes CustomerInfo models to the CustomerInfo table with one column per property: ID,
 * CustomerCode, CustomerName, Memo and OrderNo. Each Execute method creates its own command on the
 * given connection and transaction, fills all five parameters through one helper, runs the command
 * and returns the affected row count. Unlike the storage command classes, it has no select side.
 * Null strings are written as empty strings.
 */
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using Obtato.Seikyu.BizLogic.Data.DataSource.Core;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands
{
    /// <summary>
    /// 顧客情報テーブル INSERT/UPDATE/DELETE 発行用クラスです。
    /// </summary>
    public class CustomerInfoCommands : ICudCommands<CustomerInfo>
    {
        /// <summary>
        /// INSERT 用のコマンド
        /// </summary>
        private const string INSERT_COMMAND_TEXT = "INSERT INTO CustomerInfo (ID, CustomerCode, CustomerName, Memo, OrderNo) VALUES (@ID, @CustomerCode, @CustomerName, @Memo, @OrderNo)";

        /// <summary>
        /// UPDATE 用のコマンド
        /// </summary>
        private const string UPDATE_COMMAND_TEXT = "UPDATE CustomerInfo SET CustomerCode = @CustomerCode, CustomerName = @CustomerName, Memo = @Memo, OrderNo = @OrderNo WHERE ID = @ID";

        /// <summary>
        /// DELETE 用のコマンド
        /// </summary>
        private const string DELETE_COMMAND_TEXT = "DELETE FROM CustomerInfo WHERE ID = @ID";

        //---------------------------------------------------------------------
        /// <summary>
        /// INSERT コマンドを発行
        /// </summary>
        /// <param name="model">モデル</param>
        /// <param name="con">コネクション</param>
        /// <param name="tran">トランザクション</param>
        /// <returns>影響を受けた行数</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000", Justification = "Reviewed. Suppression is OK here.")]
        public int ExecuteInsert(CustomerInfo model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // The insert joins the caller's transaction, and the command is disposed when the
            // block ends, even on failure.
            using (var command = new SQLiteCommand(INSERT_COMMAND_TEXT, con, tran))
            {
                // コマンド文にパラメーターを詰める
                AddPrametersWithValue(command, model);

                // This is the number of rows inserted. Constraint or SQL errors surface as
                // exceptions to the caller.
                return command.ExecuteNonQuery();
            }
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// UPDATE コマンドを発行
        /// </summary>
        /// <param name="model">モデル</param>
        /// <param name="con">コネクション</param>
        /// <param name="tran">トランザクション</param>
        /// <returns>影響を受けた行数</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000", Justification = "Reviewed. Suppression is OK here.")]
        public int ExecuteUpdate(CustomerInfo model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // Every non-key column is overwritten from the model, so a property left null on the
            // model becomes an empty string in the row.
            using (var command = new SQLiteCommand(UPDATE_COMMAND_TEXT, con, tran))
            {
                // コマンド文にパラメーターを詰める
                AddPrametersWithValue(command, model);

                // This is 0 when no row carries the model's ID.
                return command.ExecuteNonQuery();
            }
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// DELETE コマンドを発行
        /// </summary>
        /// <param name="model">モデル</param>
        /// <param name="con">コネクション</param>
        /// <param name="tran">トランザクション</param>
        /// <returns>影響を受けた行数</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000", Justification = "Reviewed. Suppression is OK here.")]
        public int ExecuteDelete(CustomerInfo model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // Only @ID is used by the DELETE text. The other four parameters are bound anyway
            // because the helper is shared.
            using (var command = new SQLiteCommand(DELETE_COMMAND_TEXT, con, tran))
            {
                // コマンド文にパラメーターを詰める
                AddPrametersWithValue(command, model);

                // This is 1 when the row was deleted, 0 when no row had that ID.
                return command.ExecuteNonQuery();
            }
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// コマンド文にパラメーターを詰める
        /// </summary>
        /// <param name="command">コマンド</param>
        /// <param name="model">モデル</param>
        private static void AddPrametersWithValue(SQLiteCommand command, CustomerInfo model)
        {
            // ID and OrderNo are passed as the model holds them.
            command.Parameters.AddWithValueNullConv("@ID", model.ID);
            // The ?? turns a null code into an empty string, so the column receives "" rather than
            // a null value. The same happens for name and memo below.
            command.Parameters.AddWithValueNullConv("@CustomerCode", model.CustomerCode ?? string.Empty);
            command.Parameters.AddWithValueNullConv("@CustomerName", model.CustomerName ?? string.Empty);
            command.Parameters.AddWithValueNullConv("@Memo", model.Memo ?? string.Empty);
            // OrderNo gets no substitution, unlike the three string columns.
            command.Parameters.AddWithValueNullConv("@OrderNo", model.OrderNo);
        }
    }
}
