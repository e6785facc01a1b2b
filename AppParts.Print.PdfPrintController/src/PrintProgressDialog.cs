/*
 * Shows a modal progress window while the print work runs on a BackgroundWorker, and records any
 * error from that work in MsgMgr. Run stores the quality settings, then ShowDialog blocks, and the
 * Shown handler starts the worker. DoWork runs PrintPdf with this dialog as its source of file
 * paths, file count, page settings and cancel flag. Progress and completion come back through the
 * worker events, and completion closes the form, which returns control from ShowDialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;
using AppParts.Print.PdfPrintController.Properties;

namespace AppParts.Print.PdfPrintController
{
    /// <summary>
    /// Modal progress dialog around the print work: PrintPdf runs on a background worker, reads the
    /// job from this dialog, reports each file and checks for cancel. The dialog closes when it ends.
    /// </summary>
    internal sealed class PrintProgressDialog : Form
    {
        private readonly PdfFileManager _fileManager;
        private readonly BackgroundWorker _worker = new BackgroundWorker();
        /// <summary>
        /// Written by Run before the worker starts, then read on the worker thread by DoWork.
        /// </summary>
        private AdditionalPrintQuality _additionalQuality;
        private double _binaryThreshold;

        private ProgressBar ProgressBar;
        private Button ButtonCancel;

        public PrintProgressDialog(PdfFileManager fileManager, string documentName, PageSettings pageSetting, Dictionary<int, string> dstPdfFiles)
        {
            this.InitializeComponent();
            this._fileManager = fileManager;
            this.DocumentName = documentName;
            this.PageSetting = pageSetting;
            this.DstPdfFiles = dstPdfFiles;
            this.MsgMgr = new MessageManager();

            this._worker.WorkerReportsProgress = true;
            this._worker.WorkerSupportsCancellation = true;
            this._worker.DoWork += (sender, e) => new PrintPdf().PrintOut(this, this._additionalQuality, this._binaryThreshold);
            this._worker.ProgressChanged += (sender, e) => this.ProgressBar.Value = e.ProgressPercentage;
            // An exception thrown by PrintPdf arrives here as e.Error. Since the form has no
            // control box, this Close is how the dialog normally ends.
            this._worker.RunWorkerCompleted += (sender, e) =>
            {
                if (e.Error != null)
                {
                    this.MsgMgr.LatestException = e.Error;
                }
                Close();
            };
        }

        #region Properties
        /// <summary>PDF output (copies to DstPdfFiles) instead of a printer.</summary>
        public bool IsOutputPdf { get { return this.DstPdfFiles != null; } }

        public PageSettings PageSetting { get; private set; }

        public string DocumentName { get; private set; }

        /// <summary>Key: index of the source file; Value: destination path.</summary>
        public Dictionary<int, string> DstPdfFiles { get; private set; }

        public MessageManager MsgMgr { get; private set; }

        public bool CancellationPending { get { return this._worker.CancellationPending; } }
        #endregion

        /// <summary>
        /// Shows the dialog and runs the print work until it ends or is cancelled.
        /// </summary>
        public void Run(IWin32Window owner, AdditionalPrintQuality additionalQuality, double binaryThreshold)
        {
            this._additionalQuality = additionalQuality;
            this._binaryThreshold = binaryThreshold;
            // Starting the worker in Shown rather than before ShowDialog means the window exists
            // when progress and completion are raised on the UI thread.
            this.Shown += (sender, e) => this._worker.RunWorkerAsync();
            ShowDialog(owner);
        }

        /// <summary>Reports that the file at index is being processed.</summary>
        public void ReportProgress(int index)
        {
            int count = GetDtoCount();
            // With 4 files, index 0 gives 25 and index 3 gives 100; an empty job reports 100. The
            // clamp keeps an index past the count from pushing ProgressBar.Value above 100, which
            // would throw.
            int percent = (count == 0) ? 100 : (index + 1) * 100 / count;
            this._worker.ReportProgress(Math.Max(0, Math.Min(100, percent)));
        }

        public int GetDtoCount()
        {
            return this._fileManager.Dto.GetDtoCount();
        }

        public string GetPdfFilePath(int index)
        {
            return this._fileManager.GetPdfFilePath(index);
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            // CancelAsync only sets CancellationPending, which PrintPdf polls, so the work runs on
            // until it checks. Disabling the button stops repeated clicks in the meantime.
            this.ButtonCancel.Enabled = false;
            this._worker.CancelAsync();
        }

        private void InitializeComponent()
        {
            this.ProgressBar = new ProgressBar();
            this.ButtonCancel = new Button();
            this.SuspendLayout();
            this.ProgressBar.Location = new System.Drawing.Point(12, 12);
            this.ProgressBar.Size = new System.Drawing.Size(300, 23);
            this.ButtonCancel.Location = new System.Drawing.Point(222, 45);
            this.ButtonCancel.Size = new System.Drawing.Size(90, 23);
            this.ButtonCancel.Text = "キャンセル";
            this.ButtonCancel.Click += new EventHandler(this.ButtonCancel_Click);
            this.ClientSize = new System.Drawing.Size(324, 80);
            this.Controls.Add(this.ProgressBar);
            this.Controls.Add(this.ButtonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "印刷中";
            this.Icon = Resources.hanbai;
            this.ResumeLayout(false);
        }
    }
}
