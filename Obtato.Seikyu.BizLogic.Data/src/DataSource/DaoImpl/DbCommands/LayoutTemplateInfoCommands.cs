/*
 * Builds and runs parameterized insert, update and delete statements for the LayoutTemplateInfo
 * table on the connection and transaction the caller supplies, and returns the affected row count.
 * Insert first reads the table's highest OrderNo in the same transaction and stores one more than
 * it, so each new row goes to the end. Update and delete bind the same parameter set, but update
 * never changes OrderNo and delete matches on ID only. A null LayoutName is stored as an empty
 * string rather than NULL.
 */
using System;
using System.Data.SQLite;
using System.Windows;
using Obtato.Seikyu.BizLogic.Data.DataSource.Core;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.DaoImpl.DbCommands
{
    /// <summary>
    /// LayoutTemplateInfo テーブル 操作 Commands クラス
    /// </summary>
    public class LayoutTemplateInfoCommands : ICudCommands<LayoutTemplateInfo>
    {
        #region コマンド SQL

        /// <summary>
        /// LayoutTemplateInfo テーブルへの Create 文
        /// </summary>
        private const string INSERT_COMMAND_TEXT =
            @"
INSERT INTO LayoutTemplateInfo (ID,
                      OrderNo,
                      FormType,
                      LayoutName,
                      CanChange,
                      ImageID,
                      UsuallyUse,
                      Visibility,
                      LayoutModifiedDate,
                      Deleted)
              VALUES (@ID,
                      @OrderNo,
                      @FormType,
                      @LayoutName,
                      @CanChange,
                      @ImageID,
                      @UsuallyUse,
                      @Visibility,
                      @LayoutModifiedDate,
                      @Deleted)
";

        /// <summary>
        /// LayoutTemplateInfo テーブルへの Update 文
        /// </summary>
        private const string UPDATE_COMMAND_TEXT =
            @"
UPDATE LayoutTemplateInfo
   SET FormType = @FormType,
   LayoutName = @LayoutName,
   CanChange = @CanChange,
   ImageID = @ImageID,
   UsuallyUse = @UsuallyUse,
   Visibility = @Visibility,
   LayoutModifiedDate = @LayoutModifiedDate,
   Deleted = @Deleted
 WHERE ID = @ID
";

        /// <summary>
        /// LayoutTemplateInfo テーブルへの Delete 文
        /// </summary>
        private const string DELETE_COMMAND_TEXT =
            @"
DELETE FROM LayoutTemplateInfo WHERE ID = @ID
";

        /// <summary>
        ///  LayoutTemplateInfo テーブルの OrderNo カラム での Max 取得 文
        /// </summary>
        private const string SELECT_MAX_ORDERNO_TEXT =
            "SELECT MAX(OrderNo) FROM LayoutTemplateInfo";

        #endregion

        #region ICudCommands のメンバ

        /// <summary>
        /// Create コマンドを実行します。
        /// </summary>
        /// <param name="model">LayoutTemplateInfo オブジェクト</param>
        /// <param name="con">SQLite 接続</param>
        /// <param name="tran">SQLite トランザクション</param>
        public int ExecuteInsert(LayoutTemplateInfo model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // OrderNo を設定
            var newOrderNo = GetNewOrderNo(con, tran);

            // The maximum is read and the row is inserted as two statements on the same
            // transaction, so they see each other's work and commit or roll back together.
            using (var command = new SQLiteCommand(INSERT_COMMAND_TEXT, con, tran))
            {
                // パラメータにモデルからの値をセット
                AddPrametersWithValue(command, model, newOrderNo);

                // Insert 文を実行し、実行結果を返す
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Update コマンドを実行します。
        /// </summary>
        /// <param name="model">LayoutTemplateInfo オブジェクト</param>
        /// <param name="con">SQLite 接続</param>
        /// <param name="tran">SQLite トランザクション</param>
        public int ExecuteUpdate(LayoutTemplateInfo model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // The update text does not set OrderNo, so an existing row keeps its position whatever
            // the model holds.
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
        /// <param name="model">LayoutTemplateInfo オブジェクト</param>
        /// <param name="con">SQLite 接続</param>
        /// <param name="tran">SQLite トランザクション</param>
        public int ExecuteDelete(LayoutTemplateInfo model, SQLiteConnection con, SQLiteTransaction tran)
        {
            // Only @ID is referenced by the delete text, so the other bound values do not affect
            // which row is removed; 0 is returned when no row matches.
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
        /// <param name="model">LayoutTemplateInfo オブジェクト</param>
        private static void AddPrametersWithValue(SQLiteCommand command, LayoutTemplateInfo model, int OrderNo = default)
        {
            //ID 値をセットします
            command.Parameters.AddWithValueNullConv("@ID", model.ID);
            // On insert this is the value from GetNewOrderNo; update and delete pass no value and
            // bind the default 0.
            command.Parameters.AddWithValueNullConv("@OrderNo", OrderNo);
            command.Parameters.AddWithValueNullConv("@FormType", model.FormType);
            // A null name is stored as an empty string, while other null values become DBNull
            // through AddWithValueNullConv.
            command.Parameters.AddWithValueNullConv("@LayoutName", model.LayoutName is null ? string.Empty : model.LayoutName);
            command.Parameters.AddWithValueNullConv("@CanChange", model.CanChange);
            command.Parameters.AddWithValueNullConv("@ImageID", model.ImageID);
            command.Parameters.AddWithValueNullConv("@UsuallyUse", model.UsuallyUse);
            command.Parameters.AddWithValueNullConv("@Visibility", model.Visibility);
            // The modified date is stored as the model holds it on both insert and update; it is
            // not stamped here.
            command.Parameters.AddWithValueNullConv("@LayoutModifiedDate", model.LayoutModifiedDate);
            command.Parameters.AddWithValueNullConv("@Deleted", model.Deleted);
        }

        /// <summary>
        /// OrderNo  の Max 取得
        /// </summary>
        /// <param name="con">SQLite 接続</param>
        /// <param name="tran">SQLite トランザクション</param>
        private static int GetNewOrderNo(SQLiteConnection con, SQLiteTransaction tran)
        {
            using (var command = new SQLiteCommand(SELECT_MAX_ORDERNO_TEXT, con, tran))
            {
                // MAX over an empty table returns one row holding NULL, which arrives as DBNull.
                object val = command.ExecuteScalar();
                // DBNull is turned into null because Convert.ToInt32(null) returns 0, whereas
                // converting DBNull throws.
                val = Convert.IsDBNull(val) ? null : val;
                // Examples: an empty table gives 0 + 1 = 1, and a highest OrderNo of 7 gives 8.
                // Gaps left by deleted rows are not reused, and a stored maximum above
                // Int32.MaxValue makes the conversion throw OverflowException.
                return Convert.ToInt32(val) + 1;
            }
        }

        #endregion
    }
}
