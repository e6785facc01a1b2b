/*
 * Holds a scale factor that starts at 1.0. A property-change notification for Scale is raised only
 * when a different value is assigned, and it reuses one static event argument shared by all
 * instances.
 */
using Microsoft.Win32;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.Views;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.LayoutEditor
{
    /// <summary>
    /// オブジェクトボックスの下の印刷プレビューやレイアウトチェックを表示しているViewModelです。
    /// </summary>
    public class LayoutEditorSubCommandPanelViewModel
        : FormEditChildViewModel
    {
        /// <summary>
        /// 倍率の変更通知引数です。
        /// </summary>
        private static PropertyChangedEventArgs _scaleChangeArgs =
            ObservableHelper.CreateArgs<LayoutEditorSubCommandPanelViewModel>(
                x => x.Scale);

        /// <summary>
        /// 倍率です。
        /// </summary>
        private double _scale = 1.0;

        /// <summary>
        /// 倍率です。
        /// </summary>
        public double Scale
        {
            get
            {
                return _scale;
            }
            set
            {
                // The comparison is exact on doubles, so assigning 1.0 while the scale is already
                // 1.0 raises nothing and bindings are not refreshed needlessly.
                if (_scale != value)
                {
                    _scale = value;
                    // The notice is sent only after the field is updated, so listeners that read
                    // Scale see the new value.
                    NotifyPropertyChanged(_scaleChangeArgs);
                }
            }
        }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public LayoutEditorSubCommandPanelViewModel()
        {
        }
    }
}
