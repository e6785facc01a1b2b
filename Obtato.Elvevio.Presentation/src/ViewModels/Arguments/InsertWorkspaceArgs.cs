namespace Obtato.Elvevio.Presentation.ViewModels.Arguments
{
	/// <summary>
	/// 作業スペースの挿入に関する情報を持ったクラスです。
	/// </summary>
	public class InsertWorkspaceArgs
	{
		/// <summary>
		/// 挿入されるワークスペース
		/// </summary>
		public WorkspaceViewModelBase InsertWorkspace { get; private set; }

		/// <summary>
		/// 挿入される位置を示すワークスペース
		/// <para>このワークスペースの番号の位置にタブが作成される</para>
		/// </summary>
		public WorkspaceViewModelBase TargetWorkspace { get; private set; }


		/// <summary>
		/// 引数を初期化します。
		/// </summary>
		/// <param name="targetWorkspace">挿入される位置を示すワークスペース</param>
		/// <param name="insertWorkspace">挿入されるワークスペース</param>
		public InsertWorkspaceArgs(WorkspaceViewModelBase targetWorkspace, WorkspaceViewModelBase insertWorkspace)
		{
			// The argument order is target then insert. Both have the same type, so swapped
			// arguments still compile.
			this.TargetWorkspace = targetWorkspace;
			this.InsertWorkspace = insertWorkspace;
		}
	}
}
