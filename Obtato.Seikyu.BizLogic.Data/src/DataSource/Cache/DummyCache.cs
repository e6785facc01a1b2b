/*
 * Implements the cache interface without storing anything: Clear, Remove and Set do nothing, and
 * TryGetValue always reports a miss with a null value.
 */
using System;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.Cache
{
    /// <summary>
    /// Mock キャッシュ 処理
    /// </summary>
    public class DummyCache : IKeyValueDataCache
    {
        public void Clear()
        {
        }

        public void Remove(object obj)
        {
        }

        public bool TryGetValue(Guid id, out object val)
        {
            val = null;
            return false;
        }
        public void Set(object obj)
        {
        }
    }
}
