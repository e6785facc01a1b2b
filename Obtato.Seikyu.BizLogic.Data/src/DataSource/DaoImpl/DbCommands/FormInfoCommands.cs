/*
 * Persists FormInfo rows in SQLite, the widest record of these command classes, covering dates,
 * number, type, names, memo, print and payment flags, totals and tax figures. Insert, update and
 * delete each build a command on the caller's connection and transaction, fill all twenty-one
 * parameters through one binder, execute it and return the number of affected rows. The SQL text
 * and the binder share every parameter name, so a new or renamed column must be changed in the
 * insert string, the update string and the binder together.
 */
namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands
{
    using System.Data.SQLite;
    using Obtato.Seikyu.BizLogic.Data.DataSource.Core;
    using Obtato.Seikyu.Model;

    public class FormInfoCommands : ICudCommands<FormInfo>
    {
        /// <summary>
        /// The twenty-one columns here follow the same order as the binder, and each @-name must
        /// match a binder name exactly, or that parameter is left without a value.
        /// </summary>
        private const string INSERT_COMMAND_TEXT = "INSERT INTO FormInfo (ID, FormDate, FormNo, FormType, LayoutName, CustomerName, ProductName, Memo, Printed, Paid, DateCreated, DateUpdated, CustomerContactPerson, Total, TotalWithoutTax, ConsumptionTax, GensenZeigaku, RecieptPrice, RecieptIncludedTax, ReductionUseFlag, LayoutID) VALUES (@ID, @FormDate, @FormNo, @FormType, @LayoutName, @CustomerName, @ProductName, @Memo, @Printed, @Paid, @DateCreated, @DateUpdated, @CustomerContactPerson, @Total, @TotalWithoutTax, @ConsumptionTax, @GensenZeigaku, @RecieptPrice, @RecieptIncludedTax, @ReductionUseFlag, @LayoutID)";
        /// <summary>
        /// Rewrites all twenty columns other than ID, DateCreated included, so the model must carry
        /// the stored creation date or it is replaced; an ID with no matching row changes nothing.
        /// </summary>
        private const string UPDATE_COMMAND_TEXT = "UPDATE FormInfo SET FormDate = @FormDate, FormNo = @FormNo, FormType = @FormType, LayoutName = @LayoutName, CustomerName = @CustomerName, ProductName = @ProductName, Memo = @Memo, Printed = @Printed, Paid = @Paid, DateCreated = @DateCreated, DateUpdated = @DateUpdated, CustomerContactPerson = @CustomerContactPerson, Total = @Total, TotalWithoutTax = @TotalWithoutTax, ConsumptionTax = @ConsumptionTax, GensenZeigaku = @GensenZeigaku, RecieptPrice = @RecieptPrice, RecieptIncludedTax = @RecieptIncludedTax, ReductionUseFlag = @ReductionUseFlag, LayoutID = @LayoutID WHERE ID = @ID";
        private const string DELETE_COMMAND_TEXT = "DELETE FROM FormInfo WHERE ID = @ID";

        /// <summary>
        /// Execute insert command
        /// </summary>
        /// <param name="model"></param>
        /// <param name="con"></param>
        /// <param name="tran"></param>
        /// <returns></returns>
        public int ExecuteInsert(FormInfo model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // The command joins the caller's transaction, so the row becomes visible to other
            // connections only after the caller commits; disposing the command here leaves the
            // connection and transaction open.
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
        public int ExecuteUpdate(FormInfo model, SQLiteConnection con, SQLiteTransaction tran)
        {
            using (var command = new SQLiteCommand(UPDATE_COMMAND_TEXT, con, tran))
            {
                AddPrametersWithValue(command, model);
                // ExecuteNonQuery gives the rows changed: 1 when a row has this ID and 0 when none
                // does, which lets the caller tell a missing record from a saved one.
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
        public int ExecuteDelete(FormInfo model, SQLiteConnection con, SQLiteTransaction tran)
        {
            using (var command = new SQLiteCommand(DELETE_COMMAND_TEXT, con, tran))
            {
                // The full binder runs for delete too, keeping the three calls alike, though only
                // @ID is read by this SQL.
                AddPrametersWithValue(command, model);
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Add values to parameters
        /// </summary>
        /// <param name="command"></param>
        /// <param name="model"></param>
        private static void AddPrametersWithValue(SQLiteCommand command, FormInfo model)
        {
            command.Parameters.AddWithValueNullConv("@ID", model.ID);
            command.Parameters.AddWithValueNullConv("@FormDate", model.FormDate);
            command.Parameters.AddWithValueNullConv("@FormNo", model.FormNo);
            command.Parameters.AddWithValueNullConv("@FormType", model.FormType);
            // The five text fields LayoutName, CustomerName, ProductName, Memo and
            // CustomerContactPerson are coalesced, so a null in any of them is stored as empty
            // text; the flag, date and numeric fields are passed unchanged.
            command.Parameters.AddWithValueNullConv("@LayoutName", model.LayoutName ?? string.Empty);
            command.Parameters.AddWithValueNullConv("@CustomerName", model.CustomerName ?? string.Empty);
            command.Parameters.AddWithValueNullConv("@ProductName", model.ProductName ?? string.Empty);
            command.Parameters.AddWithValueNullConv("@Memo", model.Memo ?? string.Empty);
            command.Parameters.AddWithValueNullConv("@Printed", model.Printed);
            command.Parameters.AddWithValueNullConv("@Paid", model.Paid);
            command.Parameters.AddWithValueNullConv("@DateCreated", model.DateCreated);
            command.Parameters.AddWithValueNullConv("@DateUpdated", model.DateUpdated);
            command.Parameters.AddWithValueNullConv("@CustomerContactPerson", model.CustomerContactPerson ?? string.Empty);
            // Total, TotalWithoutTax, ConsumptionTax and the receipt figures are bound as they
            // are, with no figure derived here, so they must already be computed on the model
            // before saving.
            command.Parameters.AddWithValueNullConv("@Total", model.Total);
            command.Parameters.AddWithValueNullConv("@TotalWithoutTax", model.TotalWithoutTax);
            command.Parameters.AddWithValueNullConv("@ConsumptionTax", model.ConsumptionTax);
            command.Parameters.AddWithValueNullConv("@GensenZeigaku", model.GensenZeigaku);
            command.Parameters.AddWithValueNullConv("@RecieptPrice", model.RecieptPrice);
            command.Parameters.AddWithValueNullConv("@RecieptIncludedTax", model.RecieptIncludedTax);
            command.Parameters.AddWithValueNullConv("@ReductionUseFlag", model.ReductionUseFlag);
            command.Parameters.AddWithValueNullConv("@LayoutID", model.LayoutID);
        }
    }
}
