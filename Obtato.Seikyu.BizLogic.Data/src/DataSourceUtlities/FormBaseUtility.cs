/*
 * Reads and writes forms, form templates and form histories together with the layouts they point
 * to. Reads use the injected DaoManager, and writes use a DAO factory passed in by the caller. A
 * read loads the entity by ID and then attaches its layout by LayoutID. Each create or update
 * first stores the attached layout through CreateLayoutFromForm, detaches it and then saves the
 * entity. Each delete removes the entity first and then passes layout IDs to
 * LayoutTemplateUtility.DeleteLayoutTemplate, which removes only changeable layouts flagged
 * Deleted that nothing references any more.
 */
using System;
using System.Linq;
using Unity;
using Obtato.Seikyu.BizLogic.Data.DataSource;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSourceUtlities
{
    /// <summary>
    /// 請求書ヘルパー
    /// </summary>
    public class FormBaseUtility : IFormBaseUtility
    {
        /// <summary>
        /// DAOマネージャー
        /// </summary>
        [Dependency]
        public IDaoManager DaoManager { get; set; }


        /// <summary>
        /// レイアウトテンプレートの削除用処理クラス
        /// </summary>
        [Dependency]
        public ILayoutTemplateUtility LayoutTemplateUtility { get; set; }


        #region IFormBaseUtility メンバ

        /// <summary>
        /// 指定された請求書・契約書レイアウトを取得します
        /// </summary>
        /// <param name="formId">取得する請求書のID</param>
        /// <returns>データが見つからない場合は空の参照を返す</returns>
        public FormBase GetForm(Guid formId)
        {
            // FirstOrDefault makes a missing form yield null, and the check below turns that into
            // a null return before any layout lookup.
            var result = this.DaoManager.GetDao<IFormDao>()
                                    .GetQuery().Where(x => x.ID == formId).AsEnumerable().Take(1).FirstOrDefault();

            if (result == null)
            {
                return null;
            }

            // This lookup uses First, so a form whose LayoutID matches no layout template throws
            // InvalidOperationException instead of returning a form without a layout.
            result.Layout = this.DaoManager.GetDao<ILayoutTemplateDao>()
                                        .GetQuery().Where(x => x.ID == result.LayoutID).AsEnumerable().Take(1).First();

            return result;
        }


        /// <summary>
        /// 指定された請求書・契約書テンプレートを取得します
        /// </summary>
        /// <param name="formTemplateId">取得する請求書テンプレートのID</param>
        /// <returns>データが見つからない場合は空の参照を返す</returns>
        public FormBase GetFormTemplate(Guid formTemplateId)
        {
            // Same two-step load as GetForm, but the entity comes from the template DAO: template
            // by ID first, then its layout by LayoutID.
            var result = this.DaoManager.GetDao<IFormTemplateDao>()
                                        .GetQuery().Where(x => x.ID == formTemplateId).AsEnumerable().Take(1).FirstOrDefault();

            if (result == null)
            {
                return null;
            }

            result.Layout = this.DaoManager.GetDao<ILayoutTemplateDao>()
                                        .GetQuery().Where(x => x.ID == result.LayoutID).AsEnumerable().Take(1).First();
            return result;
        }


        /// <summary>
        /// 指定された請求書・契約書履歴を取得します
        /// </summary>
        /// <param name="formHistoryId">取得する請求書履歴のID</param>
        /// <returns>データが見つからない場合は空の参照を返す</returns>
        public FormBase GetFormHistory(Guid formHistoryId)
        {
            var result = this.DaoManager.GetDao<IFormHistoryDao>().GetQuery()
                                                .Where(x => x.ID == formHistoryId).AsEnumerable().Take(1).FirstOrDefault();
            if (result == null)
            {
                return null;
            }

            // A history wraps a form, so the layout is attached to the embedded Form, and that
            // form is returned, not the history object.
            result.Form.Layout = this.DaoManager.GetDao<ILayoutTemplateDao>().GetQuery()
                                                .Where(x => x.ID == result.Form.LayoutID).AsEnumerable().Take(1).First();
            return result.Form;
        }


        /// <summary>
        /// 請求書データを登録する
        /// </summary>
        /// <param name="formBase">登録対象の請求書</param>
        /// <param name="daoFactory">データベース TXを考慮した場合は複数情報を編集することが多いため</param>
        public void CreateForm(FormBase formBase, IDaoFactory daoFactory)
        {
            if (formBase == null)
            {
                throw new ArgumentNullException("formBase");
            }

            if (daoFactory == null)
            {
                throw new ArgumentNullException("daoFactory");
            }
            // レイアウトの生成
            CreateLayoutFromForm(formBase.Layout, daoFactory);
            // After this only LayoutID links the form to its layout, so the form DAO receives no
            // layout object; the caller's instance also loses its Layout.
            formBase.Layout = null;

            // 請求書の生成
            daoFactory.GetDao<IFormDao>().Create(formBase);
        }


        /// <summary>
        /// 請求書テンプレートを登録する
        /// </summary>
        /// <param name="formBase">登録対象の請求書テンプレート</param>
        /// <param name="daoFactory">データベース TXを考慮した場合は複数情報を編集することが多いため</param>
        public void CreateFormTemplete(FormBase formBase, IDaoFactory daoFactory)
        {
            if (formBase == null)
            {
                throw new ArgumentNullException("formBase");
            }

            if (daoFactory == null)
            {
                throw new ArgumentNullException("daoFactory");
            }

            // レイアウトの生成
            CreateLayoutFromForm(formBase.Layout, daoFactory);
            // As in CreateForm, the layout is stored first and detached before the template row is
            // written.
            formBase.Layout = null;

            // 請求書テンプレートの生成
            daoFactory.GetDao<IFormTemplateDao>().Create(formBase);
        }


        /// <summary>
        /// 請求書履歴を登録する
        /// </summary>
        /// <param name="formBase">履歴として登録する請求書</param>
        /// <param name="daoFactory">データベース TXを考慮した場合は複数情報を編集することが多いため</param>
        public void CreateFormHistory(FormBase formBase, IDaoFactory daoFactory)
        {
            if (formBase == null)
            {
                throw new ArgumentNullException("formBase");
            }

            if (daoFactory == null)
            {
                throw new ArgumentNullException("daoFactory");
            }

            // レイアウトの生成
            CreateLayoutFromForm(formBase.Layout, daoFactory);
            formBase.Layout = null;

            // 請求書履歴の生成
            var formHistory = new FormHistory {ID = Guid.NewGuid(), Form = formBase};
            // The history gets a new random ID on each call, so recording the same form twice
            // produces two history rows.
            daoFactory.GetDao<IFormHistoryDao>().Create(formHistory);
        }


        /// <summary>
        /// 指定された請求書・契約書レイアウトと関連資料を削除します
        /// </summary>
        /// <param name="formBase">削除する請求書・契約書レイアウト</param>
        /// <param name="daoFactory">データベース TXを考慮した場合は複数情報を編集することが多いため</param>
        public void DeleteForm(FormBase formBase, IDaoFactory daoFactory)
        {
            // Before anything is removed, the layout IDs recorded in this form's histories are
            // collected without duplicates and narrowed to layouts already flagged Deleted. The
            // form is then deleted, its own layout is passed to DeleteLayoutTemplate, and each
            // collected layout is passed the same way. For example, if the histories point at
            // layouts A and B and only B is flagged Deleted, only B is passed on. A layout that is
            // still referenced is kept.
            if (formBase == null)
            {
                throw new ArgumentNullException("formBase");
            }

            if (daoFactory == null)
            {
                throw new ArgumentNullException("daoFactory");
            }

            // 履歴に紐付くレイアウトを取得
            var histryLayoutIdQuery = daoFactory.GetDao<IFormHistoryInfoDao>()
                                                .GetQuery()
                                                .Where(x => x.FormID == formBase.ID)
                                                .Select(x => x.LayoutID)
                                                .Distinct().ToList();

            // 廃止レイアウトに紐付くレイアウトの取得
            var deleteLayouts = daoFactory.GetDao<ILayoutTemplateInfoDao>()
                                          .GetQuery()
                                          .Where(x => histryLayoutIdQuery.AsEnumerable().Contains(x.ID) && x.Deleted).ToList();

            // 請求書の削除
            daoFactory.GetDao<IFormDao>().Delete(formBase);

            // 紐づくレイアウトの削除
            this.LayoutTemplateUtility.DeleteLayoutTemplate(formBase.LayoutID, daoFactory);

            // 廃止レイアウトに紐付くレイアウトの削除
            deleteLayouts.ForEach(layoutInfo => this.LayoutTemplateUtility.DeleteLayoutTemplate(layoutInfo.ID, daoFactory));
        }


        /// <summary>
        /// 指定された請求書・契約書レイアウトと関連資料を削除します
        /// </summary>
        /// <param name="formBase">削除する請求書・契約書レイアウト</param>
        /// <param name="daoFactory">データベース TXを考慮した場合は複数情報を編集することが多いため</param>
        public void DeleteFormTemplate(FormBase formBase, IDaoFactory daoFactory)
        {
            // Unlike DeleteForm, no history layouts are collected: only the template's own layout
            // is passed on, after the template is deleted.
            if (formBase == null)
            {
                throw new ArgumentNullException("formBase");
            }

            if (daoFactory == null)
            {
                throw new ArgumentNullException("daoFactory");
            }

            // 請求書テンプレートの削除
            daoFactory.GetDao<IFormTemplateDao>().Delete(formBase);

            //  レイアウトテンプレートの削除
            this.LayoutTemplateUtility.DeleteLayoutTemplate(formBase.LayoutID, daoFactory);
        }


        /// <summary>
        /// 指定された請求書履歴と関連資料を削除します
        /// </summary>
        /// <param name="formHistory">削除する請求書履歴</param>
        /// <param name="daoFactory">データベース TXを考慮した場合は複数情報を編集することが多いため</param>
        public void DeleteFormHistory(FormHistory formHistory, IDaoFactory daoFactory)
        {
            // The layout ID is read from the embedded Form after the history has been deleted,
            // which works because the object is still in memory; formHistory.Form must not be null
            // here.
            if (formHistory == null)
            {
                throw new ArgumentNullException("formHistory");
            }

            if (daoFactory == null)
            {
                throw new ArgumentNullException("daoFactory");
            }

            // 請求書履歴の削除
            daoFactory.GetDao<IFormHistoryDao>().Delete(formHistory);

            //  レイアウトテンプレートの削除
            this.LayoutTemplateUtility.DeleteLayoutTemplate(formHistory.Form.LayoutID, daoFactory);
        }


        /// <summary>
        /// 請求書データを更新する
        /// </summary>
        /// <param name="formBase">更新対象の請求書</param>
        /// <param name="daoFactory">データベース TXを考慮した場合は複数情報を編集することが多いため</param>
        public void UpdateForm(FormBase formBase, IDaoFactory daoFactory)
        {
            if (formBase == null)
            {
                throw new ArgumentNullException("formBase");
            }

            if (daoFactory == null)
            {
                throw new ArgumentNullException("daoFactory");
            }

            // レイアウトの生成
            CreateLayoutFromForm(formBase.Layout, daoFactory);
            // The layout is stored only if its ID is new, then detached before the form row is
            // updated; the layout the form pointed to before is not touched here.
            formBase.Layout = null;

            // 請求書の更新
            daoFactory.GetDao<IFormDao>().Update(formBase);
        }


        /// <summary>
        /// 請求書テンプレートを更新する
        /// </summary>
        /// <param name="formBase">更新対象の請求書テンプレート</param>
        /// <param name="daoFactory">データベース TXを考慮した場合は複数情報を編集することが多いため</param>
        public void UpdateFormTemplate(FormBase formBase, IDaoFactory daoFactory)
        {
            // The order matters here. The old LayoutID is read from the stored template before the
            // update, because afterwards the query would return the new ID. Only once the template
            // points at its new layout is the old one passed to DeleteLayoutTemplate. That lookup
            // uses First, so a template ID that is not yet stored throws
            // InvalidOperationException.
            if (formBase == null)
            {
                throw new ArgumentNullException("formBase");
            }

            if (daoFactory == null)
            {
                throw new ArgumentNullException("daoFactory");
            }

            // 古い請求書テンプレートのレイアウトIDを取得
            var oldLayoutId = daoFactory.GetDao<IFormTemplateInfoDao>().GetQuery()
                .Where(x => x.ID == formBase.ID).AsEnumerable().Take(1).First().LayoutID;

            // レイアウトの生成
            CreateLayoutFromForm(formBase.Layout, daoFactory);
            // If the template keeps the same layout ID, the old layout is still referenced after
            // the update, and DeleteLayoutTemplate keeps it.
            formBase.Layout = null;

            // 請求書テンプレートの更新
            daoFactory.GetDao<IFormTemplateDao>().Update(formBase);

            // レイアウトテンプレの使用状況チェックを行って古いデータを消す
            this.LayoutTemplateUtility.DeleteLayoutTemplate(oldLayoutId, daoFactory);
        }




        /// <summary>
        /// 指定されたレイアウトを生成する
        /// </summary>
        /// <param name="layout">生成するレイアウト</param>
        /// <param name="daoFactory">データベース TXを考慮した場合は複数情報を編集することが多いため</param>
        private static void CreateLayoutFromForm(LayoutBase layout, IDaoFactory daoFactory)
        {
            // A null layout is not an error: nothing is written, and the caller goes on to save
            // the entity alone.
            if (layout == null)
            {
                // 引数がnullの場合はレイアウトを生成しない
                return;
            }

            if (daoFactory == null)
            {
                throw new ArgumentNullException("daoFactory");
            }

            var queryBuilder = daoFactory.GetDao<ILayoutTemplateInfoDao>().GetQuery();

            // The Any predicate runs after AsEnumerable, so it is evaluated over the enumerated
            // layout rows. A layout whose ID is already stored is never rewritten, even if its
            // contents differ.
            if (queryBuilder.AsEnumerable().Any(x => x.ID == layout.ID))
            {
                // 既に存在する場合はレイアウトを生成しない
                return;
            }

            // 請求書から生成したレイアウトには削除フラグを立てておく
            layout.Deleted = true;
            // Because of the Deleted flag set just before, DeleteLayoutTemplate can later remove
            // this layout once no form, template or history refers to it.
            daoFactory.GetDao<ILayoutTemplateDao>().Create(layout);
        }

        #endregion
    }
}
