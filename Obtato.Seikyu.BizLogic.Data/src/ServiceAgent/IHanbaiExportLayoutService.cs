using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// テンプレートサービスインターフェース
    /// </summary>
    public interface IHanbaiExportLayoutService
    {
        /// <summary>
        /// シリアライズ処理
        /// </summary>
        /// <param name="directory">テンプレートファイル格納先ディレクトリ</param>
        /// <param name="model">テンプレート情報</param>
        void Serialize(string directory, HanbaiExportLayoutInfo model);

        /// <summary>
        /// デシリアライズ処理
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <returns>テンプレートレイアウト情報</returns>
        HanbaiExportLayoutInfo Deserialize(string fileName);
    }
}
