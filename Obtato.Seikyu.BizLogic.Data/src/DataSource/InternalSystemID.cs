/*
 * Holds a fixed GUID that the database uses internally for the version entry; it keys stored data,
 * so its value must not change.
 */
using System;

namespace Obtato.Seikyu.BizLogic.Data.DataSource
{
    /// <summary>
    /// SeikyuForm内部（データベース）で使用されるシステムIDの定義
    /// </summary>
    internal static class InternalSystemID
    {
        public static readonly Guid SeikyuVersionID = new Guid("{18613474-A860-494D-B417-473EFA22DA58}");
    }
}
