namespace Obtato.Elvevio.Presentation.ViewModels.Arguments
{
	/// <summary>
	/// 作業スペースの移動に関する情報を持ったクラスです。
	/// </summary>
	public class MoveWorkspaceArgs
	{
		/// <summary>
		/// 移動元のワークスペース
		/// </summary>
		internal WorkspaceViewModelBase SourceWorkspace { get; private set; }

		/// <summary>
		/// 移動先のインデックス
		/// </summary>
		internal int MoveIndex { get; private set; }

		/// <summary>
		/// 引数を初期化します。
		/// </summary>
		/// <param name="sourceWorkspace">移動元のワークスペース</param>
		/// <param name="moveIndex">移動先のインデックス</param>
		internal MoveWorkspaceArgs(WorkspaceViewModelBase sourceWorkspace, int moveIndex)
		{
			// The class is public but its constructor is internal, so only this assembly can
			// create it. MoveIndex is not range-checked here.
			this.SourceWorkspace = sourceWorkspace;
			this.MoveIndex = moveIndex;
		}
	}
}
