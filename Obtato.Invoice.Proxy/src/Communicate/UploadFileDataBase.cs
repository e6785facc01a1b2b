/*
 * Uploads a stream's contents by POST with a bearer token and the upload timeout to the URL that a
 * subclass returns from ServiceURL. The stream is first copied into a byte array and then sent
 * through CallJBoss. A returned reply maps through ObtatoWebUtility.GetInvoiceResponse with status
 * OK. An InvoiceWebException maps with its status code and body, and other exceptions propagate.
 */
using System;
using System.IO;
using Obtato.Invoice.Proxy.Communicate.WebHttp;
using Obtato.Invoice.Proxy.DataDef.Classes;
using Obtato.Invoice.Proxy.Exceptions;
using Obtato.Invoice.Proxy.Util;

namespace Obtato.Invoice.Proxy.Communicate
{
    /// <summary>
    /// アップロードベースクラス
    /// </summary>
    abstract class UploadFileDataBase : WebHttpComBase
    {

        #region  "Public Methods"

        /// <summary>
        /// UploadFileDataを実行する
        /// </summary>
        /// <param name="accessToken">アクセストークン</param>
        /// <param name="fs">アップロードするファイルデータのストリーム</param>
        /// <returns>戻り値データクラス</returns>
        public InvoiceResponse Execute(string accessToken, Stream fs)
        {

            try
            {
                // The stream is buffered in memory, reading from the stream's current position
                // to its end.
                byte[] fileData;
                // fs is neither rewound nor disposed here, so the caller owns it and must position
                // it. A stream already at its end produces an empty array.
                using (MemoryStream ms = new MemoryStream())
                {
                    fs.CopyTo(ms);
                    fileData = ms.ToArray();
                }

                // The whole file is held in memory and goes out as one body, whose length
                // CallJBoss sends as Content-Length.
                RequestInfo reqInfo = new RequestInfo()
                {
                    URL = this.ServiceURL,
                    ContentType = "application/JSON",
                    Method = "POST",
                    AccessToken = accessToken,
                    PostData = fileData,
                    TimeoutSec = ObtatoWebUtility.TimeoutUpload
                };

                using (CallJBoss cj = new CallJBoss())
                {
                    string response = cj.Execute(reqInfo);
                    return ObtatoWebUtility.GetInvoiceResponse(System.Net.HttpStatusCode.OK, response, null);
                }
            }
            catch (InvoiceWebException ex)
            {
                return ObtatoWebUtility.GetInvoiceResponse(ex.StatusCode, ex.ResponseBody, ex);
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

    }
}
