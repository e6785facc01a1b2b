/*
 * Stores Image rows in SQLite, with the columns name, use type, visibility flag and image data.
 * Insert, update and delete each build a command on the connection and transaction the caller
 * supplies, bind the five model fields through one shared binder and return the number of rows
 * affected. Because the transaction is passed in, the caller decides whether a change is
 * committed.
 */
namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands
{
    using System.Data.SQLite;
    using Obtato.Seikyu.BizLogic.Data.DataSource.Core;
    using Obtato.Seikyu.Model;

    public class ImageCommands : ICudCommands<Image>
    {
        /// <summary>
        /// The five columns match the binder's five names, and the names must stay identical on
        /// both sides, or a parameter is left without a value.
        /// </summary>
        private const string INSERT_COMMAND_TEXT = "INSERT INTO Image (ID, Name, UseType, Visible, ImageData) VALUES (@ID, @Name, @UseType, @Visible, @ImageData)";
        /// <summary>
        /// Every update rewrites ImageData as well, so the model must carry the full image data
        /// even when only Name or Visible has changed; an unknown ID returns 0.
        /// </summary>
        private const string UPDATE_COMMAND_TEXT = "UPDATE Image SET Name = @Name, UseType = @UseType, Visible = @Visible, ImageData = @ImageData WHERE ID = @ID";
        private const string DELETE_COMMAND_TEXT = "DELETE FROM Image WHERE ID = @ID";

        /// <summary>
        /// Execute insert command
        /// </summary>
        /// <param name="model"></param>
        /// <param name="con"></param>
        /// <param name="tran"></param>
        /// <returns></returns>
        public int ExecuteInsert(Image model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // The command joins the caller's transaction and is disposed on exit, while the
            // connection and transaction stay open for the caller.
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
        public int ExecuteUpdate(Image model, SQLiteConnection con, SQLiteTransaction tran)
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
        public int ExecuteDelete(Image model, SQLiteConnection con, SQLiteTransaction tran)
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
        private static void AddPrametersWithValue(SQLiteCommand command, Image model)
        {
            command.Parameters.AddWithValueNullConv("@ID", model.ID);
            // Only Name is coalesced to empty text; ImageData, UseType and Visible are handed on
            // exactly as the model holds them.
            command.Parameters.AddWithValueNullConv("@Name", model.Name ?? string.Empty);
            command.Parameters.AddWithValueNullConv("@UseType", model.UseType);
            command.Parameters.AddWithValueNullConv("@Visible", model.Visible);
            command.Parameters.AddWithValueNullConv("@ImageData", model.ImageData);
        }
    }
}
