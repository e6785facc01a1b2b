/*
 * Run, on a background thread started by Download, does the work in this order. It reports
 * Executing. When asked, it looks up the customer number and raises CustomerNumberFixed. It
 * fetches /faq and /news from the trimmed center URL into whichever paths are set, checking the
 * cancel flag before each step. Finally it reports Completed, Canceled or Failed. Both events are
 * raised on the worker thread. GetStatus and Dispose wait on that thread with Join, and
 * lastErrorUrl holds the last URL whose request threw.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using Obtato.YmCommon.BizLogic.ProductApp;

namespace Obtato.YmActivate.Center
{
    /// <summary>
    /// Downloads the FAQ and news lists from the product's information center (its CenterUrl) into
    /// files on a worker thread, after fixing the customer number when asked to.
    /// </summary>
    public sealed class CenterDownload : IDisposable
    {
        public class CustomerNumberEventArgs : EventArgs
        {
            public CustomerNumberEventArgs(string customerNumber)
            {
                CustomerNumber = customerNumber;
            }

            public string CustomerNumber { get; private set; }
        }

        private readonly ProductInfo productInfo;
        private Thread thread;
        /// <summary>
        /// SetCancel writes this from another thread and the worker reads it between steps; a
        /// request already under way runs to its end or timeout.
        /// </summary>
        private volatile bool isCancel;
        /// <summary>
        /// Written by the worker in Get and read by GetLastErrorUrl; Download resets it to null.
        /// </summary>
        private string lastErrorUrl;

        public CenterDownload(ProductInfo productInfo)
        {
            this.productInfo = productInfo;
        }

        public event EventHandler<CenterDownloadStatusEventArgs> DownloadStatusChanged;

        public event EventHandler<CustomerNumberEventArgs> CustomerNumberFixed;

        /// <summary>
        /// Empty: the FAQ list is not downloaded.
        /// </summary>
        public string FaqFilePath { get; set; }

        /// <summary>
        /// Empty: the news list is not downloaded.
        /// </summary>
        public string InfoFilePath { get; set; }

        public bool IsNeedRefreshCustomerNo { get; set; }

        /// <summary>
        /// Customer number used when the center rejects the product's own.
        /// </summary>
        public string NonRegisterCustomerNo { get; set; }

        public int TimeoutSec { get; set; }

        public void Download()
        {
            isCancel = false;
            lastErrorUrl = null;
            thread = new Thread(Run);
            // A background thread does not keep the process alive at exit.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Waits up to millisecondsTimeout for a running download to end.
        /// </summary>
        public ThreadStatus GetStatus(int millisecondsTimeout)
        {
            Thread current = thread;
            if (current == null)
            {
                return ThreadStatus.THREAD_NOTSTARTED;
            }
            // Join returns true once the thread has ended. A timeout of 0 polls without waiting,
            // and Timeout.Infinite (-1) waits until the end.
            return current.Join(millisecondsTimeout) ? ThreadStatus.THREAD_END : ThreadStatus.THREAD_EXECUTEING;
        }

        public void SetCancel()
        {
            isCancel = true;
        }

        public string GetLastErrorUrl()
        {
            return lastErrorUrl;
        }

        public void Dispose()
        {
            // Cancelling first lets the worker skip its remaining steps, and the Join without a
            // timeout waits for the step in progress.
            SetCancel();
            if (thread != null)
            {
                thread.Join();
            }
        }

        private void Run()
        {
            // Raised before any check, so a product without a center URL reports Executing and
            // then Failed.
            OnStatusChanged(CenterDownloadStatus.Executing);
            CenterDownloadStatus status;
            try
            {
                string centerUrl = productInfo.ModuleDefInfo == null ? null : productInfo.ModuleDefInfo.CenterUrl;
                if (string.IsNullOrEmpty(centerUrl))
                {
                    throw new InvalidOperationException("No information center is set for the product.");
                }
                centerUrl = centerUrl.TrimEnd('/');
                if (IsNeedRefreshCustomerNo && !isCancel)
                {
                    RefreshCustomerNumber(centerUrl);
                }
                if (!string.IsNullOrEmpty(FaqFilePath) && !isCancel)
                {
                    File.WriteAllText(FaqFilePath, Get(centerUrl + "/faq"));
                }
                if (!string.IsNullOrEmpty(InfoFilePath) && !isCancel)
                {
                    File.WriteAllText(InfoFilePath, Get(centerUrl + "/news"));
                }
                // A cancel that arrives after the last step still reports Canceled, even though
                // both files were written.
                status = isCancel ? CenterDownloadStatus.Canceled : CenterDownloadStatus.Completed;
            }
            catch (Exception)
            {
                // This catches any failure: a missing URL, a request without an answer, a file
                // write, or an exception from a CustomerNumberFixed handler.
                status = CenterDownloadStatus.Failed;
            }
            OnStatusChanged(status);
        }

        /// <summary>
        /// Asks the center for the product's customer number; a refusal (an HTTP error answer) gives
        /// the alternative number, no answer at all fails the download.
        /// </summary>
        private void RefreshCustomerNumber(string centerUrl)
        {
            // With no AccountInfo, an empty customer parameter is sent.
            string customerNo = productInfo.AccountInfo == null ? null : productInfo.AccountInfo.CustomerNo;
            string number;
            try
            {
                number = Get(string.Format("{0}/customer?product={1}&customer={2}", centerUrl,
                    productInfo.ModuleDefInfo.ProductID, Uri.EscapeDataString(customerNo ?? string.Empty))).Trim();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                // Get recorded this URL before rethrowing; clearing it keeps a refused lookup from
                // counting as the error URL.
                lastErrorUrl = null;
                number = NonRegisterCustomerNo;
            }
            // The event also fires for the alternative number, which may be null if
            // NonRegisterCustomerNo was never set.
            if (CustomerNumberFixed != null)
            {
                CustomerNumberFixed(this, new CustomerNumberEventArgs(number));
            }
        }

        private string Get(string url)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                // A value of 0 or less keeps HttpWebRequest's default timeout; 30 becomes 30000
                // ms.
                if (TimeoutSec > 0)
                {
                    request.Timeout = TimeoutSec * 1000;
                }
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception)
            {
                // The URL is recorded before the rethrow, and the bare throw keeps the original
                // stack trace.
                lastErrorUrl = url;
                throw;
            }
        }

        private void OnStatusChanged(CenterDownloadStatus status)
        {
            if (DownloadStatusChanged != null)
            {
                DownloadStatusChanged(this, new CenterDownloadStatusEventArgs(status));
            }
        }
    }
}
