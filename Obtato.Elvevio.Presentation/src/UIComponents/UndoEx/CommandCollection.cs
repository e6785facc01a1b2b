/*
 * Groups several commands so that they act as one undo step. Each call is forwarded to every child
 * in list order, and the group counts as changed when any child does. End also drops and disposes
 * the children that recorded nothing, so an empty CommandList after End means the whole group saw
 * no change.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Obtato.Elvevio.Presentation.UIComponents.UndoEx {

    /// <summary>
    /// 複数のコマンドをまとめて扱うコレクションクラス
    /// </summary>
    /// <remarks>
    /// <para>コマンド単位でのUndo、Redoとともに、CommandListによるコマンド単位でのアクセスも可能とする</para>
    /// </remarks>
    public class CommandCollection : ICommand {
        /// <summary>
        /// リソースが破棄されたか
        /// </summary>
        bool disposed = false;

        /// <summary>
        /// CommandCollectionのコンストラクタ
        /// </summary>
        public CommandCollection() {
            // The list is created here. Its setter is private, so callers fill it through
            // CommandList before calling Begin.
            this.CommandList = new List<ICommand>();
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~CommandCollection() {
            // The finalizer only releases the list reference.
            Dispose(false);
        }

        /// <summary>
        /// コマンドの変更アクセスリスト
        /// </summary>
        public List<ICommand> CommandList { get; private set; }

        /// <summary>
        /// コマンドの中で変更があるか
        /// </summary>
        public bool IsChanged {
            // Exists returns false on an empty list, so a group with no children reports no
            // change.
            get { return this.CommandList.Exists(c => { return c.IsChanged; }); }
        }

        /// <summary>
        /// 更新を開始する
        /// </summary>
        public void Begin() {
            // Each child takes its own snapshot, in insertion order.
            this.CommandList.ForEach(c => { c.Begin(); });
        }

        /// <summary>
        /// 更新を終了する
        /// </summary>
        public void End() {
            // Every child finishes first, and only then are the unchanged ones taken out. ToList
            // copies the matches, so Remove does not alter the sequence being enumerated.
            this.CommandList.ForEach(c => { c.End(); });
            this.CommandList.Where(c => { return !c.IsChanged; }).ToList().ForEach(r => {
                this.CommandList.Remove(r);
                r.Dispose();
            });
        }

        /// <summary>
        /// 更新する前に戻す
        /// </summary>
        public void Undo() {
            // Undo is forwarded in the same forward order as Redo.
            this.CommandList.ForEach(c => { c.Undo(); });
        }

        /// <summary>
        /// 変更後の状態に戻す
        /// </summary>
        public void Redo() {
            // Redo is forwarded to the children that survived End.
            this.CommandList.ForEach(c => { c.Redo(); });
        }

        #region IDisposable メンバ

        /// <summary>
        /// リソースを破棄する
        /// </summary>
        public void Dispose() {
            // Managed cleanup runs, and the finalizer is then suppressed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// リソースを破棄する
        /// </summary>
        /// <param name="disposing">マネージ・リソースも破棄する</param>
        protected virtual void Dispose(bool disposing) {
            // After disposal CommandList is null, so any further Begin, End or IsChanged call on
            // this group would dereference null.
            if (!this.disposed) {
                if (this.CommandList != null) {
                    this.CommandList.Clear();
                    this.CommandList = null;
                }
                this.disposed = true;
            }
        }

        #endregion
    }
}
