using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Linq;

namespace Obtato.Elvevio.Presentation.UIComponents.UndoEx {

    /// <summary>
    /// 子要素の変更を扱うコマンド
    /// </summary>
    /// <remarks>
    /// <para>対象が存在しない場合は非アクティブ状態となり変更が無いものとする</para>
    /// </remarks>
    public class CommandItems : ICommand {
        /// <summary>
        /// リソースが破棄されたか
        /// </summary>
        bool disposed = false;
        /// <summary>
        /// 対象の要素
        /// </summary>
        Panel parent;
        /// <summary>
        /// 更新前のリスト
        /// </summary>
        List<FrameworkElement> undoElementList;
        /// <summary>
        /// 更新後のリスト
        /// </summary>
        List<FrameworkElement> redoElementList;

        /// <summary>
        /// CommandItemsのコンストラクタ
        /// </summary>
        /// <param name="element"></param>
        public CommandItems(FrameworkElement element) {
            // A non-Panel element leaves parent null, and every later step treats the command as
            // inactive.
            this.parent = element as Panel;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~CommandItems() {
            Dispose(false);
        }

        /// <summary>
        /// コマンドの中で変更があるか
        /// </summary>
        public bool IsChanged {
            get {
                if (undoElementList == null || redoElementList == null) {
                    return false;
                }

                // The children are compared element by element in order, so a replaced or
                // reordered child is seen as a change.
                return !undoElementList.SequenceEqual(redoElementList);
            }
        }

        /// <summary>
        /// 更新を開始する
        /// </summary>
        public void Begin() {
            if (parent != null) {
                this.undoElementList = new List<FrameworkElement>();
                // Only FrameworkElement children are captured; any other UIElement is dropped when
                // Undo or Redo rebuilds the children.
                this.undoElementList.AddRange(parent.Children.OfType<FrameworkElement>());
            }
        }

        /// <summary>
        /// 更新を終了する
        /// </summary>
        public void End() {
            if (parent != null && this.undoElementList != null) {
                this.redoElementList = new List<FrameworkElement>();
                this.redoElementList.AddRange(parent.Children.OfType<FrameworkElement>());
            }
        }

        /// <summary>
        /// 更新する前に戻す
        /// </summary>
        public void Undo() {
            // Clearing first and re-adding in the captured order restores both membership and
            // order.
            parent.Children.Clear();
            undoElementList.ForEach(elem => {
                parent.Children.Add(elem);
            });
        }

        /// <summary>
        /// 変更後の状態に戻す
        /// </summary>
        public void Redo() {
            parent.Children.Clear();
            redoElementList.ForEach(elem => {
                parent.Children.Add(elem);
            });
        }

        #region IDisposable メンバ

        /// <summary>
        ///リソースを破棄する
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) {
            if (!this.disposed) {
                if (undoElementList != null) {
                    undoElementList.Clear();
                    undoElementList = null;
                }
                if (redoElementList != null) {
                    redoElementList.Clear();
                    redoElementList = null;
                }
                this.parent = null;
                this.disposed = true;
            }
        }

        #endregion
    }
}
