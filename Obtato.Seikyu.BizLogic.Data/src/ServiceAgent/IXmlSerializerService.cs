using System.Xml.Serialization;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// XMLファイルのシリアライズ/デシリアライズを行うサービスのインターフェース
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IXmlSerializerService<T>
    {
        /// <summary>
        /// 指定されたモデルをXMLファイルとして保存する。
        /// 頻繁に呼び出さないこと。
        /// </summary>
        /// <param name="fileName">ファイルのパス名</param>
        /// <param name="model">モデル</param>
        void Serialize(string fileName, T model);

        /// <summary>
        /// 指定したパス上で保存されているXMLファイルを翻訳する。
        /// </summary>
        /// <param name="fileName">ファイルのパス名</param>
        /// <returns>XMLファイルを型に変換した値</returns>
        T Deserialize(string fileName);
    }
}
