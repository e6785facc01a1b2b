using System.IO;
using Obtato.Elvevio.Data.DataAccess.Parser;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataManagement.Internal
{
	/// レイアウトテンプレートリポジトリです。
    class LayoutTemplateRepository : LayoutTemplateRepositoryBase, ILayoutTemplateRepository
    {
        //------------------------------------------------------------------------------
        // プロパティ                                                                   
        //------------------------------------------------------------------------------
        protected override string DirectoryPath{get { return Path.Combine(Path.GetTempPath(), Obtato.Elvevio.Data.Properties.Resources.Folder_TempLayoutTemplate); } }


    }
}
