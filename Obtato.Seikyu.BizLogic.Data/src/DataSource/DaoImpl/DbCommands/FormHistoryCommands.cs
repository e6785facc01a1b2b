namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands
{
    using System;
    using System.Data.SQLite;
    using Obtato.Seikyu.BizLogic.Data.DataSource.Core;
    using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Models;

    /// <summary>
    /// Writes document history payloads as ID/Data pairs in the FormHistory table. Callers own the
    /// connection and transaction, and executing the filled select commands is also left to them.
    /// </summary>
    public class FormHistoryCommands : IStorageCrudCommands, ICudCommands<Storage>
    {
        private const string SELECT_COMMAND_TEXT = "SELECT Data FROM FormHistory WHERE ID = @ID";
        private const string SELECT_ALL_COMMAND_TEXT = "SELECT ID, Data FROM FormHistory";
        private const string INSERT_COMMAND_TEXT = "INSERT INTO FormHistory (ID, Data) VALUES (@ID, @Data)";
        private const string UPDATE_COMMAND_TEXT = "UPDATE FormHistory SET Data = @Data WHERE ID = @ID";
        private const string DELETE_COMMAND_TEXT = "DELETE FROM FormHistory WHERE ID = @ID";

        /// <summary>
        /// Fill parameter of select command
        /// </summary>
        /// <param name="command"></param>
        /// <param name="id"></param>
        public void FillSelectCommand(SQLiteCommand command, Guid id)
        {
            // Only sets the text and the @ID parameter. The caller supplies the connection and
            // runs the command, and it gets no row when the ID is absent.
            command.CommandText = SELECT_COMMAND_TEXT;
            // Bound with plain AddWithValue because a Guid can never be null. Its parameter name
            // must match @ID in the select text.
            command.Parameters.AddWithValue("@ID", id);
        }

        /// <summary>
        /// Fill parameter of select all command
        /// </summary>
        /// <param name="command"></param>
        public void FillSelectAllCommand(SQLiteCommand command)
        {
            // Returns every row as ID, Data. Nothing limits or orders the result, so callers must
            // not rely on the row order.
            command.CommandText = SELECT_ALL_COMMAND_TEXT;
        }

        /// <summary>
        /// Execute insert command
        /// </summary>
        /// <param name="model"></param>
        /// <param name="con"></param>
        /// <param name="tran"></param>
        /// <returns></returns>
        public int ExecuteInsert(Storage model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // The command is enlisted in the caller's transaction, so the row is only kept if the
            // caller commits. Disposing the command does not close the connection.
            using (var command = new SQLiteCommand(INSERT_COMMAND_TEXT, con, tran))
            {
                AddPrametersWithValue(command, model);
                // Returns the number of rows affected.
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
        public int ExecuteUpdate(Storage model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // Runs inside the caller's transaction, like the insert.
            using (var command = new SQLiteCommand(UPDATE_COMMAND_TEXT, con, tran))
            {
                AddPrametersWithValue(command, model);
                // Returns 0 when no row has this ID. Nothing here raises an error for that, so
                // callers must check the count.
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
        public int ExecuteDelete(Storage model, SQLiteConnection con, SQLiteTransaction tran)
        {
            using (var command = new SQLiteCommand(DELETE_COMMAND_TEXT, con, tran))
            {
                // The same binder is shared with insert and update, but the delete statement only
                // reads @ID.
                AddPrametersWithValue(command, model);
                // Returns 0 when the ID does not exist.
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Add values to parameters
        /// </summary>
        /// <param name="command"></param>
        /// <param name="model"></param>
        private static void AddPrametersWithValue(SQLiteCommand command, Storage model)
        {
            // These names must match the placeholders in all three statement texts. Renaming a
            // column means changing both places.
            command.Parameters.AddWithValueNullConv("@ID", model.ID);
            command.Parameters.AddWithValueNullConv("@Data", model.Data);
        }
    }
}
