/*
 * Classifies a database file path into one error kind by running checks in a fixed order and
 * returning at the first one that fails.
 */
using System.Windows;
using Unity;
using Obtato.Seikyu.BizLogic.Data.DataSource;
using Obtato.Seikyu.BizLogic.Data.ServiceAgent;
using Obtato.Seikyu.BizLogic.DI;

namespace Obtato.Seikyu.BizLogic.Data
{
    public class EnterpriseDataFile
    {
        /// <summary>
        /// Failure kinds reported by GetErrorType; NoError is -1 so it stays apart from the
        /// numbered failures 1 to 4.
        /// </summary>
        public enum ErrorType
        {
            /// <summary> 存在しない </summary>
            NotExist = 1,
            /// <summary> 読み取り専用のファイル </summary>
            IsReadOnly = 2,
            /// <summary> ファイルの利用不可 </summary>
            DBAccess = 3,
            /// <summary> すでに共有中 </summary>
            DBSharedAccess = 4,

            NoError = -1
        }

        public static ErrorType GetErrorType(string dataSource)
        {
            IFileSystemService fileSystemService = UnitySingleton.Container.Resolve<IFileSystemService>();

            // 存在しない
            if (!fileSystemService.FileExists(dataSource))
            {
                return ErrorType.NotExist;
            }

            // 読み取り専用のファイル
            if (fileSystemService.FileIsReadOnly(dataSource))
            {
                return ErrorType.IsReadOnly;
            }

            // すでに共有中
            if (DataBaseEngine.ConfirmExistenceOfAnotherUserAccessingDB(dataSource))
            {
                return ErrorType.DBSharedAccess;
            }

            // ファイルの利用不可
            if (!DataBaseEngine.CanOpenDatabase(dataSource))
            {
                return ErrorType.DBAccess;
            }

            return ErrorType.NoError;
        }

    }
}
