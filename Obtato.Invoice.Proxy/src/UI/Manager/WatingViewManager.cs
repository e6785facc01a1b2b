/*
 * Runs a function on a BackgroundWorker while a modal waiting window is shown, then returns the
 * function's result. Show starts the worker and blocks in ShowDialog. On completion the handler
 * stores the result and sets CloseWindow on the view model, and Show returns _ExeResult once the
 * dialog ends. The function receives a ProgressManager whose message callback updates the view
 * model's Message.
 */
using System;
using System.ComponentModel;
using Obtato.Invoice.Proxy.UI.View;
using Obtato.Invoice.Proxy.UI.ViewModel;

namespace Obtato.Invoice.Proxy.UI.Manager
{
    internal class WatingViewManager<T> where T : struct
    {
        private readonly BackgroundWorker _Worker;
        private readonly Func<ProgressManager, T> _ExeAction;
        private readonly ProgressManager _ProgressManager;
        private readonly WatingView _View;
        private readonly WatingViewModel _ViewModel;
        private T _ExeResult;

        public WatingViewManager(Func<ProgressManager, T> exeAction)
        {
            _View = new WatingView();
            _ViewModel = new WatingViewModel();
            _View.DataContext = _ViewModel;

            _Worker = new BackgroundWorker();
            _Worker.DoWork += Worker_DoWork;
            _Worker.RunWorkerCompleted += Worker_RunWorkerCompleted;

            _ProgressManager = new ProgressManager(_View, NotifyMessage);
            _ExeAction = exeAction;
        }

        public T Show(IntPtr handle)
        {
            // Setting Owner parents the WPF window to the native handle, so the dialog stays above
            // the caller's window.
            var helper = new System.Windows.Interop.WindowInteropHelper(_View) { Owner = handle };

            // The worker starts before ShowDialog so the work runs while the modal loop pumps
            // messages; the completed handler then runs on this UI thread.
            _Worker.RunWorkerAsync();
            _View.ShowDialog();

            return _ExeResult;
        }

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                e.Result = _ExeAction(_ProgressManager);
            }
            catch(Exception)
            {
                throw;
            }
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // A failure is rethrown from the completed handler, so _ExeResult keeps its
                // default value while finally still flags the window to close.
                if (e.Error != null)
                    throw e.Error;

                _ExeResult = (T)e.Result;
            }
            finally
            {
                _ViewModel.CloseWindow = true;
            }
        }

        private void NotifyMessage(string message)
        {
            _ViewModel.Message = message;
        }
    }
}
