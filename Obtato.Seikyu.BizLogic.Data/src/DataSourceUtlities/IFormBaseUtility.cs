using Unity;
using Obtato.Seikyu.BizLogic.Data.DataSource;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data.DataSourceUtlities
{
    /// <summary>
    /// 帳票テーブル操作
    /// </summary>
    public interface IFormBaseUtility
    {
        /// <summary>
        /// 帳票テーブルのワンセット取得
        /// </summary>
        /// <param name="formId">FormModelのID</param>
        /// <returns>FormBase</returns>
        FormBase GetForm(System.Guid formId);

        /// <summary>
        /// テンプレートフォームワンセット取得
        /// </summary>
        /// <param name="formTemplateId">FormTemplateModelのID</param>
        /// <returns>FormBase</returns>
        FormBase GetFormTemplate(System.Guid formTemplateId);

        /// <summary>
        /// 履歴のワンセット取得
        /// </summary>
        /// <param name="formHistoryId">FormHistoryModelのID</param>
        /// <returns>FormBase</returns>
        FormBase GetFormHistory(System.Guid formHistoryId);

        /// <summary>
        /// 帳票登録
        /// </summary>
        /// <param name="formBase">FormBase</param>
        /// <param name="daoFactory">DaoFactory</param>
        void CreateForm(FormBase formBase, IDaoFactory daoFactory);

        /// <summary>
        /// テンプレートフォーム登録
        /// </summary>
        /// <param name="formBase">FormBase</param>
        /// <param name="daoFactory">DaoFactory</param>
        void CreateFormTemplete(FormBase formBase, IDaoFactory daoFactory);

        /// <summary>
        /// 履歴のワンセット登録
        /// </summary>
        /// <param name="formBase">FormBase</param>
        /// <param name="daoFactory">DaoFactory</param>
        void CreateFormHistory(FormBase formBase, IDaoFactory daoFactory);

        /// <summary>
        /// 帳票テーブルのワンセット削除
        /// </summary>
        /// <param name="formBase">FormBase</param>
        /// <param name="daoFactory">DaoFactory</param>
        void DeleteForm(FormBase formBase, IDaoFactory daoFactory);

        /// <summary>
        /// テンプレートフォームワンセット削除
        /// </summary>
        /// <param name="formBase">FormBase</param>
        /// <param name="daoFactory">DaoFactory</param>
        void DeleteFormTemplate(FormBase formBase, IDaoFactory daoFactory);

        /// <summary>
        /// 履歴のワンセット削除
        /// </summary>
        /// <param name="formHistory">FormHistory</param>
        /// <param name="daoFactory">DaoFactory</param>
        void DeleteFormHistory(FormHistory formHistory, IDaoFactory daoFactory);

        /// <summary>
        /// 帳票テーブルのワンセット更新
        /// </summary>
        /// <param name="formBase">FormBase</param>
        /// <param name="daoFactory">DaoFactory</param>
        void UpdateForm(FormBase formBase, IDaoFactory daoFactory);

        /// <summary>
        /// テンプレートフォームワンセット更新
        /// </summary>
        /// <param name="formBase">FormBase</param>
        /// <param name="daoFactory">DaoFactory</param>
        void UpdateFormTemplate(FormBase formBase, IDaoFactory daoFactory);

        /// <summary>
        /// Unity 経由で設定されるデータベースの管理オブジェクト
        /// </summary>
        [Dependency]
        IDaoManager DaoManager { get; set; }

        /// <summary>
        /// アプリ用
        /// </summary>
        [Dependency]
        ILayoutTemplateUtility LayoutTemplateUtility { get; set; }
    }
}
