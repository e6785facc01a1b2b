using System;

namespace Obtato.Seikyu.BizLogic.Data
{
    /// <summary>
    /// Contract for reversible string encryption; any text passed through Encrypt must come back
    /// unchanged from Decrypt.
    /// </summary>
    public interface IEncryptionManager
    {
        /// <summary>
        /// 引数で指定された文字列を暗号化します。
        /// </summary>
        /// <param name="text">暗号化したい文字列</param>
        /// <returns>引数で指定された暗号化文字列</returns>
        string Encrypt(string text);

        /// <summary>
        /// 引数で指定された文字列を復号化します。
        /// </summary>
        /// <param name="text">復号化したい文字列</param>
        /// <returns>引数で指定された復号化文字列</returns>
        string Decrypt(string text);

        /// <summary>
        /// データフォルダにパスワードの入力が必要か確認します
        /// </summary>
        /// <param name="targetDataDirectory"></param>
        /// <returns>データフォルダのパスワード入力必要無し：False、入力必要ありTrue</returns>
        [Obsolete("11 のみで使用する。13 以降は、DBの[設定]のパスワードで確認してください。")]
        bool IsNecessaryPassword(string targetDataDirectory);

        /// <summary>
        /// 暗号化したパスワードの整合性をチェックします。
        /// </summary>
        /// <param name="password">入力されたパスワード(平文)</param>
        /// <param name="targetDataDirectory"></param>
        /// <returns>パスワードが正しければTrue</returns>
        [Obsolete("11 のみで使用する。13 以降は、DBの[設定]のパスワードを復号化して比較してください。")]
        bool IsSuccessful(string password, string targetDataDirectory);

        
    }
}
