using System;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.Cache
{
    /// <summary>
    /// Cache for models held in the key-value table, keyed by Guid; Set and Remove take the model
    /// itself, not its key.
    /// </summary>
    public interface IKeyValueDataCache
    {
        /// <summary>
        /// キーバリューテーブルからキャッシュしたモデルをクリアする
        /// </summary>
        void Clear();

        /// <summary>
        /// キーバリューテーブルからキャッシュしたモデルを削除する
        /// </summary>
        /// <param name="obj"></param>
        void Remove(object obj);

        /// <summary>
        /// 指定したIDのキーバリューテーブルがキャッシュしたモデルを取得
        /// </summary>
        /// <param name="id"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        bool TryGetValue(Guid id, out object val);

        /// <summary>
        /// Modelの値を設定する
        /// </summary>
        /// <param name="obj"></param>
        void Set(object obj);
    }
}
