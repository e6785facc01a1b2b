/*
 * Carries the workspace view model being switched from and the one being switched to; both are set
 * once in the constructor and cannot be changed afterwards.
 */
namespace Obtato.Elvevio.Presentation.ViewModels.Arguments
{
  /// <summary>
  /// WorkspaceViewModelの切り替えメッセージのEventArgsです。
  /// </summary>
  public class ChangeWorkspaceArgs
  {
    /// <summary>
    /// 切り替え元のWorkspaceViewModelを取得します。
    /// </summary>
    public WorkspaceViewModelBase SourceWorkspace { get; private set; }

    /// <summary>
    /// 切り替え先のWorkspaceViewModelを取得します。
    /// </summary>
    public WorkspaceViewModelBase ChangeWorkspace { get; private set; }

    /// <summary>
    /// 引数を初期化します。
    /// </summary>
    /// <param name="sourceWorkspace">切り替え元のWorkspaceViewModel</param>
    /// <param name="changeWorkspace">切り替え先のWorkspaceViewModel</param>
    public ChangeWorkspaceArgs(WorkspaceViewModelBase sourceWorkspace, WorkspaceViewModelBase changeWorkspace)
    {
      // Neither argument is checked, so null values are passed on to receivers as given.
      this.SourceWorkspace = sourceWorkspace;
      this.ChangeWorkspace = changeWorkspace;
    }
  }
}
