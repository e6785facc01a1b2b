using System.Windows;
using System.Windows.Documents;
using Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.Adorners;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.Behaviors
{
    /// <summary>
    /// TileCutlineAdornerをコントロールに適用する添付プロパティを定義しています。
    /// </summary>
    public class TileCutlineBehavior
    {
        #region 添付プロパティ

        /// <summary>
        /// 縦を何分割するかを指定する添付プロパティ
        /// </summary>
        public static readonly DependencyProperty ColsProperty =
            DependencyProperty.RegisterAttached(
            "Cols", typeof(int), typeof(TileCutlineBehavior),
            new UIPropertyMetadata(1, (d, e) => SetAdorner(d as FrameworkElement)));

        /// <summary>
        /// 縦を何分割するかを指定する添付プロパティ
        /// </summary>
        public static int GetCols(DependencyObject obj) { return (int)obj.GetValue(ColsProperty); }

        /// <summary>
        /// 縦を何分割するかを指定する添付プロパティ
        /// </summary>
        public static void SetCols(DependencyObject obj, int value) { obj.SetValue(ColsProperty, value); }


        /// <summary>
        /// 横を何分割するかを指定する添付プロパティ
        /// </summary>
        public static readonly DependencyProperty RowsProperty =
            DependencyProperty.RegisterAttached(
            "Rows", typeof(int), typeof(TileCutlineBehavior),
            new UIPropertyMetadata(1, (d, e) => SetAdorner(d as FrameworkElement)));

        /// <summary>
        /// 横を何分割するかを指定する添付プロパティ
        /// </summary>
        public static int GetRows(DependencyObject obj) { return (int)obj.GetValue(RowsProperty); }

        /// <summary>
        /// 横を何分割するかを指定する添付プロパティ
        /// </summary>
        public static void SetRows(DependencyObject obj, int value) { obj.SetValue(RowsProperty, value); }

        #endregion

        #region private メソッド

        /// <summary>
        /// TileCutlineAdornerを付加する
        /// </summary>
        private static void SetAdorner(FrameworkElement target)
        {
            // Runs each time Rows or Cols changes.
            if (target == null) return;

            var rows = GetRows(target);
            var cols = GetCols(target);
            // This needs an adorner layer above the target. If none exists yet, for example before
            // the target is in the visual tree, this returns null and the adorner is added once the
            // target is loaded.
            var layer = AdornerLayer.GetAdornerLayer(target);
            if (layer == null)
            {
                target.Loaded -= OnTargetLoaded;
                target.Loaded += OnTargetLoaded;
                return;
            }

            // Removes every adorner on the target, not only tile-cut ones, so a change never
            // stacks duplicate guides.
            var adorners = layer.GetAdorners(target);
            if (adorners != null)
            {
                foreach (var a in adorners)
                    layer.Remove(a);
            }
            // IsHitTestVisible is false so the guide lines do not take mouse input meant for the
            // target.
            var adorner = new TileCutlineAdorner(target) { Rows = rows, Cols = cols, IsHitTestVisible = false };
            layer.Add(adorner);
        }

        /// <summary>
        /// ロード後にTileCutlineAdornerを付加する
        /// </summary>
        private static void OnTargetLoaded(object sender, RoutedEventArgs e)
        {
            var target = (FrameworkElement)sender;
            target.Loaded -= OnTargetLoaded;
            SetAdorner(target);
        }

        #endregion
    }
}
