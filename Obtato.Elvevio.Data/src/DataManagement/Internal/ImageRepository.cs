using System.IO;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataManagement.Internal
{
	/// 画像情報リポジトリです。
    class ImageRepository : OneFileRepository<ImageInfo>, IImageRepository
    {
        //------------------------------------------------------------------------------
        // プロパティ                                                                   
        //------------------------------------------------------------------------------

        /// データファイルパスを取得します。
        protected override string FilePath { get { return Path.Combine(ElvevioEnvironment.CurrentRootPath, @"Image\Images.dat"); } }



    }
}
