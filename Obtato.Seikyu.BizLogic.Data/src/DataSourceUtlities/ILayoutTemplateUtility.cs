using System;
using Obtato.Seikyu.BizLogic.Data.DataSource;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSourceUtlities
{
    /// <summary>
    /// ひな形レイアウト情報用のLayoutBase情報のインターフェース
    /// </summary>
    public interface ILayoutTemplateUtility
    {
        /// <summary>
        /// ひな形 レイアウト情報のカバレージのみ削除するメソッド
        /// </summary>
        /// <param name="layoutId">LayoutのGUID</param>
        /// <param name="daoFactory">DBアクセス用のファクトリ</param>
        void DeleteLayoutTemplateOnly(Guid layoutId, IDaoFactory daoFactory);

        /// <summary>
        /// ひな形 レイアウト情報の削除を行うメソッド
        /// カバレージと項目情報を削除する
        /// </summary>
        /// <param name="layoutId">LayoutのGUID</param>
        /// <param name="daoFactory">DBアクセス用のファクトリ</param>
        void DeleteLayoutTemplate(Guid layoutId, IDaoFactory daoFactory);

        /// <summary>
        /// ひな形 レイアウト情報 をアップデートする
        /// カバレージと項目情報の更新を行う
        /// </summary>
        /// <param name="oldEntity">更新前レイアウト情報</param>
        /// <param name="newEntity">更新後レイアウト情報</param>
        /// <param name="daoFactory">DBアクセス用のファクトリ</param>
        void UpdateLayoutTemplate(LayoutBase oldEntity, LayoutBase newEntity, IDaoFactory daoFactory);
    }
}
