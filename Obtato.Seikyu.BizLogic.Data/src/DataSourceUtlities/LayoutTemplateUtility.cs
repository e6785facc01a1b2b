/*
 * Decides whether a layout template is deleted or kept and flagged Deleted, depending on whether
 * any form, form template or form history still references it. Both public delete methods load the
 * layout's info row and return early if it is missing or not changeable; otherwise they fetch the
 * full layout and pass it to ExecuteDelete. DeleteLayoutTemplate also requires the Deleted flag.
 * An update overwrites an unused layout in place, but when the layout is in use it flags the old
 * one Deleted and creates the new one under a fresh ID, so existing references keep their original
 * layout.
 */
using System;
using System.Linq;
using Obtato.Seikyu.BizLogic.Data.DataSource;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSourceUtlities
{
    /// <summary>
    /// テンプレートの管理ヘルパー
    /// </summary>
    public class LayoutTemplateUtility : ILayoutTemplateUtility
    {
        #region ILayoutTemplateUtility メンバ

        /// <summary>
        /// 請求書、請求書テンプレート、請求書履歴を参照していないレイアウトだけを削除します
        /// </summary>
        /// <param name="layoutId">削除対象のレイアウトのID</param>
        /// <param name="daoFactory">データベース TXを考慮した場合は複数情報を編集することが多いため</param>
        public void DeleteLayoutTemplateOnly(Guid layoutId, IDaoFactory daoFactory)
        {
            var canOperationLayoutQuery = daoFactory.GetDao<ILayoutTemplateInfoDao>()
                                                    .GetQuery()
                                                    .Where(x => x.ID == layoutId)
                                                    .AsEnumerable()
                                                    .Take(1)
                                                    .FirstOrDefault();

            // Only CanChange is checked, so a layout without the Deleted flag still goes on to
            // ExecuteDelete; a missing info row makes the call a silent no-op.
            if (canOperationLayoutQuery == null || canOperationLayoutQuery.CanChange == false)
            {
                return;
            }

            // First is used here, so if the info row exists but the full layout row does not,
            // InvalidOperationException is thrown.
            var deleteLayoutQuery = daoFactory.GetDao<ILayoutTemplateDao>()
                                              .GetQuery()
                                              .Where(x => x.ID == layoutId)
                                              .AsEnumerable()
                                              .Take(1)
                                              .First();

            ExecuteDelete(deleteLayoutQuery, daoFactory);
        }


        /// <summary>
        /// 廃止予定レイアウトしか参照しないレイアウトを削除します
        /// </summary>
        /// <param name="layoutId">削除対象のレイアウトのID</param>
        /// <param name="daoFactory">データベース TXを考慮した場合は複数情報を編集することが多いため</param>
        public void DeleteLayoutTemplate(Guid layoutId, IDaoFactory daoFactory)
        {
            var canOperationLayoutQuery = daoFactory.GetDao<ILayoutTemplateInfoDao>()
                                                    .GetQuery()
                                                    .Where(x => x.ID == layoutId)
                                                    .AsEnumerable()
                                                    .Take(1)
                                                    .FirstOrDefault();

            // Example: with CanChange true and Deleted false this returns without change, whereas
            // DeleteLayoutTemplateOnly would go on and either delete the layout or flag it
            // Deleted.
            if (canOperationLayoutQuery == null || canOperationLayoutQuery.CanChange == false || canOperationLayoutQuery.Deleted == false)
            {
                return;
            }

            var deleteLayoutQuery = daoFactory.GetDao<ILayoutTemplateDao>()
                                              .GetQuery()
                                              .Where(x => x.ID == layoutId)
                                              .AsEnumerable()
                                              .Take(1)
                                              .First();

            ExecuteDelete(deleteLayoutQuery, daoFactory);
        }

        /// <summary>
        /// 指定されたレイアウトを削除する
        /// </summary>
        /// <param name="targetLayout">削除対象のレイアウト</param>
        /// <param name="daoFactory">データベース TXを考慮した場合は複数情報を編集することが多いため</param>
        private static void ExecuteDelete(LayoutBase targetLayout, IDaoFactory daoFactory)
        {
            // このレイアウトを参照している請求書・請求書テンプレート・請求書履歴がある場合
            if (IsUsedLayout(targetLayout.ID, daoFactory))
            {
                // 廃止レイアウトではない。
                if (targetLayout.Deleted == false)
                {
                    // 廃止レイアウトにして消さないようにする
                    targetLayout.Deleted = true;
                    // A layout that is still in use is never removed; it is flagged Deleted
                    // instead, and one that already carries the flag is left with no write at all.
                    daoFactory.GetDao<ILayoutTemplateDao>().Update(targetLayout);
                }
            }
            else
            {
                // どの請求書からも参照がない場合は直ちに削除する
                daoFactory.GetDao<ILayoutTemplateDao>().Delete(targetLayout);
            }
        }


        /// <summary>
        /// レイアウトを更新する
        /// </summary>
        /// <param name="oldEntity">旧Entity</param>
        /// <param name="newEntity">新Entity</param>
        /// <param name="daoFactory">データベース TXを考慮した場合は複数情報を編集することが多いため</param>
        public void UpdateLayoutTemplate(LayoutBase oldEntity, LayoutBase newEntity, IDaoFactory daoFactory)
        {
            if (oldEntity == null)
            {
                throw new ArgumentNullException("oldEntity");
            }

            if (newEntity == null)
            {
                throw new ArgumentNullException("newEntity");
            }


            // 廃止フラグがついているレイアウトの上書き保存対策
            if (newEntity.Deleted)
            {
                // Clearing the flag makes the saved layout active again, so DeleteLayoutTemplate
                // will not remove it.
                newEntity.Deleted = false;
            }
            UpdateLayoutTemplateExecute(oldEntity, newEntity, daoFactory);
        }


        /// <summary>
        /// 請求書・請求書テンプレ・履歴で利用しているかによってレイアウトテンプレートの更新処理を変更する
        /// </summary>
        /// <param name="oldEntity">旧Entity</param>
        /// <param name="newEntity">新Entity</param>
        /// <param name="daoFactory">dao</param>
        private static void UpdateLayoutTemplateExecute(LayoutBase oldEntity, LayoutBase newEntity, IDaoFactory daoFactory)
        {
            // 閲覧・使用フラグなどは引き継ぐ
            newEntity.UsuallyUse = oldEntity.UsuallyUse;
            // These two values always come from the old entity, so whatever newEntity held for
            // them is discarded.
            newEntity.Visibility = oldEntity.Visibility;

            // 請求書・請求書テンプレ・履歴で使われていない場合は普通に更新する
            if (IsUsedLayout(oldEntity.ID, daoFactory) == false)
            {
                // An unused layout keeps its ID, so its row is overwritten in place.
                newEntity.ID = oldEntity.ID;
                daoFactory.GetDao<ILayoutTemplateDao>().Update(newEntity);
                return;
            }

            // 使われている場合は、古いレイアウトを廃止にして、新規レイアウトは新規ID付きで作成する
            oldEntity.Deleted = true;
            // Because the ID changes, the caller must read newEntity.ID afterwards to find the new
            // layout. The old row stays, flagged Deleted, for whatever still points to it, and the
            // caller's oldEntity shows that flag too.
            newEntity.ID = Guid.NewGuid();
            var dao = daoFactory.GetDao<ILayoutTemplateDao>();
            dao.Update(oldEntity);
            dao.Create(newEntity);
        }

        
        /// <summary>
        /// 指定されたレイアウトが、請求書、請求書テンプレート、請求書履歴で使われているかを判定する
        /// </summary>
        /// <param name="layoutId">判定対象のレイアウトのID</param>
        /// <param name="daoFactory">データベース TXを考慮した場合は複数情報を編集することが多いため</param>
        /// <returns>請求書、請求書テンプレート、請求書履歴、いずれかでレイアウトを使っていたらTRUE</returns>
        private static bool IsUsedLayout(Guid layoutId, IDaoFactory daoFactory)
        {
            // 請求書で使われている
            if (daoFactory.GetDao<IFormInfoDao>().GetQuery().AsEnumerable().Any(x=>x.LayoutID == layoutId))
            {
                // The sources are checked in the order forms, templates, histories, and the first
                // hit returns true. Each check enumerates its query with AsEnumerable, so the
                // LayoutID comparison runs over the returned rows.
                return true;
            }

            // 請求書・テンプレートで使われている
            if (daoFactory.GetDao<IFormTemplateInfoDao>()
                          .GetQuery()
                          .AsEnumerable()
                          .Any(x=>x.LayoutID == layoutId))
            {
                return true;
            }

            // 請求書・テンプレートの履歴で使われている
            if (daoFactory.GetDao<IFormHistoryInfoDao>()
                          .GetQuery()
                          .AsEnumerable()
                          .Any(x=>x.LayoutID == layoutId))
            {
                return true;
            }
            
            // False only when none of the three sources has a row with this LayoutID.
            return false;
        }



        #endregion

    }
}
