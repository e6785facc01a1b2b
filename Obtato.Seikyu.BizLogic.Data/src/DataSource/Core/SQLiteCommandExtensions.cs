using System;
using System.Data.SQLite;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.Core
{
    /// <summary>
    /// SQLiteCommand ヘルパー メソッドを定義します。
    /// </summary>
    public static class SQLiteCommandExtensions
    {
        /// <summary>
        /// クエリのパラメータの値を追加する拡張メソッドです
        /// </summary>
        /// <param name="parameters">SQLiteParameterCollection</param>
        /// <param name="parameterName">パラメータ名</param>
        /// <param name="val">値</param>
        public static void AddWithValueNullConv(this SQLiteParameterCollection parameters, string parameterName, object val)
        {
            // A null is swapped for DBNull.Value so that SQLite receives NULL for the parameter.
            parameters.AddWithValue(parameterName, val ?? DBNull.Value);
        }
    }
}
