namespace Obtato.Elvevio.Data
{
    /// <summary>
    /// 画像ファイルが存在しない場合に送出する例外
    /// </summary>
    public class NoImageFileException : DataException
    {
        /// <summary>
        /// <see cref="NoImageFileException"/>を初期化します。
        /// </summary>
        public NoImageFileException() { }
    }
}
