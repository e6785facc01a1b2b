using System.Data.SQLite;
using Obtato.Seikyu.BizLogic.Data.DataSource.Core;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands
{
    /// <summary>
    /// TaxRateType テーブル 操作 Commands クラス
    /// </summary>
    public class TaxRateTypeCommands : ICudCommands<TaxRateType>
    {
        #region コマンド SQL

        /// <summary>
        /// TaxRateType テーブルへの Create 文
        /// </summary>
        private const string INSERT_COMMAND_TEXT =
            @"
INSERT INTO TaxRateType (ID,
                      TaxRate,
                      OrderNo,
                      Visibility,
                      TaxTypeID,
                      FromDate)
              VALUES (@ID,
                      @TaxRate,
                      @OrderNo,
                      @Visibility,
                      @TaxTypeID,
                      @FromDate)
";

        /// <summary>
        /// TaxRateType テーブルへの Update 文
        /// </summary>
        private const string UPDATE_COMMAND_TEXT =
            @"
UPDATE TaxRateType
   SET TaxRate = @TaxRate,
   OrderNo = @OrderNo,
   Visibility = @Visibility,
   TaxTypeID = @TaxTypeID,
   FromDate = @FromDate
 WHERE ID = @ID
";

        /// <summary>
        /// TaxRateType テーブルへの Delete 文
        /// </summary>
        private const string DELETE_COMMAND_TEXT =
            @"
DELETE FROM TaxRateType WHERE ID = @ID
";

        #endregion

        #region ICudCommands のメンバ

        /// <summary>
        /// Create コマンドを実行します。
        /// </summary>
        /// <param name="model">TaxRateType オブジェクト</param>
        /// <param name="con">SQLite 接続</param>
        /// <param name="tran">SQLite トランザクション</param>
        public int ExecuteInsert(TaxRateType model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // TaxRate and FromDate are stored as given; this class checks no overlapping dates or
            // rate ranges.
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
        /// <param name="model">TaxRateType オブジェクト</param>
        /// <param name="con">SQLite 接続</param>
        /// <param name="tran">SQLite トランザクション</param>
        public int ExecuteUpdate(TaxRateType model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // OrderNo comes from the model here, unlike LayoutTemplateInfo, so the caller chooses
            // the order.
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
        /// <param name="model">TaxRateType オブジェクト</param>
        /// <param name="con">SQLite 接続</param>
        /// <param name="tran">SQLite トランザクション</param>
        public int ExecuteDelete(TaxRateType model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // Only the ID is used to find the row; the other values of the model do not affect the
            // DELETE.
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
        /// <param name="model">TaxRateType オブジェクト</param>
        private static void AddPrametersWithValue(SQLiteCommand command, TaxRateType model)
        {
            //ID 値をセットします
            command.Parameters.AddWithValueNullConv("@ID", model.ID);
            // Nullable values on the model become NULL in the table through AddWithValueNullConv.
            command.Parameters.AddWithValueNullConv("@TaxRate", model.TaxRate);
            command.Parameters.AddWithValueNullConv("@OrderNo", model.OrderNo);
            command.Parameters.AddWithValueNullConv("@Visibility", model.Visibility);
            command.Parameters.AddWithValueNullConv("@TaxTypeID", model.TaxTypeID);
            command.Parameters.AddWithValueNullConv("@FromDate", model.FromDate);
        }

        #endregion
    }
}
