namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// 旧バージョンについての情報が格納されているレジストリを操作する処理群
    /// </summary>
    public interface ISeikyuOldVersionRegistryService
    {
        /// <summary>
        /// 11.0のワーク用データフォルダを取得。
        /// </summary>
        /// <returns>11.0のワーク用データフォルダ(存在しなければnull)</returns>
        string Get11SettingWorkDirectory();


        /// <summary>
        /// 11.0の現在開いているデータフォルダを取得。
        /// </summary>
        /// <returns>存在すれば11時代で使われたデータフォルダの設定値、無ければ空文字を返却</returns>
        string Get11SettingCurrentData();

        /// <summary>
        /// 11.0の現在開いているデータフォルダを取得。
        /// </summary>
        /// <param name="val">存在すれば11時代で使われたデータフォルダの設定値</param>
        /// <returns>存在すれば11時代で使われたデータフォルダの設定値が格納される</returns>
        bool TryGet11SettingCurrentData(out string val);

        /// <summary>
        /// 13.0のデータフォルダを取得。
        /// </summary>
        /// <returns>存在すれば13時代で使われたデータフォルダの設定値、無ければ空文字を返却</returns>
        string Get13DataFolder();

        /// <summary>
        /// 13.0のデータソースを取得。
        /// </summary>
        /// <returns>存在すれば13時代で使われたデータソースの設定値、無ければ空文字を返却</returns>
        string Get13DataDataSource();

        /// <summary>
        /// 14.0のデータフォルダを取得。
        /// </summary>
        /// <returns></returns>
        string Get14DataFolder();

        /// <summary>
        /// 14.0のデータソースを取得。
        /// </summary>
        /// <returns></returns>
        string Get14DataDataSource();

        /// <summary>
        /// 15.0のデータフォルダを取得。
        /// </summary>
        /// <returns></returns>
        string Get15DataFolder();

        /// <summary>
        /// 15.0のデータソースを取得。
        /// </summary>
        /// <returns></returns>
        string Get15DataDataSource();

        /// <summary>
        /// 16.0のデータフォルダを取得。
        /// </summary>
        /// <returns></returns>
        string Get16DataFolder();

        /// <summary>
        /// 16.0のデータソースを取得。
        /// </summary>
        /// <returns></returns>
        string Get16DataDataSource();

        /// <summary>
        /// 17.0のデータフォルダを取得。
        /// </summary>
        /// <returns></returns>
        string Get17DataFolder();

        /// <summary>
        /// 17.0のデータソースを取得。
        /// </summary>
        /// <returns></returns>
        string Get17DataDataSource();

        /// <summary>
        /// 18.0のデータフォルダを取得。
        /// </summary>
        /// <returns></returns>
        string Get18DataFolder();

        /// <summary>
        /// 18.0のデータソースを取得。
        /// </summary>
        /// <returns></returns>
        string Get18DataDataSource();

        /// <summary>
        /// 19.0のデータフォルダを取得。
        /// </summary>
        /// <returns></returns>
        string Get19DataFolder();

        /// <summary>
        /// 19.0のデータソースを取得。
        /// </summary>
        /// <returns></returns>
        string Get19DataDataSource();

        /// <summary>
        /// 20.0のデータフォルダを取得。
        /// </summary>
        /// <returns></returns>
        string Get20DataFolder();

        /// <summary>
        /// 20.0のデータソースを取得。
        /// </summary>
        /// <returns></returns>
        string Get20DataDataSource();

        /// <summary>
        /// 21.0のデータフォルダを取得。
        /// </summary>
        /// <returns></returns>
        string Get21DataFolder();

        /// <summary>
        /// 21.0のデータソースを取得。
        /// </summary>
        /// <returns></returns>
        string Get21DataDataSource();

        /// <summary>
        /// 22.0のデータフォルダを取得。
        /// </summary>
        /// <returns></returns>
        string Get22DataFolder();

        /// <summary>
        /// 22.0のデータソースを取得。
        /// </summary>
        /// <returns></returns>
        string Get22DataDataSource();

        /// <summary>
        /// 23.0のデータフォルダを取得。
        /// </summary>
        /// <returns></returns>
        string Get23DataFolder();

        /// <summary>
        /// 23.0のデータソースを取得。
        /// </summary>
        /// <returns></returns>
        string Get23DataDataSource();

        /// <summary>
        /// 24.0のデータフォルダを取得。
        /// </summary>
        /// <returns></returns>
        string Get24DataFolder();

        /// <summary>
        /// 24.0のデータソースを取得。
        /// </summary>
        /// <returns></returns>
        string Get24DataDataSource();

        /// <summary>
        /// 25.0のデータフォルダを取得。
        /// </summary>
        /// <returns></returns>
        string Get25DataFolder();

        /// <summary>
        /// 25.0のデータソースを取得。
        /// </summary>
        /// <returns></returns>
        string Get25DataDataSource();

        /// <summary>
        /// 26.0のデータフォルダを取得。
        /// </summary>
        /// <returns></returns>
        string Get26DataFolder();

        /// <summary>
        /// 26.0のデータソースを取得。
        /// </summary>
        /// <returns></returns>
        string Get26DataDataSource();
    }
}
