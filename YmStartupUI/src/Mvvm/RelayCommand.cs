using System;
using System.Windows.Input;

namespace Obtato.YmActivate.Mvvm
{
    /// <summary>
    /// A command whose sole purpose is to relay its functionality to other
    /// objects by invoking delegates. The default return value for the CanExecute
    /// method is 'true'.
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Fields

        readonly Action _execute;
        readonly Func<bool> _canExecute;

        #endregion // Fields

        #region Constructors

        /// <summary>
        /// 常に実行可能な command を作成します。
        /// </summary>
        /// <param name="execute">実行する処理</param>
        public RelayCommand(Action execute) : this(execute, null)
        {
        }

        /// <summary>
        /// command を作成します。
        /// </summary>
        /// <param name="execute">実行する処理</param>
        /// <param name="canExecute">実行可否を判定する処理</param>
        public RelayCommand(Action execute, Func<bool> canExecute)
        {
            // Rejecting null here lets Execute call _execute without a check.
            if (execute == null)
                throw new ArgumentNullException("execute");

            _execute = execute;
            _canExecute = canExecute;
        }

        #endregion // Constructors

        #region ICommand Members

        /// <summary>
        /// CanExecute が変化したときに発生する event handler です
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// CanExecuteChanged event をトリガーします
        /// </summary>
        public void OnCanExecuteChanged()
        {
            // Copying to a local means a handler removed between the check and the call cannot
            // cause a NullReferenceException.
            EventHandler canExecuteChanged = CanExecuteChanged;

            if (canExecuteChanged != null)
                canExecuteChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// command を実行してよいかを判定します
        /// </summary>
        /// <param name="parameter">command の引数です。ただしこの class では使用しません</param>
        /// <returns>command 実行可能なら true.</returns>
        public bool CanExecute(object parameter)
        {
            // A missing predicate means always executable. CanExecuteChanged is not tied to
            // CommandManager.RequerySuggested, so bound controls re-query only when
            // OnCanExecuteChanged is called.
            return _canExecute == null ? true : _canExecute();
        }

        /// <summary>
        /// command を実行します。
        /// </summary>
        /// <param name="parameter">command の引数です。ただしこの class では使用しません</param>
        public void Execute(object parameter)
        {
            // The command parameter is ignored.
            _execute();
        }
        #endregion // ICommand Members
    }

    /// <summary>
    /// A command whose sole purpose is to relay its functionality to other
    /// objects by invoking delegates. The default return value for the CanExecute
    /// method is 'true'.
    /// </summary>
    public class RelayCommand<T> : ICommand
    {
        #region Fields

        readonly Action<T> _execute;
        readonly Predicate<T> _canExecute;

        #endregion // Fields

        #region Constructors

        /// <summary>
        /// 常に実行可能な command を作成します。
        /// </summary>
        /// <param name="execute">実行する処理</param>
        public RelayCommand(Action<T> execute) : this(execute, null)
        {
        }

        /// <summary>
        /// command を作成します。
        /// </summary>
        /// <param name="execute">実行する処理</param>
        /// <param name="canExecute">実行可否を判定する処理</param>
        public RelayCommand(Action<T> execute, Predicate<T> canExecute)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");

            _execute = execute;
            _canExecute = canExecute;
        }
        #endregion // Constructors

        #region ICommand Members

        /// <summary>
        /// CanExecute が変化したときに発生する event handler です
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// CanExecuteChanged event をトリガーします
        /// </summary>
        public void OnCanExecuteChanged()
        {
            EventHandler canExecuteChanged = CanExecuteChanged;

            if (canExecuteChanged != null)
                canExecuteChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// command を実行してよいかを判定します
        /// </summary>
        /// <param name="parameter">command の引数です</param>
        /// <returns>command 実行可能なら true.</returns>
        public bool CanExecute(object parameter)
        {
            // A null parameter with a value-type T throws NullReferenceException on unboxing, and
            // a parameter of another type throws InvalidCastException. A control with no
            // CommandParameter passes null.
            return _canExecute == null ? true : _canExecute((T)parameter);
        }

        /// <summary>
        /// command を実行します。
        /// </summary>
        /// <param name="parameter">command の引数です</param>
        public void Execute(object parameter)
        {
            // The same cast rules as CanExecute apply here.
            _execute((T)parameter);
        }
        #endregion // ICommand Members
    }
}
