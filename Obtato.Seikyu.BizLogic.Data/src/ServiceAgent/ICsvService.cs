namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// CSVに対する入出力を行うサービスのインターフェース
    /// </summary>
    public interface ICsvService
    {
        /// <summary>
        /// 商品単位一括更新用のCSVファイルを作成する
        /// </summary>
        /// <param name="filePath">CSVファイルの出力先ファイルパス</param>
        /// <param name="productList">商品一覧</param>
        void OutputProductUnitUpdateCsv(string filePath, System.Collections.Generic.IList<Model.Product> productList);

        /// <summary>
        /// 顧客一覧のCSVファイルを作成する
        /// </summary>
        /// <param name="filePath">CSVファイルの出力先ファイルパス</param>
        /// <param name="customerList">顧客一覧</param>
        void OutputCustomerCsv(string filePath, System.Collections.Generic.IList<Model.Customer> customerList);

        /// <summary>
        /// Writes one CSV at filePath from the form DTO list; the caller chooses the destination
        /// path.
        /// </summary>
        void OutputFormCsv(string filePath, System.Collections.Generic.IList<CsvService.FormCsvDto> formCsvDtoList);
    }
}
