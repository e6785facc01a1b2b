/*
 * Runs the external YAtena module with the application main window's handle, either for an invoice
 * export with two files or for an address book export with one. Each run records an operation log
 * entry first.
 */
using System;
using System.Windows.Interop;
using Unity;
using Obtato.App.Atena;
using Obtato.Common.Core;
using Obtato.Seikyu.BizLogic.DI;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    [CoverageExclusive("宛名モジュールのラッパークラスのため")]
    public class AtenaService : IAtenaService
    {
        private const string PRODUCTTYPE = "Seikyu";

        public void RunInvoice(string addressFilePath, string invoiceFilePath)
        {
            IntPtr handle = IntPtr.Zero;

            // Application.Current.MainWindow must be set; the handle is zero if that window has no
            // native window yet.
            WindowInteropHelper helper =
                new WindowInteropHelper(
                    System.Windows.Application.Current.MainWindow);
            handle = helper.Handle;

            try
            {
                YAtena yAtena = new YAtena();

                // The log entry is written before AtenaMain, so it is recorded even when the
                // export then fails.
                UnitySingleton
                    .Container.Resolve<IOpeLogService>()
                    .WriteOpeLogByName("送り状の書き出し", 1);

                yAtena.AtenaMain(
                    PRODUCTTYPE, "I", handle, addressFilePath, invoiceFilePath);
            }
            catch (Exception)
            {
                // Exceptions reach the caller unchanged, with the stack trace kept by the bare
                // throw.
                throw;
            }
        }

        public void RunAddressBook(string addressFilePath)
        {
            IntPtr handle = IntPtr.Zero;

            WindowInteropHelper helper =
                new WindowInteropHelper(
                    System.Windows.Application.Current.MainWindow);
            handle = helper.Handle;

            try
            {
                YAtena yAtena = new YAtena();

                UnitySingleton
                    .Container.Resolve<IOpeLogService>()
                    .WriteOpeLogByName("住所録の書き出し", 1);

                yAtena.AtenaMain(
                    PRODUCTTYPE, "A", handle, addressFilePath, "");
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}
