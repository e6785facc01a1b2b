namespace Obtato.Seikyu.BizLogic.Data.DataSource.Core
{
    /// <summary>
    /// データアクセスでエラーが発生したときに表示する通知メッセージをユーザーに表示します。
    /// </summary>
    public interface IDataAccessErrorMessage
    {
        /// <summary>
        /// データアクセスでエラーが発生したときに表示する通知メッセージをユーザーに表示します。
        /// </summary>
        void Show();
    }
}
