/*
 * Drives InvoiceProxy's public calls end to end against the InvoiceWebApiServer that ApiFixture
 * sets up. Each test checks the returned error code and then what the server stored or which page
 * was recorded. Before calling, a test puts its user on the server, writes the token into the
 * shared memory block and sets UserInfoCheckAuth as Linking would, so the calls get past their
 * login and linking checks. The fixture is shared by the whole class, so each test uses its own
 * token and user id, and users left by earlier tests do not interfere.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Obtato.CommonApp.CCProxy;
using Obtato.Invoice.Proxy.Communicate;
using Obtato.Invoice.Proxy.DataDef.Classes;
using Obtato.Invoice.Proxy.DataDef.Enums;
using Obtato.Invoice.Proxy.DataDef.Structs;
using Obtato.Invoice.Proxy.MMF;
using Obtato.Invoice.Proxy.Util;
using Obtato.Invoice.WebApi.StandIn;
using Xunit;

namespace Obtato.Invoice.Proxy.Tests
{
    public class InvoiceProxyTests : IClassFixture<ApiFixture>
    {
        private readonly ApiFixture f;

        public InvoiceProxyTests(ApiFixture f) { this.f = f; }

        /// <summary>A logged-in user, linked as Linking leaves UserInfoCheckAuth.</summary>
        private StandInUser LinkedUser(string token, string userId)
        {
            // The server accepts this token for this user id, and the memory block then hands the
            // token to the proxy.
            var user = f.Server.AddUser(token, userId);
            f.WriteToken(token);
            // UserInfoCheckAuth is one shared instance, so it is reset on every call. UserId must
            // match the id the server returns for the token, otherwise uploads give 9003020, as
            // the error test shows.
            UserInfoCheckAuth.Instance.UserId = userId;
            UserInfoCheckAuth.Instance.AccessToken = null;
            return user;
        }

        private static string TempFile(string text)
        {
            // GetTempFileName creates an empty file, which is then overwritten with the text. The
            // file is not deleted afterwards.
            var path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>The last page recorded by the CCProxy stand-in (other parts' pages skipped).</summary>
        private static string LastShown()
        {
            // Last throws when no line matches, so a caller needs a vouchers or Peppol page to
            // have been shown already.
            return File.ReadAllLines(ShownPages.RecordPath).Last(l => l.Contains("/vouchers") || l.Contains("/peppol/"));
        }

        [Theory]
        [InlineData(0, "/upload/delivery")]
        [InlineData(1, "/upload/copy")]
        [InlineData(2, "/upload/delivery-without-tax")]
        [InlineData(3, "/upload/copy-without-tax")]
        public void Upload_posts_the_file_to_its_endpoint(int kind, string path)
        {
            LinkedUser("tok-up" + kind, "user-up" + kind);
            var file = TempFile("voucher " + kind);
            // Indexed by kind in the same order as the InlineData rows, so kind 2 calls the
            // without-tax delivery upload and expects /upload/delivery-without-tax.
            var uploads = new Func<IntPtr, string, UploadResult>[]
            {
                f.Proxy.UploadDeliveryFile, f.Proxy.UploadCopyFile,
                f.Proxy.UploadDeliveryVoucherWithoutTaxFile, f.Proxy.UploadCopyVoucherWithoutTaxFile,
            };

            Assert.Equal("0", uploads[kind](IntPtr.Zero, file).ErrorCode);
            var stored = f.Server.Uploads.Last();
            Assert.Equal(path, stored.Path);
            Assert.Equal(File.ReadAllBytes(file), stored.Data);
        }

        [Fact]
        public void Upload_reports_token_file_user_and_server_errors()
        {
            var file = TempFile("x");
            // The state is built up step by step. With no block the call gives 9003060, and with a
            // block whose status is not logged in it gives 9003010. After that, a linked user lets
            // the file and server errors through.
            f.RemoveToken();
            Assert.Equal("9003060", f.Proxy.UploadDeliveryFile(IntPtr.Zero, file).ErrorCode);
            f.WriteToken("tok-err", loggedIn: false);
            Assert.Equal("9003010", f.Proxy.UploadDeliveryFile(IntPtr.Zero, file).ErrorCode);

            LinkedUser("tok-err", "user-err");
            Assert.Equal("9003040", f.Proxy.UploadCopyFile(IntPtr.Zero, file + ".missing").ErrorCode);
            // The next request to /upload/copy answers 400 with API code 40030. The proxy reports
            // this as 1040030 and also puts that code into the message.
            f.Server.FailNext("/upload/copy", 400, "40030");
            var refused = f.Proxy.UploadCopyFile(IntPtr.Zero, file);
            Assert.Equal("1040030", refused.ErrorCode);
            Assert.Contains("1040030", refused.ErrorMessage);

            // A valid token whose user id differs from UserInfoCheckAuth.UserId gives 9003020. A
            // token the server does not know gives 3040110, the code CodeManager maps from a
            // user-info 401.
            f.Server.AddUser("tok-other", "someone-else");
            f.WriteToken("tok-other");
            Assert.Equal("9003020", f.Proxy.UploadDeliveryFile(IntPtr.Zero, file).ErrorCode);
            f.WriteToken("tok-unknown");
            Assert.Equal("3040110", f.Proxy.UploadDeliveryFile(IntPtr.Zero, file).ErrorCode);
        }

        [Fact]
        public void Upload_retries_after_a_5xx_and_sends_the_whole_file_again()
        {
            LinkedUser("tok-retry", "user-retry");
            var file = TempFile("the whole file, not zeros");
            // Only the next request fails with 503, which maps to the retryable 2150310. The call
            // still ends with 0, and the stored data proves the resent body holds the file's real
            // bytes.
            f.Server.FailNext("/upload/copy-without-tax", 503);

            Assert.Equal("0", f.Proxy.UploadCopyVoucherWithoutTaxFile(IntPtr.Zero, file).ErrorCode);
            Assert.Equal(File.ReadAllBytes(file), f.Server.Uploads.Last().Data);
        }

        [Fact]
        public void Peppol_upload_stores_the_invoice_and_reports_error_details()
        {
            LinkedUser("tok-peppol", "user-peppol");
            var file = TempFile("{\"invoice\":1}");
            Assert.Equal("0", f.Proxy.UploadPeppolInvoiceFile(IntPtr.Zero, file).ErrorCode);
            Assert.Equal("/peppol/invoice", f.Server.Uploads.Last().Path);

            // The two detail strings must appear in the message joined by a comma with no space.
            f.Server.FailNext("/peppol/invoice", 400, "40010", "line 3: no receiver", "line 9: bad tax");
            var result = f.Proxy.UploadPeppolInvoiceFile(IntPtr.Zero, file);
            Assert.Equal("1040010", result.ErrorCode);
            Assert.Contains("line 3: no receiver,line 9: bad tax", result.ErrorMessage);
        }

        [Fact]
        public void Peppol_status_follows_the_users_registration()
        {
            // A user without a PeppolId gives 9005020, the same code as a not_registered answer.
            // Setting PeppolId on the server's user object turns the next answer into 0.
            var user = LinkedUser("tok-status", "user-status");
            var result = f.Proxy.GetParticipantPeppolIDStatus(IntPtr.Zero);
            Assert.Equal("9005020", result.ErrorCode);
            Assert.Contains("9005020", result.ErrorMessage);

            user.PeppolId = "0188:1234567890123";
            Assert.Equal("0", f.Proxy.GetParticipantPeppolIDStatus(IntPtr.Zero).ErrorCode);
        }

        [Fact]
        public void Peppol_existence_answers_with_the_document_types()
        {
            f.Server.AddUser("tok-exist", "user-exist");
            f.WriteToken("tok-exist");
            // UserInfoCheckAuth is left as earlier tests set it. The participant is stored with
            // document types 1 and 3, which come back joined as "1,3", while an unknown id gives
            // 9005030 and IsExist false.
            f.Server.AddParticipant("0188:999", 1, 3);

            var found = f.Proxy.GetExistsPeppolIDWithDocumentTypes(IntPtr.Zero, "0188:999");
            Assert.Equal("0", found.ErrorCode);
            Assert.True(found.IsExist);
            Assert.Equal("1,3", found.DocumentTypes);
            var missing = f.Proxy.GetExistsPeppolIDWithDocumentTypes(IntPtr.Zero, "0188:000");
            Assert.Equal("9005030", missing.ErrorCode);
            Assert.False(missing.IsExist);
        }

        [Fact]
        public void Page_calls_open_the_page_the_licences_choose()
        {
            var user = f.Server.AddUser("tok-page", "user-page");
            f.WriteToken("tok-page");
            // With no licences the vouchers call opens the introduction page. Once licence
            // 1000000092 is added, the plain vouchers URL is opened instead.
            Assert.Equal(CommonResultEnum.Success, f.Proxy.ShowVouchersService(IntPtr.Zero).Result);
            Assert.EndsWith("/vouchers/introduction", LastShown());

            user.VoucherLicences.Add(1000000092);
            f.Proxy.ShowVouchersService(IntPtr.Zero);
            Assert.Equal(f.Server.BaseUrl + "/vouchers", LastShown());
            Assert.Equal(CommonResultEnum.Success, f.Proxy.ShowPeppolSentDataList(IntPtr.Zero).Result);
            Assert.Equal(f.Server.BaseUrl + "/peppol/sent", LastShown());
            Assert.Equal(CommonResultEnum.Success, f.Proxy.ShowPeppolIDRegistration(IntPtr.Zero).Result);
            Assert.Equal(f.Server.BaseUrl + "/peppol/registration", LastShown());
        }

        /// <summary>
        /// Linking's own window is WPF (not under Mono): its steps up to the activation check, in its
        /// order, through the classes it calls. No activation manager is installed, so 011 cannot be
        /// initialised: the check refuses and Linking ends with 9000000.
        /// </summary>
        [Fact]
        public void Linking_steps_end_at_the_activation_check()
        {
            var user = f.Server.AddUser("tok-link", "user-link");
            user.ServiceLicences.Add(1000000093);
            f.WriteToken("tok-link");

            // Reads back the token that WriteToken stored, then fetches user info with it. The
            // licence added above must appear in ServiceLicenceList.
            var token = MMFDataGetter.GetAccessTokenFromMMF();
            var info = new GetUserInfo().Execute(token);
            Assert.Equal("0", CodeManager.GetErrorCode(info));
            Assert.Contains(info.UserInfoAR.UserInfo.ServiceLicenceList, l => l.LicenceCode == 1000000093);

            // The refusal arrives wrapped in TargetInvocationException, so the real exception type
            // is read from InnerException and compared by name.
            var refused = Assert.Throws<TargetInvocationException>(() => new ProductActivateInfoManager(PathManager.ExecutableProductPath));
            Assert.Equal("NotInstalledStartupException", refused.InnerException.GetType().Name);
            Assert.Contains("9000000", new MessageManager().GetErrorMessage("9000000", new MessageParam { ErrorCode = "9000000" }));
        }

        [Fact]
        public void Link_calls_behind_the_check_issue_confirm_and_renew_the_key()
        {
            f.Server.AddUser("tok-key", "user-key");
            // Linking issues a data identification key for Office A, and CheckLinking with the
            // same office and key answers 0.
            var key = new Linking().Execute("tok-key", new LinkingRequest("Office A").Json).ResponseBody.DataIdentificationKey;
            Assert.Equal("0", CodeManager.GetErrorCode(new CheckLinking().Execute("tok-key", new CheckLinkingRequest("Office A", key).Json)));

            // Checking the key from Office B gives 1040210 and names the office that holds it.
            // Relinking from Office B then answers 0 with a different key.
            var taken = new CheckLinking().Execute("tok-key", new CheckLinkingRequest("Office B", key).Json);
            Assert.Equal("1040210", CodeManager.GetErrorCode(taken));
            Assert.Equal("Office A", taken.ResponseBody.RegisteredOfficeName);
            var renewed = new Relinking().Execute("tok-key", new RelinkingRequest("Office B").Json);
            Assert.Equal("0", CodeManager.GetErrorCode(renewed));
            Assert.NotEqual(key, renewed.ResponseBody.DataIdentificationKey);
        }
    }
}
