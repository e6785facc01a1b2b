/*
 * Table-driven checks of how CodeManager turns invoice, user-info and Peppol responses into code
 * strings, and of which codes it counts as retryable or as client errors.
 */
using System.Net;
using Obtato.Invoice.Proxy.DataDef.Classes;
using Obtato.Invoice.Proxy.Util;
using Xunit;

namespace Obtato.Invoice.Proxy.Tests
{
    public class CodeManagerTests
    {
        /// <summary>
        /// Rows with an HTTP status and a body cover answers from the server, while rows with only
        /// a WebExceptionStatus cover failures with no answer. For example, status 500 with body
        /// error code 50010 must give 1150010, and 200 with body status ok gives 0.
        /// </summary>
        [Theory]
        [InlineData(200, "ok", null, null, "0")]
        [InlineData(500, "error", "50010", null, "1150010")]
        [InlineData(400, "error", "40030", null, "1040030")]
        [InlineData(503, null, null, null, "2150310")]
        [InlineData(401, null, null, null, "2040110")]
        [InlineData(null, null, null, WebExceptionStatus.Timeout, "2100030")]
        [InlineData(null, null, null, WebExceptionStatus.TrustFailure, "2100020")]
        [InlineData(null, null, null, WebExceptionStatus.ConnectFailure, "2100010")]
        public void Invoice_answers_map_to_codes(int? status, string bodyStatus, string apiCode, WebExceptionStatus? failure, string expected)
        {
            // ResponseBody stays null when no body status is given, as in the bare 503 and 401
            // rows and the transport-failure rows.
            var res = new InvoiceResponse
            {
                StatusCode = (HttpStatusCode?)status,
                ExceptionStatus = failure,
                ResponseBody = bodyStatus == null ? null : new InvoiceResponseBody { Status = bodyStatus, ErrorCode = apiCode },
            };
            Assert.Equal(expected, CodeManager.GetErrorCode(res));
        }

        [Theory]
        [InlineData("200", "0")]
        [InlineData("401", "3040110")]
        [InlineData("500", "3150010")]
        public void User_info_answers_map_to_codes(string statusCode, string expected)
        {
            var res = new UserInfoResponse { UserInfoAR = new UserInfoAccessRight { StatusCode = statusCode } };
            Assert.Equal(expected, CodeManager.GetErrorCode(res));
        }

        /// <summary>
        /// Every row answers HTTP 200 with status ok, so only Message decides: not_registered and
        /// not_exists each give a code, and registered gives 0.
        /// </summary>
        [Theory]
        [InlineData("not_registered", "9005020")]
        [InlineData("not_exists", "9005030")]
        [InlineData("registered", "0")]
        public void Peppol_ok_answers_map_by_message(string message, string expected)
        {
            var res = new PeppolInvoiceResponse { StatusCode = HttpStatusCode.OK, ResponseBody = new PeppolInvoiceResponseBody { Status = "ok", Message = message } };
            Assert.Equal(expected, CodeManager.GetErrorCode(res));
        }

        /// <summary>
        /// In these rows only 1150010 and 2150310 are retried, and only 9003020 counts as a client
        /// error. Code 0 is neither.
        /// </summary>
        [Theory]
        [InlineData("0", false, false)]
        [InlineData("1040010", false, false)]
        [InlineData("1150010", true, false)]
        [InlineData("2150310", true, false)]
        [InlineData("2040110", false, false)]
        [InlineData("9003020", false, true)]
        public void Retry_and_client_codes(string code, bool retry, bool client)
        {
            Assert.Equal(retry, CodeManager.IsRetryCode(code));
            Assert.Equal(client, CodeManager.IsClientErrorCode(code));
        }
    }
}
