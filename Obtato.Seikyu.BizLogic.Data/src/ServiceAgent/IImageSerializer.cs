using System.IO;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// Image型の画像データをユーザー側に渡す
    /// </summary>
    public interface IImageSerializer
    {
        /// <summary>
        ///指定されたパスに画像データを元にPng画像を作成し、作された画像のパスを返す。
        /// </summary>
        /// <param name="fileName">作成する元にするImage型の画像データのパス</param>
        /// <param name="action">指定されたパスに画像データを元にPng画像を作成し、作された画像のパスを返す</param>
        /// <returns></returns>
        string Serialize(string fileName, System.Action<Stream> action);
    }
}
