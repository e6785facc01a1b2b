/*
 * A process-wide holder for an access token and a user ID, reached through the lazily created
 * Instance. The private constructor leaves Instance as the only way to get an object. Values set
 * by one caller are seen by every later reader until someone overwrites them.
 */
using Obtato.Invoice.Proxy.Interface;

namespace Obtato.Invoice.Proxy.DataDef.Classes
{
    /// <summary>
    ///     <para>請求書受領設定に使用する</para>
    /// ユーザー・アクセス権取得クラス　Singleton
    /// </summary>
    public class UserInfoCheckAuth : IUserInfoCheckAuth
    {
        #region "Singletonインスタンス"

        // Singletonインスタンス
        private static UserInfoCheckAuth _instance;
        /// <summary>
        /// Instanceを取得し初期化する
        /// </summary>
        /// <returns>UserInfoCheckAuth初期化インスタンス</returns>
        public static UserInfoCheckAuth Instance
        {
            get
            {
                // The first read creates the instance with both properties null, and later reads
                // return that same object.
                if (_instance == null)
                {
                    _instance = new UserInfoCheckAuth();
                }

                return _instance;
            }

        }
        #endregion 

        #region "初期化　インスタンス化防止"

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private UserInfoCheckAuth()
        {

        }

        #endregion

        #region "プロパティ"

        /// <summary>
        /// アクセストークン
        /// </summary>
        public string AccessToken { get; set; }

        /// <summary>
        /// ユーザID
        /// </summary>
        public string UserId { get; set; }
        #endregion
    }
}
