namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// 「注文書兼送り状」を起動する
    /// </summary>
    public interface IAtenaService
    {
        /// <summary>
        /// 注文書兼送り状を起動し請求書の出力を行う
        /// </summary>
        /// <param name="addressFilePath">データを連携する宛先tsvファイルのパス</param>
        /// <param name="invoiceFilePath">データを連携する明細tsvファイルのパス</param>
        void RunInvoice(string addressFilePath, string invoiceFilePath);

        /// <summary>
        /// 注文書兼送り状を起動し宛先録を開く
        /// ※ベーシック版には実装がないので注意
        /// </summary>
        /// <param name="addressFilePath">データを連携する宛先tsvファイルのパス</param>
        void RunAddressBook(string addressFilePath);
    }
}
