/*
 * Keeps undo and redo stacks of recorded changes to one root object. Begin or TryBegin starts a
 * CommandChange over the root and pushes it. End finishes that command, drops it if nothing
 * changed, trims the undo stack to MaxCount and clears the redo stack. Undo and Redo move the top
 * command between the two stacks and replay it; both throw while recording is in progress. The
 * manager is also the top of the Inspection chain that nested commands use to avoid tracking the
 * root twice.
 */
using System.Collections.Generic;
using System.Linq;

namespace Obtato.Elvevio.Presentation.UIComponents.UndoEx2
{
    public class CommandManager : ICommandManager, ICommand, System.IDisposable
    {
        /// <summary>
        /// True between Begin and End. It blocks Undo and Redo.
        /// </summary>
        private bool isChanging;
        private readonly object _beginSync = new object();

        private object parentElement;
        private Stack<ICommandChild> undoCommandList;
        private Stack<ICommandChild> redoCommandList;

        /// <summary>
        /// element may be null and then set once later through ParentElement.
        /// </summary>
        public CommandManager(object element)
        {
            parentElement = element;
            undoCommandList = new Stack<ICommandChild>();
            redoCommandList = new Stack<ICommandChild>();
        }

        /// <summary>
        /// 変更元となるオブジェクトを返します
        /// </summary>
        public object ParentElement
        {
            get
            {
                return parentElement;
            }
            set
            {
                // Write-once: after a non-null element is set, any later set throws.
                if (parentElement != null)
                {
                    throw new System.InvalidOperationException("既にParentElementが設定されています");
                }
                parentElement = value;
            }
        }

        /// <summary>
        /// Undo操作可能な回数を取得または設定します。0以下の場合は無制限となります
        /// </summary>
        public int MaxCount { get; set; }

        /// <summary>
        /// Undo操作を行うことができるかどうかを表す値を取得します
        /// </summary>
        public bool CanUndo
        {
            get { return !(this.isChanging) && this.undoCommandList.Count != 0; }
        }

        /// <summary>
        /// Redo操作を行うことができるかどうかを表す値を取得します
        /// </summary>
        public bool CanRedo
        {
            get { return !(this.isChanging) && this.redoCommandList.Count != 0; }
        }

        /// <summary>
        /// Begin処理を実行したかどうかを表す値を取得します
        /// </summary>
        public bool IsBegin
        {
            get
            {
                return this.isChanging;
            }
        }

        /// <summary>
        /// 変更操作の記録を開始します
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:スコープを失う前にオブジェクトを破棄")]
        public void Begin()
        {
            lock (this._beginSync)
            {
                // A nested Begin throws. Use TryBegin to start only when no recording is in
                // progress.
                if (this.isChanging)
                {
                    throw new System.InvalidOperationException();
                }

                this.isChanging = true;
                CommandChange command = new CommandChange(this, parentElement);
                command.Begin();
                this.undoCommandList.Push(command);   // 最初にプロパティの状態を記録しておく
            }
        }

        /// <summary>
        /// すでにBeginが呼ばれていない場合のみ、変更操作の記録を開始します
        /// </summary>
        /// <returns>開始できたかどうか</returns>
        public bool TryBegin()
        {
            // Shares the lock with Begin. Because a C# lock is reentrant, Begin can take it again
            // while TryBegin holds it.
            lock (this._beginSync)
            {
                if (this.IsBegin)
                {
                    return false;
                }
                this.Begin();
                return true;
            }
        }

        /// <summary>
        /// 変更操作の記録を終了します
        /// </summary>
        public void End()
        {
            // End without a matching Begin does nothing.
            if (!this.isChanging)
            {
                return;
            }

            var command = this.undoCommandList.Peek();
            if (command != null)
            {
                command.End();
                // If nothing changed, the command is removed so that no empty undo step remains.
                if (!command.IsChanged)
                {
                    command = this.undoCommandList.Pop();
                    command.Dispose();
                }
            }
            // The redo history is cleared on every End that follows a Begin, whether or not a
            // change was kept.
            this.CutOffCommand();
            this.isChanging = false;
        }

        /// <summary>
        /// 記録した操作履歴をすべて破棄します
        /// </summary>
        public void Clear()
        {
            this.undoCommandList.Clear();
            this.redoCommandList.Clear();
        }

        /// <summary>
        /// 元に戻す操作を実行します
        /// </summary>
        public void Undo()
        {
            if (this.isChanging)
            {
                throw new System.InvalidOperationException();
            }
            if (!this.CanUndo)
            {
                throw new System.InvalidOperationException();
            }

            // The command moves to the redo stack before its Undo runs.
            var command = this.undoCommandList.Pop();
            this.redoCommandList.Push(command);
            command.Undo();
        }

        /// <summary>
        /// やり直す操作を実行します
        /// </summary>
        public void Redo()
        {
            if (this.isChanging)
            {
                throw new System.InvalidOperationException();
            }
            if (!this.CanRedo)
            {
                throw new System.InvalidOperationException();
            }

            var command = this.redoCommandList.Pop();
            this.undoCommandList.Push(command);
            command.Redo();
        }

        /// <summary>
        /// 要素が検査対象のオブジェクトが存在するかどうかを判定します
        /// </summary>
        /// <param name="element">検査対象のオブジェクト</param>
        /// <returns>検査対象のオブジェクトが存在するかどうか</returns>
        public bool Inspection(object element)
        {
            // Compares the reference with the root element.
            return this.parentElement == element;
        }

        #region Dispose処理
        public void Dispose()
        {
            //マネージ解放    丸投げ
            Dispose(true);
            // Managed cleanup has been done, so the finalizer does not need to run.
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.undoCommandList != null)
                {
                    this.undoCommandList.Clear();
                    this.undoCommandList = null;
                }

                if (this.redoCommandList != null)
                {
                    this.redoCommandList.Clear();
                    this.redoCommandList = null;
                }

                this.parentElement = null;
            }
        }

        ~CommandManager()
        {
            Dispose(false);
        }
        #endregion
        private void CutOffCommand()
        {
            // Trimming happens only here, at the end of a recording, and only when MaxCount is
            // positive.
            if (this.MaxCount > 0 && this.undoCommandList.Count > this.MaxCount)
            {
                // Enumerating a Stack yields the newest item first. Take keeps the newest MaxCount
                // items, and Reverse pushes them back oldest first. For example, MaxCount 2 with a
                // stack of c, b, a (top first) becomes c, b.
                this.undoCommandList = new Stack<ICommandChild>(this.undoCommandList.Take(this.MaxCount).Reverse());
            }

            this.redoCommandList.Clear();
        }
    }
}
