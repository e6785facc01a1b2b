using System.Windows;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.EditorTable
{
    /// <summary>
    /// RowResizedEventArgsクラス
    /// </summary>
    public class RowResizedEventArgs : RoutedEventArgs
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RowResizedEventArgs()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="routedEvent"></param>
        public RowResizedEventArgs(RoutedEvent routedEvent) : base(routedEvent)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="routedEvent"></param>
        /// <param name="source"></param>
        public RowResizedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// ラインの高さ
        /// </summary>
        public double RowHeight { get; set; }

        /// <summary>
        /// 明細行かどうか
        /// </summary>
        public bool IsDetail { get; set; }

        #endregion
    }
}
