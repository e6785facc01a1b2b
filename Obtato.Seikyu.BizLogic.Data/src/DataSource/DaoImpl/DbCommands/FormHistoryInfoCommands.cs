/*
 * Writes FormHistoryInfo rows to SQLite through insert, update and delete calls. Each call opens a
 * command on the connection and transaction the caller passes in, binds every model field through
 * one shared binder, runs the statement and returns the number of rows it affected. The three SQL
 * strings and the binder must use the same parameter names. A new column therefore means editing
 * the insert and update text and adding one binder line. Commit and rollback stay with the caller,
 * because the transaction is only passed through.
 */
namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands
{
    using System.Data.SQLite;
    using Obtato.Seikyu.BizLogic.Data.DataSource.Core;
    using Obtato.Seikyu.Model;

    public class FormHistoryInfoCommands : ICudCommands<FormHistoryInfo>
    {
        /// <summary>
        /// The columns and @-names here line up one to one with the binder below; a name that
        /// appears in the SQL but is never added by the binder leaves that parameter without a
        /// value.
        /// </summary>
        private const string INSERT_COMMAND_TEXT = "INSERT INTO FormHistoryInfo (ID, FormID, FormDate, FormType, FormNo, Total, CustomerName, DateUpdated, LayoutID) VALUES (@ID, @FormID, @FormDate, @FormType, @FormNo, @Total, @CustomerName, @DateUpdated, @LayoutID)";
        /// <summary>
        /// Every column except ID is rewritten from the model, so a partly filled model overwrites
        /// the stored values with its own defaults; a model whose ID matches no row changes nothing
        /// and the call returns 0.
        /// </summary>
        private const string UPDATE_COMMAND_TEXT = "UPDATE FormHistoryInfo SET FormID = @FormID, FormDate = @FormDate, FormType = @FormType, FormNo = @FormNo, Total = @Total, CustomerName = @CustomerName, DateUpdated = @DateUpdated, LayoutID = @LayoutID WHERE ID = @ID";
        private const string DELETE_COMMAND_TEXT = "DELETE FROM FormHistoryInfo WHERE ID = @ID";

        /// <summary>
        /// Execute insert command
        /// </summary>
        /// <param name="model"></param>
        /// <param name="con"></param>
        /// <param name="tran"></param>
        /// <returns></returns>
        public int ExecuteInsert(FormHistoryInfo model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // The command is enlisted in the caller's transaction, so the new row becomes
            // permanent only when that transaction commits; the using block disposes the command
            // but leaves the connection and transaction open for the caller's next statement.
            using (var command = new SQLiteCommand(INSERT_COMMAND_TEXT, con, tran))
            {
                AddPrametersWithValue(command, model);
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Execute update command
        /// </summary>
        /// <param name="model"></param>
        /// <param name="con"></param>
        /// <param name="tran"></param>
        /// <returns></returns>
        public int ExecuteUpdate(FormHistoryInfo model, SQLiteConnection con, SQLiteTransaction tran)
        {
            using (var command = new SQLiteCommand(UPDATE_COMMAND_TEXT, con, tran))
            {
                // The same binder serves all three statements, so any change to it affects insert,
                // update and delete alike.
                AddPrametersWithValue(command, model);
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Execute delete command
        /// </summary>
        /// <param name="model"></param>
        /// <param name="con"></param>
        /// <param name="tran"></param>
        /// <returns></returns>
        public int ExecuteDelete(FormHistoryInfo model, SQLiteConnection con, SQLiteTransaction tran)
        {
            using (var command = new SQLiteCommand(DELETE_COMMAND_TEXT, con, tran))
            {
                AddPrametersWithValue(command, model);
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Add values to parameters
        /// </summary>
        /// <param name="command"></param>
        /// <param name="model"></param>
        private static void AddPrametersWithValue(SQLiteCommand command, FormHistoryInfo model)
        {
            command.Parameters.AddWithValueNullConv("@ID", model.ID);
            command.Parameters.AddWithValueNullConv("@FormID", model.FormID);
            command.Parameters.AddWithValueNullConv("@FormDate", model.FormDate);
            command.Parameters.AddWithValueNullConv("@FormType", model.FormType);
            command.Parameters.AddWithValueNullConv("@FormNo", model.FormNo);
            command.Parameters.AddWithValueNullConv("@Total", model.Total);
            // CustomerName is the only field coalesced here, so a null name is stored as empty
            // text; every other field is passed on as the model holds it.
            command.Parameters.AddWithValueNullConv("@CustomerName", model.CustomerName ?? string.Empty);
            command.Parameters.AddWithValueNullConv("@DateUpdated", model.DateUpdated);
            command.Parameters.AddWithValueNullConv("@LayoutID", model.LayoutID);
        }
    }
}
