namespace Obtato.MessageCenter.Client
{
    using System;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// 実行可否を判定する処理付き、コマンドパラメータのコールバックを受け取る必要のあるコマンド
    /// </summary>
    /// <typeparam name="T">コマンドパラメータの型</typeparam>
    public sealed class DelegateCommand<T> : ICommand
    {
        /// <summary>コマンド</summary>
        private Action<T> execute;

        /// <summary>実行可能判定</summary>
        private Func<T, bool> canExecute;

        /// <summary>Initializes a new instance of the <see cref="DelegateCommand" /> class.</summary>
        /// <param name="execute">実行処理</param>
        public DelegateCommand(Action<T> execute)
            : this(execute, (p) => true)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="DelegateCommand" /> class.</summary>
        /// <param name="execute">実行処理</param>
        /// <param name="canExecute">実行可否判定処理</param>
        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            // Both delegates must be non-null; they are stored as given and invoked only in
            // CanExecute and Execute.
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// 実行可否を判定する
        /// </summary>
        /// <param name="parameter">コマンドパラメータ</param>
        /// <returns>コマンドが実行可能かを表す bool</returns>
        public bool CanExecute(T parameter) => this.canExecute(parameter);

        /// <summary>
        /// 登録してある実行コマンドを実行する
        /// </summary>
        /// <param name="parameter">コマンドパラメータ</param>
        public void Execute(T parameter) => this.execute(parameter);

        #region ICommand members
        /// <summary>
        /// コマンドが実行可能かどうかを判定するメソッドに影響するイベントで発生するイベントです。
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // CanExecuteChanged follows CommandManager.RequerySuggested; the command does not
            // raise it itself.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// コマンドの実行可否を判定します
        /// </summary>
        /// <param name="parameter">コマンドパラメータ</param>
        /// <returns>コマンドが実行可能かを表す bool</returns>
        bool ICommand.CanExecute(object parameter)
        {
            // Casting a null object to a value type throws, so null is mapped to default(T), for
            // example 0 for int. For reference types such as string, null is passed through as
            // null.
            if (parameter == null && typeof(T).IsValueType)
            {
                return this.CanExecute(default(T));
            }

            // A parameter that is not a T makes the cast throw InvalidCastException.
            return this.CanExecute((T)parameter);
        }

        /// <summary>
        /// コマンドを実行します
        /// </summary>
        /// <param name="parameter">コマンドパラメータ</param>
        void ICommand.Execute(object parameter)
        {
            // Null is mapped to default(T) for value types, the same as in CanExecute.
            if (parameter == null && typeof(T).IsValueType)
            {
                this.Execute(default(T));
            }
            else
            {
                this.Execute((T)parameter);
            }
        }
        #endregion
    }
}
