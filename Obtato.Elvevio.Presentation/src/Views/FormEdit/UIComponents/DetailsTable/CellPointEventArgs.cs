using System.Windows;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.DetailsTable
{
    /// <summary>
    /// CellPointEventArgsクラス
    /// </summary>
    public class CellPointEventArgs : RoutedEventArgs
    {

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CellPointEventArgs()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="routedEvent"></param>
        public CellPointEventArgs(RoutedEvent routedEvent) : base(routedEvent)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="routedEvent"></param>
        /// <param name="source"></param>
        public CellPointEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// 列インデックス
        /// </summary>
        public int ColumnIndex { get; set; }

        #endregion
    }
}
