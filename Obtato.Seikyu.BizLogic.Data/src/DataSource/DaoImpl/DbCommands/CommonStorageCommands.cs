/*
 * Builds and runs the SQLite statements for the CommonStorage table, whose rows are an ID key and
 * a Data value. The two Fill methods only set the text and the @ID parameter on a command the
 * caller owns, so the caller supplies the connection, the transaction and the execution.
 * KeyValueQueryProvider and StorageQueryProvider call them this way. The three Execute methods
 * instead create, run and dispose their own command on the connection and transaction they are
 * given. All three bind their values through one shared helper.
 */
using System;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using Obtato.Seikyu.BizLogic.Data.DataSource.Core;
using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Models;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands
{
    /// <summary>
    /// 共通ストレージ INSERT/UPDATE/DELETE 発行用クラスです。
    /// </summary>
    public class CommonStorageCommands : IStorageCrudCommands, ICudCommands<Storage>
    {
        /// <summary>
        /// 1 件取得のため SELECT コマンド
        /// </summary>
        private const string SELECT_COMMAND_TEXT = "SELECT Data FROM CommonStorage WHERE ID = @ID";

        /// <summary>
        /// 全件取得のため SELECT コマンド
        /// </summary>
        private const string SELECT_ALL_COMMAND_TEXT = "SELECT ID, Data FROM CommonStorage";

        /// <summary>
        /// INSERT 用のコマンド
        /// </summary>
        private const string INSERT_COMMAND_TEXT = "INSERT INTO CommonStorage (ID, Data) VALUES (@ID, @Data)";

        /// <summary>
        /// UPDATE 用のコマンド
        /// </summary>
        private const string UPDATE_COMMAND_TEXT = "UPDATE CommonStorage SET Data = @Data WHERE ID = @ID";

        /// <summary>
        /// DELETE 用のコマンド
        /// </summary>
        private const string DELETE_COMMAND_TEXT = "DELETE FROM CommonStorage WHERE ID = @ID";

        //---------------------------------------------------------------------
        /// <summary>
        /// SELECT コマンド文を組立て(１件)
        /// </summary>
        /// <param name="command">Select コマンド</param>
        /// <param name="id">ID</param>
        public void FillSelectCommand(SQLiteCommand command, Guid id)
        {
            // Any earlier text on the command is overwritten. The parameter below is appended
            // rather than replaced, so the command must not already hold an @ID parameter.
            command.CommandText = SELECT_COMMAND_TEXT;
            // The Guid is bound as a parameter, not written into the SQL text.
            command.Parameters.AddWithValue("@ID", id);
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// SELECT コマンド文を組立て(全件)
        /// </summary>
        /// <param name="command">Select コマンド</param>
        public void FillSelectAllCommand(SQLiteCommand command)
        {
            // No parameter is needed here. Each row comes back with both ID and Data, while the
            // single-row text returns Data alone.
            command.CommandText = SELECT_ALL_COMMAND_TEXT;
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// INSERT コマンドを発行
        /// </summary>
        /// <param name="model">モデル</param>
        /// <param name="con">コネクション</param>
        /// <param name="tran">トランザクション</param>
        /// <returns>影響を受けた行数</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000", Justification = "Reviewed. Suppression is OK here.")]
        public int ExecuteInsert(Storage model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // The command is enlisted in tran, so the row only becomes permanent when the caller
            // commits. The using block disposes the command even when execution throws.
            using (var command = new SQLiteCommand(INSERT_COMMAND_TEXT, con, tran))
            {
                // コマンド文にパラメーターを詰める
                AddPrametersWithValue(command, model);

                // This is the number of rows inserted. A database error propagates to the caller
                // unchanged.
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
        public int ExecuteUpdate(Storage model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // The binding is the same as for insert: the WHERE clause reads @ID and the SET clause
            // reads @Data.
            using (var command = new SQLiteCommand(UPDATE_COMMAND_TEXT, con, tran))
            {
                // コマンド文にパラメーターを詰める
                AddPrametersWithValue(command, model);

                // This is 0 when no row has the model's ID, so a missing record shows up in the
                // count rather than as an exception.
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
        public int ExecuteDelete(Storage model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // Only model.ID selects the row. The Data value bound by the helper does not appear in
            // this statement's text.
            using (var command = new SQLiteCommand(DELETE_COMMAND_TEXT, con, tran))
            {
                // コマンド文にパラメーターを詰める
                AddPrametersWithValue(command, model);

                // This is 1 when the row existed and was removed, and 0 when no row matched the
                // ID.
                return command.ExecuteNonQuery();
            }
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// コマンド文にパラメーターを詰める
        /// </summary>
        /// <param name="command">コマンド</param>
        /// <param name="model">モデル</param>
        private static void AddPrametersWithValue(SQLiteCommand command, Storage model)
        {
            // Both parameters are bound for every statement kind, so INSERT, UPDATE and DELETE
            // share one binding path through the AddWithValueNullConv extension.
            command.Parameters.AddWithValueNullConv("@ID", model.ID);
            command.Parameters.AddWithValueNullConv("@Data", model.Data);
        }
    }
}
