/*
 * String keys that mediator senders and receivers must share. Matching is done on the string
 * value, not on the constant name. Being const, these values are compiled into every caller, so
 * changing one requires rebuilding all code that uses it.
 */
namespace Obtato.Elvevio.Presentation.ViewModels.Arguments
{
    public static class MediatorMessages
    {
        /// <summary>
        /// メインウィンドウをアクティブ化するメッセージを表す定数
        /// </summary>
        public const string ACTIVATE_MAIN_WINDOW_MESSAGE =
            "ActivateMainWindowMessage";

        /// <summary>
        /// Paired with GET_MODAL_STATE_MESSAGE below: one key sets the modal state, the other
        /// queries it.
        /// </summary>
        public const string SET_MODAL_STATE_MESSAGE =
            "SetModalStateMessage";

        public const string GET_MODAL_STATE_MESSAGE =
            "GetModalStateMessage";

        /// <summary>
        /// 指定されたワークスペースをアクティブにする
        /// メッセージを表す定数
        /// </summary>
        public const string ACTIVATE_WORKSPACE_MESSAGE =
            "ActivateWorkspaceMessage";

        /// <summary>
        /// ワークスペースを追加するメッセージを表す定数
        /// </summary>
        public const string ADD_WORKSPACE_MESSAGE =
            "AddWorkspaceMessage";

        /// <summary>
        /// The insert, move and change workspace keys sit beside add and remove and follow the same
        /// naming pattern.
        /// </summary>
        public const string INSERT_WORKSPACE_MESSAGE =
            "InsertWorkspaceMessage";

        public const string MOVE_WORKSPACE_MESSAGE =
            "MoveWorkspaceMessage";

        public const string CHANGE_WORKSPACE_MESSAGE =
            "ChangeWorkspaceMessage";

        /// <summary>
        /// ワークスペースを削除するメッセージを表す定数
        /// </summary>
        public const string REMOVE_WORKSPACE_MESSAGE =
            "RemoveWorkspaceMessage";

        /// <summary>
        /// 他のワークスペースを削除するメッセージを表す定数
        /// </summary>
        public const string REMOVE_OTHER_WORKSPACE_MESSAGE =
            "RemoveOtherWorkspaceMessage";

        /// <summary>
        /// ワークスペースを初期化するメッセージを表す定数
        /// </summary>
        public const string INITIALIZE_WORKSPACE_MESSAGE =
            "InitializeWorkspaceMessage";

        public const string CLEAR_REPOSITORY_MESSAGE =
            "ClearRepositoryMessage";

        /// <summary>
        /// AddFormEdit画面をオープンするメッセージを表す定数
        /// </summary>
        public const string ADD_FORM_EDIT_WORKSPACE_MESSAGE =
            "AddFormEditWorkspaceMessage";

        /// <summary>
        /// Its value keeps the Message suffix like most keys here; the keys at 753 and 756 do not.
        /// </summary>
        public const string RESTORE_ENTERPRISE_DATA_MESSAGE =
            "RestoreEnterpriseDataMessage";

        /// <summary>
        /// AddFormEdit画面をオープンするメッセージを表す定数
        /// </summary>
        public const string ADD_FORM_EDIT_CHECK_WORKSPACE_MESSAGE =
            "AddFormEditCheckWorkspaceMessage";

        /// <summary>
        /// The value is just "ChangeTitle", without the Message suffix that the name pattern
        /// suggests.
        /// </summary>
        public const string CHANGE_TITLE_MESSAGE =
            "ChangeTitle";

        /// <summary>
        /// The constant name and its value both lack the Message suffix.
        /// </summary>
        public const string SET_SAFE_MODE =
            "SetSafeMode";

        /// <summary>
        /// The name says CLEAN_UP but the value is spelled "Cleanup", so match on the value as
        /// written.
        /// </summary>
        public const string CLEAN_UP_TABS_MESSAGE =
            "CleanupTabsMessage";

        /// <summary>
        /// The name says RESTORE but the value says "Recover"; receivers must compare against this
        /// string.
        /// </summary>
        public const string RESTORE_SCREEN_MESSAGE =
            "RecoverScreenMessage";

        public const string REQUIRE_ON_WINDOW_CLOSING_STATUS_MESSAGE =
            "RequireOnWindowClosingStatusMessage";

        public const string INITIALIZE_MENU_MESSAGE =
            "InitializeMenuMessage";

        public const string SET_DELETE_TARGET_DIRECTORIES_MESSAGE =
            "SetDeleteTargetDirectoriesMessage";

        /// <summary>
        /// The add, remove and refresh layout keys form a set that is separate from the workspace
        /// keys.
        /// </summary>
        public const string ADD_LAYOUT_MESSAGE =
            "AddLayoutMessage";

        public const string REMOVE_LAYOUT_MESSAGE =
            "RemoveLayoutMessage";

        public const string REFRESH_LAYOUT_MESSAGE =
            "RefreshLayoutMessage";

    }
}
