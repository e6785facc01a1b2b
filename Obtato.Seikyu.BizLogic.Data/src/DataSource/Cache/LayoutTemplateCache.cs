/*
 * Keeps layouts in memory, keyed by their ID, behind one private lock so that clearing, removing,
 * reading and storing can be called from several threads. Set and Remove accept any object and
 * quietly ignore values that are not LayoutBase.
 */
using System;
using System.Collections.Generic;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.Cache
{
    /// <summary>
    /// テンプレートのキャッシュ
    /// </summary>
    public class LayoutTemplateCache : IKeyValueDataCache
    {
        /// <summary>
        /// 辞書
        /// </summary>
        private readonly Dictionary<Guid, LayoutBase> _dic = new Dictionary<Guid, LayoutBase>();

        /// <summary>
        /// 排他制御用オブジェクト
        /// </summary>
        private readonly object _lockObject = new object();


        #region IKeyValueDataCache メンバ



        /// <summary>
        /// キャッシュを全て削除します。
        /// </summary>
        public void Clear()
        {
            lock (_lockObject)
            {
                _dic.Clear();
            }
        }



        /// <summary>
        /// 指定したオブジェクトを削除します。
        /// </summary>
        /// <param name="obj">削除するオブジェクト</param>
        public void Remove(object obj)
        {
            lock (_lockObject)
            {
                // An object of another type is not an error; the call simply does nothing.
                var layout = obj as LayoutBase;
                if (layout != null)
                {
                    _dic.Remove(layout.ID);
                }
            }
        }



        /// <summary>
        /// 指定したキーの値を取得します。
        /// </summary>
        /// <param name="id">オブジェクトのID</param>
        /// <param name="val">取得したオブジェクト</param>
        /// <returns>操作に成功したらTrue、失敗したらFalse</returns>
        public bool TryGetValue(Guid id, out object val)
        {
            lock (_lockObject)
            {
                LayoutBase template;
                var result = _dic.TryGetValue(id, out template);
                // On a miss the dictionary leaves template as null, so val comes back null
                // together with false.
                val = template;
                return result;
            }
        }



        /// <summary>
        /// 指定されたテンプレを登録します
        /// </summary>
        /// <param name="obj">登録するテンプレート</param>
        public void Set(object obj)
        {
            lock (_lockObject)
            {
                var layout = obj as LayoutBase;
                if (layout != null)
                {
                    // The indexer is used instead of Add, so storing a layout whose ID is already
                    // cached replaces the old entry instead of throwing.
                    _dic[layout.ID] = layout;
                }
            }
        }


        
        #endregion
    }
}
