namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.LayoutEditor
{
    /// <summary>
    /// レイアウトエディタの項目配置区分制御テーブル編集:項目配置エリア変更画面用のViewModelです
    /// </summary>
    public class LayoutEditorChangePageAreaViewModel : FormEditChildViewModel
    {
        #region Constructors
        /// <summary>
        /// インスタンスを初期化します
        /// </summary>
        public LayoutEditorChangePageAreaViewModel()
        {

        }
        #endregion
    }
}
