/*
 * Declares the access token and user ID as read-write properties.
 */
namespace Obtato.Invoice.Proxy.Interface
{
    /// <summary>
    /// UserInfoAPIを利用時に必要な認証情報を定義するインターフェイス
    /// </summary>
    interface IUserInfoCheckAuth
    {
        string AccessToken { get; set; }
        string UserId { get; set; }
    }
}
