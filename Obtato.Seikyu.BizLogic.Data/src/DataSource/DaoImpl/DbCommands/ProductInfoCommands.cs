/*
 * Runs parameterized insert, update and delete statements for the ProductInfo table on the
 * caller's connection and transaction, and returns the affected row count. Every statement binds
 * the same full parameter set built from the model. Unlike the layout template commands, OrderNo
 * is taken from the model on both insert and update rather than computed. Null code, name and memo
 * strings are stored as empty strings, and other null values as NULL.
 */
using System.Data.SQLite;
using Obtato.Seikyu.BizLogic.Data.DataSource.Core;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands
{
    /// <summary>
    /// ProductInfo テーブル 操作 Commands クラス
    /// </summary>
    public class ProductInfoCommands : ICudCommands<ProductInfo>
    {
        #region コマンド SQL

        /// <summary>
        /// ProductInfo テーブルへの Create 文
        /// </summary>
        private const string INSERT_COMMAND_TEXT =
            @"
INSERT INTO ProductInfo (
                      ID,
                      ProductCode,
                      ProductName,
                      EachWithTax,
                      EachWithoutTax,
                      TaxTypeID,
                      Memo,
                      OrderNo)
              VALUES (
                      @ID,
                      @ProductCode,
                      @ProductName,
                      @EachWithTax,
                      @EachWithoutTax,
                      @TaxTypeID,
                      @Memo,
                      @OrderNo)
";

        /// <summary>
        /// ProductInfo テーブルへの Update 文
        /// </summary>
        private const string UPDATE_COMMAND_TEXT =
            @"
UPDATE ProductInfo
   SET ProductCode = @ProductCode,
   ProductName = @ProductName,
   EachWithTax = @EachWithTax,
   EachWithoutTax = @EachWithoutTax,
   TaxTypeID = @TaxTypeID,
   Memo = @Memo,
   OrderNo = @OrderNo
 WHERE ID = @ID
";

        /// <summary>
        /// ProductInfo テーブルへの Delete 文
        /// </summary>
        private const string DELETE_COMMAND_TEXT =
            @"
DELETE FROM ProductInfo WHERE ID = @ID
";

        #endregion

        #region ICudCommands のメンバ

        /// <summary>
        /// Create コマンドを実行します。
        /// </summary>
        /// <param name="model">ProductInfo オブジェクト</param>
        /// <param name="con">SQLite 接続</param>
        /// <param name="tran">SQLite トランザクション</param>
        public int ExecuteInsert(ProductInfo model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // The model's OrderNo is stored exactly as given, so callers decide the ordering;
            // nothing here keeps it unique.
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
        /// <param name="model">ProductInfo オブジェクト</param>
        /// <param name="con">SQLite 接続</param>
        /// <param name="tran">SQLite トランザクション</param>
        public int ExecuteUpdate(ProductInfo model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // Every column except ID is overwritten from the model, so a partly filled model
            // clears fields; for example, a null Memo becomes an empty string. Returns 0 when no
            // row has this ID.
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
        /// <param name="model">ProductInfo オブジェクト</param>
        /// <param name="con">SQLite 接続</param>
        /// <param name="tran">SQLite トランザクション</param>
        public int ExecuteDelete(ProductInfo model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // The row is chosen by ID alone; the delete text ignores the other bound values, and 0
            // comes back when nothing matched.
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
        /// <param name="model">ProductInfo オブジェクト</param>
        private static void AddPrametersWithValue(SQLiteCommand command, ProductInfo model)
        {
            //ID 値をセットします
            command.Parameters.AddWithValueNullConv("@ID", model.ID);
            // Code, name and memo fall back to empty strings, so this class never writes NULL to
            // these columns.
            command.Parameters.AddWithValueNullConv("@ProductCode", model.ProductCode is null ? string.Empty : model.ProductCode);
            command.Parameters.AddWithValueNullConv("@ProductName", model.ProductName is null ? string.Empty : model.ProductName);
            // EachWithTax and EachWithoutTax are stored as given; neither is computed from the
            // other here.
            command.Parameters.AddWithValueNullConv("@EachWithTax", model.EachWithTax);
            command.Parameters.AddWithValueNullConv("@EachWithoutTax", model.EachWithoutTax);
            command.Parameters.AddWithValueNullConv("@TaxTypeID", model.TaxTypeID);
            command.Parameters.AddWithValueNullConv("@Memo", model.Memo is null ? string.Empty : model.Memo);
            command.Parameters.AddWithValueNullConv("@OrderNo", model.OrderNo);
        }

        #endregion
    }
}
