namespace Obtato.MessageCenter.Client
{
    using System;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// 引数のないコールバックを受け取って、動作を行うコマンド
    /// </summary>
    public sealed class DelegateCommand : ICommand
    {
        /// <summary>コマンド</summary>
        private Action execute;

        /// <summary>実行可能判定</summary>
        private Func<bool> canExecute;

        /// <summary>Initializes a new instance of the <see cref="DelegateCommand" /> class.</summary>
        /// <param name="execute">実行処理</param>
        public DelegateCommand(Action execute)
            : this(execute, () => true)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="DelegateCommand" /> class.</summary>
        /// <param name="execute">実行処理</param>
        /// <param name="canExecute">実行可否判定処理</param>
        public DelegateCommand(Action execute, Func<bool> canExecute)
        {
            // Both delegates must be non-null; they are stored as given and invoked only in
            // CanExecute and Execute.
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// 実行可否を判定する
        /// </summary>
        /// <returns>コマンドが実行可能かを表す bool</returns>
        public bool CanExecute() => this.canExecute();

        /// <summary>
        /// 登録してある実行コマンドを実行する
        /// </summary>
        public void Execute() => this.execute();

        #region ICommand members
        /// <summary>
        /// コマンドが実行可能かどうかを判定するメソッドに影響するイベントで発生するイベントです。
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Forwarding to CommandManager.RequerySuggested makes WPF re-query CanExecute on its
            // own input and focus changes. The command does not raise the event itself.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// コマンドの実行可否を判定します
        /// </summary>
        /// <param name="parameter">使用しないパラメータ</param>
        /// <returns>コマンドが実行可能かを表す bool</returns>
        bool ICommand.CanExecute(object parameter)
        {
            // The WPF parameter is ignored; this command takes no argument.
            return this.CanExecute();
        }

        /// <summary>
        /// コマンドを実行します
        /// </summary>
        /// <param name="parameter">使用しないパラメータ</param>
        void ICommand.Execute(object parameter)
        {
            // The WPF parameter is ignored; this command takes no argument.
            this.Execute();
        }
        #endregion
    }
}
