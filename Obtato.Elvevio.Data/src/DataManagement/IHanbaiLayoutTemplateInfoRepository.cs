/*
 * Returns HanbaiLayoutTemplateInfo lists. GetList and GetOldLayoutList take an old-layout flag,
 * and the other two return new-layout templates and new-layouter user layouts.
 */
using System.Collections.Generic;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataManagement
{
    public interface IHanbaiLayoutTemplateInfoRepository
    {
        List<HanbaiLayoutTemplateInfo> GetList(bool isNeedOldLayout);

        List<HanbaiLayoutTemplateInfo> GetNewLayoutTemplateList();
        List<HanbaiLayoutTemplateInfo> GetOldLayoutList(bool isNeedOldLayout);
        List<HanbaiLayoutTemplateInfo> GetNewLayouterUserLayoutList();
    }
}
