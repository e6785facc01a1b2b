/*
 * Contract for a loader that takes no arguments and returns its whole result as a Maybe-wrapped
 * list.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Data.AOP;

namespace Obtato.Elvevio.Data.DataAccess.Linq
{
    /// <summary>
    /// 中身を解析し、選択的に読み込むインターフェース。
    /// 
    /// その時点で読み込めない場合、体裁をなさない要素を分別ものリストから削除すべし。
    /// エラーが発生したもののみリストから外し、あとは無反応で返却すべし(データとして使う側でそれを検知しないはず)。
    /// 
    /// 返却値がNullになるケースは、基本的にない。
    /// </summary>
    public interface ISimpleLoader<T>
    {
        Maybe<List<T>> Load();
    }
}
