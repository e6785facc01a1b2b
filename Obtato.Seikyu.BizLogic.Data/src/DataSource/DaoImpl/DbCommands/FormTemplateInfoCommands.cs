/*
 * Saves FormTemplateInfo rows in SQLite. Insert, update and delete each wrap one statement in a
 * command tied to the caller's connection and transaction, bind the nine model fields through a
 * shared binder and return the affected row count from ExecuteNonQuery. The caller owns the
 * transaction, so commit and rollback, and thus whether a call's change persists, happen outside
 * this class.
 */
namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands
{
    using System.Data.SQLite;
    using Obtato.Seikyu.BizLogic.Data.DataSource.Core;
    using Obtato.Seikyu.Model;

    public class FormTemplateInfoCommands : ICudCommands<FormTemplateInfo>
    {
        /// <summary>
        /// The nine columns match the nine binder lines by name, and the names must stay identical
        /// on both sides, or a parameter is left without a value.
        /// </summary>
        private const string INSERT_COMMAND_TEXT = "INSERT INTO FormTemplateInfo (ID, FormType, FormName, CustomerName, CustomerContactPerson, Total, DateCreated, DateUpdated, LayoutID) VALUES (@ID, @FormType, @FormName, @CustomerName, @CustomerContactPerson, @Total, @DateCreated, @DateUpdated, @LayoutID)";
        /// <summary>
        /// Rewrites every column but ID, including DateCreated, so the model must hold the stored
        /// creation date to keep it; when no row has this ID the call returns 0.
        /// </summary>
        private const string UPDATE_COMMAND_TEXT = "UPDATE FormTemplateInfo SET FormType = @FormType, FormName = @FormName, CustomerName = @CustomerName, CustomerContactPerson = @CustomerContactPerson, Total = @Total, DateCreated = @DateCreated, DateUpdated = @DateUpdated, LayoutID = @LayoutID WHERE ID = @ID";
        private const string DELETE_COMMAND_TEXT = "DELETE FROM FormTemplateInfo WHERE ID = @ID";

        /// <summary>
        /// Execute insert command
        /// </summary>
        /// <param name="model"></param>
        /// <param name="con"></param>
        /// <param name="tran"></param>
        /// <returns></returns>
        public int ExecuteInsert(FormTemplateInfo model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // Runs inside the caller's transaction; the using block disposes only the command, so
            // the connection and transaction stay usable for later statements.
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
        public int ExecuteUpdate(FormTemplateInfo model, SQLiteConnection con, SQLiteTransaction tran)
        {
            using (var command = new SQLiteCommand(UPDATE_COMMAND_TEXT, con, tran))
            {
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
        public int ExecuteDelete(FormTemplateInfo model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // The shared binder is used for delete as well, so the model passed in must still be a
            // complete FormTemplateInfo.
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
        private static void AddPrametersWithValue(SQLiteCommand command, FormTemplateInfo model)
        {
            command.Parameters.AddWithValueNullConv("@ID", model.ID);
            command.Parameters.AddWithValueNullConv("@FormType", model.FormType);
            // FormName, CustomerName and CustomerContactPerson are coalesced, so a null in any of
            // them is stored as empty text.
            command.Parameters.AddWithValueNullConv("@FormName", model.FormName ?? string.Empty);
            command.Parameters.AddWithValueNullConv("@CustomerName", model.CustomerName ?? string.Empty);
            command.Parameters.AddWithValueNullConv("@CustomerContactPerson", model.CustomerContactPerson ?? string.Empty);
            // Total, the two dates and LayoutID go through unchanged, with no value computed here.
            command.Parameters.AddWithValueNullConv("@Total", model.Total);
            command.Parameters.AddWithValueNullConv("@DateCreated", model.DateCreated);
            command.Parameters.AddWithValueNullConv("@DateUpdated", model.DateUpdated);
            command.Parameters.AddWithValueNullConv("@LayoutID", model.LayoutID);
        }
    }
}
