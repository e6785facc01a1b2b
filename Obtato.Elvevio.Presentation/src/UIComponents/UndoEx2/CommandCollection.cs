/*
 * Groups UndoEx2 commands into one step. Each call is forwarded to every child in order, the group
 * counts as changed when any child does, and End drops and disposes the children that recorded
 * nothing. Having no parent and an Inspection that always returns false, it ends every parent
 * chain.
 */
using System.Collections.Generic;
using System.Linq;

namespace Obtato.Elvevio.Presentation.UIComponents.UndoEx2 {
    /// <summary>
    /// 複数のコマンドをまとめて扱うコレクションクラス
    /// </summary>
    /// <remarks>
    /// <para>コマンド単位でのUndo、Redoとともに、CommandListによるコマンド単位でのアクセスも可能とする</para>
    /// </remarks>
    public class CommandCollection : CommandBase {

        /// <summary>
        /// CommandCollection のコンストラクタ
        /// </summary>
        public CommandCollection() : base(null) {
            // Passing null as the parent makes this the root of any Inspection chain.
            this.CommandList = new List<ICommandChild>();
        }


        /// <summary>
        /// コマンドの変更アクセスリスト
        /// </summary>
        public List<ICommandChild> CommandList { get; private set; }

        /// <summary>
        /// コマンドの中で変更があるか
        /// </summary>
        public override bool IsChanged {
            // An empty list reports no change, since Exists returns false.
            get { return this.CommandList.Exists(c => { return c.IsChanged; }); }
        }

        /// <summary>
        /// 更新を開始する
        /// </summary>
        public override void Begin() {
            // Children snapshot in insertion order.
            this.CommandList.ForEach(c => { c.Begin(); });
        }

        /// <summary>
        /// 更新を終了する
        /// </summary>
        public override void End() {
            // Every child finishes before any is removed. ToList copies the matches so that
            // removing them does not disturb the enumeration.
            this.CommandList.ForEach(c => { c.End(); });
            this.CommandList.Where(c => { return !c.IsChanged; }).ToList().ForEach(r => {
                this.CommandList.Remove(r);
                r.Dispose();
            });
        }

        /// <summary>
        /// 更新する前に戻す
        /// </summary>
        public override void Undo() {
            // Undo is forwarded in list order.
            this.CommandList.ForEach(c => { c.Undo(); });
        }

        /// <summary>
        /// 変更後の状態に戻す
        /// </summary>
        public override void Redo() {
            // Redo runs in the same forward order as Undo.
            this.CommandList.ForEach(c => { c.Redo(); });
        }

        /// <summary>
        /// Always false, so a chain of Inspection calls that reaches a collection stops here.
        /// </summary>
        public override bool Inspection(object element) {
            return false;
        }

        /// <summary>
        /// Only explicit disposal releases the list. After that, CommandList is null.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && this.CommandList != null) {
                this.CommandList.Clear();
                this.CommandList = null;
            }
        }

        /// <summary>
        /// The finalizer passes false, so the list is left untouched.
        /// </summary>
        ~CommandCollection() {
            Dispose(false);
        }
    }
}
