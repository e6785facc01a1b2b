/*
 * LayoutTemplateInfo repository with FormType lookups that return either the first match or the
 * whole list, each wrapped in Maybe.
 */
using System.Collections.Generic;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataManagement
{
    public interface ILayoutTemplateInfoRepository : IElvevioRepository<LayoutTemplateInfo>
    {
        /// <summary>
        /// フォームタイプに対応するレイアウトを取り出す。
        /// 一件もなかった場合、相当する初期レイアウトを作成して返す。
        /// </summary>
        Maybe<LayoutTemplateInfo> GetFirstByFormTypeOrInitializeIfNotExist(FormType formType);
        Maybe<List<LayoutTemplateInfo>> GetListByFormTypeOrInitializeIfNotExist(FormType formType);
    }
}
