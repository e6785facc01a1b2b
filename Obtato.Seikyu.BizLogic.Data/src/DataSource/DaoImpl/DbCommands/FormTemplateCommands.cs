namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands
{
    using System;
    using System.Data.SQLite;
    using Obtato.Seikyu.BizLogic.Data.DataSource.Core;
    using Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.Models;

    /// <summary>
    /// Keeps form template payloads as ID/Data pairs in the FormTemplate table. It has the same
    /// shape as the history and layout storage commands, so a change to one usually belongs in all
    /// three.
    /// </summary>
    public class FormTemplateCommands : IStorageCrudCommands, ICudCommands<Storage>
    {
        private const string SELECT_COMMAND_TEXT = "SELECT Data FROM FormTemplate WHERE ID = @ID";
        private const string SELECT_ALL_COMMAND_TEXT = "SELECT ID, Data FROM FormTemplate";
        private const string INSERT_COMMAND_TEXT = "INSERT INTO FormTemplate (ID, Data) VALUES (@ID, @Data)";
        private const string UPDATE_COMMAND_TEXT = "UPDATE FormTemplate SET Data = @Data WHERE ID = @ID";
        private const string DELETE_COMMAND_TEXT = "DELETE FROM FormTemplate WHERE ID = @ID";

        /// <summary>
        /// Fill parameter of select command
        /// </summary>
        /// <param name="command"></param>
        /// <param name="id"></param>
        public void FillSelectCommand(SQLiteCommand command, Guid id)
        {
            // Only fills the command. The caller runs it and gets no row when the ID is absent.
            command.CommandText = SELECT_COMMAND_TEXT;
            // A Guid is never null, so plain AddWithValue is enough here.
            command.Parameters.AddWithValue("@ID", id);
        }

        /// <summary>
        /// Fill parameter of select all command
        /// </summary>
        /// <param name="command"></param>
        public void FillSelectAllCommand(SQLiteCommand command)
        {
            // Reads the whole table with no filter or ordering, so the row order is not fixed.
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
            // Enlisted in the caller's transaction. Nothing is kept unless the caller commits.
            using (var command = new SQLiteCommand(INSERT_COMMAND_TEXT, con, tran))
            {
                AddPrametersWithValue(command, model);
                // Returns the number of rows inserted.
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
            using (var command = new SQLiteCommand(UPDATE_COMMAND_TEXT, con, tran))
            {
                AddPrametersWithValue(command, model);
                // Returns 0 when the ID is unknown. No exception is raised for that.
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
                // The delete statement reads only @ID from these bindings.
                AddPrametersWithValue(command, model);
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
            // These names must match the placeholders in the insert, update and delete texts.
            command.Parameters.AddWithValueNullConv("@ID", model.ID);
            command.Parameters.AddWithValueNullConv("@Data", model.Data);
        }
    }
}
