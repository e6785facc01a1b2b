/*
 * Holds a login flag and access token in one mutable object, exposing each through its own
 * interface.
 */
namespace Obtato.MessageCenter.Plugin
{
    /// <summary>
    /// メッセンジャー共通情報
    /// </summary>
    public class PapCommonInfo : IAccessToken, ILogin
    {
        /// <summary>
        /// Stores both arguments unchecked; a null token is kept as is.
        /// </summary>
        public PapCommonInfo(bool login, string accesstoken)
        {
            Login = login;
            AccessToken = accesstoken;
        }

        public bool Login { get; set; }

        public string AccessToken
        {
            get; set;
        }
    }

    public interface IAccessToken
    {
        string AccessToken { get; set; }
    }

    public interface ILogin
    {
        bool Login { get; set; }
    }
}
