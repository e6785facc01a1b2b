using Slf;
using Unity;

namespace Obtato.Seikyu.BizLogic.Data.DataSource.Core
{
    /// <summary>
    /// The data-access error notice. The data layer has no window of its own, so it goes to the log;
    /// a UI registers its own IDataAccessErrorMessage to show it in a dialog.
    /// </summary>
    public class DataAccessErrorMessage : IDataAccessErrorMessage
    {
        public const string MESSAGE = "データの読み書きでエラーが発生しました。";

        [Dependency]
        public ILogger Logger { get; set; }

        public void Show()
        {
            Logger.Warn(MESSAGE);
        }
    }
}
