/*
 * Keeps undo and redo stacks of change commands for one WPF element. Begin snapshots the element:
 * a CommandChange for a non-Panel, or, for a Panel, a CommandCollection holding a property
 * command, a child-list command and a nested CommandManager per child. It then pushes that
 * snapshot, trims the history and clears the redo stack. End finishes the top command and pops it
 * again if nothing changed. Undo and Redo move the top command between the stacks and apply it.
 * The isChanging flag enforces that Begin and End are paired, and Undo and Redo throw between
 * them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace Obtato.Elvevio.Presentation.UIComponents.UndoEx {

    /// <summary>
    /// 取り消し・やり直しを管理するコマンド
    /// </summary>
    public class CommandManager : ICommandManager {
        /// <summary>
        /// リソースが破棄されたか
        /// </summary>
        bool disposed = false;
        /// <summary>
        /// 変更状態にあるか
        /// </summary>
        /// <remarks>
        /// <para>同時に変更を受け付けないようにするためのフラグ</para>
        /// </remarks>
        bool isChanging;
        /// <summary>
        /// Undoできるコマンドのリストを取得します
        /// </summary>
        Stack<ICommand> undoCommandList;
        /// <summary>
        /// Redoできるコマンドのリストを取得します
        /// </summary>
        Stack<ICommand> redoCommandList;
        /// <summary>
        /// 操作対象の親要素
        /// </summary>
        FrameworkElement parentElement;

        /// <summary>
        /// CommandManagerのコンストラクタ
        /// </summary>
        /// <param name="element"></param>
        public CommandManager(FrameworkElement element) {
            // The element may be null here. If so, ParentElement can be assigned once later.
            parentElement = element;
            // Both stacks start empty, so CanUndo and CanRedo are false until a changed Begin/End
            // pair completes.
            undoCommandList = new Stack<ICommand>();
            redoCommandList = new Stack<ICommand>();
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~CommandManager() {
            Dispose(false);
        }

        /// <summary>
        /// 生成できるコマンドの最大数
        /// </summary>
        public int MaxCount { get; set; }

        /// <summary>
        /// 取り消しが有効か
        /// </summary>
        public bool CanUndo {
            // Commands are pushed only by Begin, or by Redo moving them back, so a non-empty stack
            // means at least one recorded step.
            get { return undoCommandList.Count != 0; }
        }
        /// <summary>
        /// やり直しが有効か
        /// </summary>
        public bool CanRedo {
            // Only Undo pushes onto the redo stack, and each Begin clears it.
            get { return redoCommandList.Count != 0; }
        }
        /// <summary>
        /// 変更が発生したか
        /// </summary>
        public bool IsChanged {
            // This is the same test as CanUndo: any kept step counts as a change.
            get { return undoCommandList.Count > 0; }
        }

        /// <summary>
        /// 操作対象の要素を指定して、処理を変更する
        /// </summary>
        public FrameworkElement ParentElement {
            get { return parentElement; }
            set {
                // The element can be set only while it is still null. A second assignment throws.
                if (parentElement != null) {
                    throw new System.InvalidOperationException("既にParentElementが設定されています");
                }
                parentElement = value;
            }
        }

        /// <summary>
        /// 保持しているコマンドに変更を追加します
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:スコープを失う前にオブジェクトを破棄")]
        public void Begin() {
            // A Begin issued before the matching End throws, so snapshots never nest on one
            // manager.
            if (isChanging) {
                throw new System.InvalidOperationException();
            }
            isChanging = true;

            // Panels take the composite path so that their child list and each child's state are
            // restored together.
            var panel = parentElement as Panel;
            if (panel == null) {
                var command = new CommandChange(parentElement);
                command.Begin();
                this.undoCommandList.Push(command);
            }
            else {
                CommandCollection cmdCollection = new CommandCollection();
                cmdCollection.CommandList.Add(new CommandChange(parentElement));
                cmdCollection.CommandList.Add(new CommandItems(panel));
                // Each child gets its own CommandManager, so a child that is itself a Panel
                // repeats this whole structure one level down.
                foreach (FrameworkElement child in panel.Children) {
                    cmdCollection.CommandList.Add(new CommandManager(child));
                }
                // Begin runs only after every child command has been added, so all parts take
                // their snapshot at the same moment.
                cmdCollection.Begin();
                this.undoCommandList.Push(cmdCollection);
            }

            // The trim runs after the push, so the count includes the new command. It also clears
            // the redo stack, so a new edit discards any undone steps.
            CutOffCommand();
        }
        /// <summary>
        /// 保持しているコマンドが実行中であることを解除します
        /// </summary>
        public void End() {
            // Calling End without a matching Begin is silently ignored.
            if (!isChanging) {
                return;
            }

            // The top of the stack is the command Begin pushed. Undo and Redo throw while
            // isChanging is set, so nothing else can have been pushed in between.
            CommandChange cmdChange = this.undoCommandList.Peek() as CommandChange;
            if (cmdChange != null) {
                cmdChange.End();
                if (!cmdChange.IsChanged) {
                    // An unchanged snapshot is popped so that Undo never replays an empty step.
                    this.undoCommandList.Pop().Dispose();
                }
            }
            else {
                CommandCollection cmdCollection = this.undoCommandList.Peek() as CommandCollection;
                cmdCollection.End();
                // CommandCollection.End has already removed its unchanged children, so a count of
                // zero means nothing in the panel changed.
                if (cmdCollection.CommandList.Count == 0) {
                    this.undoCommandList.Pop().Dispose();
                }
            }
            isChanging = false;
        }

        /// <summary>
        /// 保持しているコマンドを削除し、古いデータを削除してメモリを開放します
        /// </summary>
        public void Clear() {
            // Both stacks are emptied, leaving CanUndo and CanRedo false. The isChanging flag is
            // not touched.
            this.undoCommandList.Clear();
            this.redoCommandList.Clear();
        }

        /// <summary>
        /// 変更を一つ取り消します
        /// </summary>
        public void Undo() {
            // Undo is refused while a Begin is open.
            if (isChanging) {
                throw new System.InvalidOperationException();
            }

            // Undo on an empty history throws instead of doing nothing.
            if (!this.CanUndo) {
                throw new System.InvalidOperationException();
            }

            // The command moves to the redo stack before it is applied, so Redo can replay it
            // next.
            ICommand command = this.undoCommandList.Pop();
            this.redoCommandList.Push(command);
            command.Undo();
        }

        /// <summary>
        /// 取り消した変更を元に戻します
        /// </summary>
        public void Redo() {
            // Redo is refused while a Begin is open.
            if (isChanging) {
                throw new System.InvalidOperationException();
            }

            // Redo throws when nothing has been undone, or after a Begin has cleared the redo
            // stack.
            if (!this.CanRedo) {
                throw new System.InvalidOperationException();
            }

            // The command moves back to the undo stack before its new values are applied.
            ICommand command = this.redoCommandList.Pop();
            this.undoCommandList.Push(command);
            command.Redo();
        }

        #region IDisposable メンバ

        public void Dispose() {
            // Managed cleanup runs, and the finalizer is then suppressed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) {
            // Repeated calls do nothing once the disposed flag is set.
            if (!this.disposed) {
                if (this.undoCommandList != null) {
                    this.undoCommandList.Clear();
                    this.undoCommandList = null;
                }
                if (this.redoCommandList != null) {
                    this.redoCommandList.Clear();
                    this.redoCommandList = null;
                }
                this.parentElement = null;
                this.disposed = true;
            }
        }

        #endregion

        /// <summary>
        /// 古いコマンドを削除し、現在保持できるコマンド数以下になるようにする
        /// </summary>
        private void CutOffCommand() {
            // A MaxCount of zero or less means no limit. With MaxCount 3 and 5 entries, the stack
            // enumerates from the top, so Take(3) yields the three newest, newest first. Reverse
            // puts the oldest of those first, so the new stack pushes it first and the newest ends
            // up on top again, dropping the two oldest entries.
            if (MaxCount > 0 && undoCommandList.Count > MaxCount) {
                var tmpUndo = new Stack<ICommand>(undoCommandList.Take(MaxCount).Reverse().ToList());
                undoCommandList = tmpUndo;
            }
            // The redo stack is cleared on every Begin, whether or not trimming happened.
            redoCommandList.Clear();
        }

    }

}
