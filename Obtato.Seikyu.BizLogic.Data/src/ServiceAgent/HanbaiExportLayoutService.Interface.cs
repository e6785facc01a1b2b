using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// Saves and loads export layout settings to a file path; Deserialize reads back what Serialize
    /// wrote.
    /// </summary>
    public interface IHanbaiExportLayoutService
    {
        /// <summary>
        /// マイフォーマットに保存する
        /// </summary>
        /// <param name="fileName">設定ファイルのパス名</param>
        /// <param name="model">保存する値</param>
        void Serialize(string fileName, HanbaiExportLayoutInfo model);

        /// <summary>
        /// マイフォーマットの設定ファイルを取得する
        /// </summary>
        /// <param name="fileName">設定ファイルのパス名</param>
        /// <returns>マイフォーマットの設定</returns>
        HanbaiExportLayoutInfo Deserialize(string fileName);
    }
}
