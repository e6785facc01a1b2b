using System;


namespace Obtato.Elvevio.Presentation.ViewModels.Arguments
{
	/// <summary>
	/// 帳票編集タブの挿入に関する情報を持ったクラスです。
	/// </summary>
	internal class AddFormEditWorkspaceArgs
	{
		/// <summary>
		/// 帳票編集タブに表示する帳票ID
		/// </summary>
		internal Guid FormId { get; private set; }

		/// <summary>
		/// 帳票編集タブに表示する作成日時
		/// </summary>
		internal DateTime? DateCreated { get; private set; }

		/// <summary>
		/// 帳票編集タブに表示する連番
		/// </summary>
		internal int? FormNo { get; private set; }

		/// <summary>
		/// 追加失敗のとき、メニューが開くべきか (現在開いているのが未記入でタブを切り替えるときはfalse)
		/// </summary>
		internal bool OpenMenu { get; private set; }

		/// <summary>
		/// FormEditWorkspaceViewModel作成に必要なId、作成日付により、AddFormEditWorkspaceArgsインスタンスを生成する。
		/// </summary>
		/// <param name="formId">帳票ID</param>
		/// <param name="dateCreated">作成日時</param>
		/// <param name="formNo">連番</param>
		/// <param name="openMenu">追加失敗のとき、メニューが開くべきか</param>
		internal AddFormEditWorkspaceArgs(Guid formId, DateTime? dateCreated, int? formNo, bool openMenu)
		{
			// FormId is always required. DateCreated and FormNo may be null and are kept as null,
			// with no default substituted.
			FormId = formId;
			DateCreated = dateCreated;
			FormNo = formNo;
			// Read only when adding the tab fails.
			OpenMenu = openMenu;
		}
	}
}
