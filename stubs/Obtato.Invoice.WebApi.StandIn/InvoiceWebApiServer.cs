// Stand-in for the e-invoice web API that 015 (Obtato.Invoice.Proxy) calls: a small HTTP server on
// 127.0.0.1 (HttpListener) with its own data. It answers user info with licence lists, check / link /
// re-link with a data key it issues and remembers per user, stores uploads, and answers Peppol
// registration status and participant existence from its own lists. A test can ask for an error
// answer on a path with FailNext. Unknown tokens get 401.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;

namespace Obtato.Invoice.WebApi.StandIn
{
    /// <summary>A user the stand-in knows, found by its access token.</summary>
    public class StandInUser
    {
        public string UserId { get; set; }
        /// <summary>service_licence_list codes.</summary>
        public List<int> ServiceLicences { get; } = new List<int>();
        /// <summary>licence_list codes of the "vouchers" business data.</summary>
        public List<int> VoucherLicences { get; } = new List<int>();
        /// <summary>adv_info; empty means an end user.</summary>
        public string AdvInfo { get; set; }
        /// <summary>Customer number of the "dt_hanbai" contract, null for none.</summary>
        public string CustomerNumber { get; set; }
        /// <summary>The user's own registered Peppol ID, null for none.</summary>
        public string PeppolId { get; set; }
        public string LinkedKey { get; internal set; }
        public string LinkedOfficeName { get; internal set; }
    }

    /// <summary>One stored upload.</summary>
    public class StandInUpload
    {
        public string Path { get; set; }
        public string UserId { get; set; }
        public byte[] Data { get; set; }
    }

    public sealed class InvoiceWebApiServer : IDisposable
    {
        private const string UploadPathPrefix = "/upload/";
        private const string PeppolInvoicePath = "/peppol/invoice";

        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;
        private readonly object sync = new object();
        private readonly Dictionary<string, StandInUser> users = new Dictionary<string, StandInUser>();
        private readonly Dictionary<string, int[]> participants = new Dictionary<string, int[]>();
        private readonly Dictionary<string, Queue<Action<HttpListenerResponse>>> failures = new Dictionary<string, Queue<Action<HttpListenerResponse>>>();
        private int keySeed;

        public InvoiceWebApiServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            BaseUrl = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(BaseUrl + "/");
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public string BaseUrl { get; }

        /// <summary>Uploads stored, in arrival order.</summary>
        public List<StandInUpload> Uploads { get; } = new List<StandInUpload>();

        public StandInUser AddUser(string token, string userId)
        {
            var user = new StandInUser { UserId = userId };
            lock (sync) users[token] = user;
            return user;
        }

        /// <summary>Registers a Peppol participant with the document types it accepts.</summary>
        public void AddParticipant(string peppolId, params int[] documentTypes)
        {
            lock (sync) participants[peppolId] = documentTypes;
        }

        /// <summary>
        /// The next request to path gets this answer instead: the HTTP status, and, when errorCode is
        /// given, an error body {"status":"error","error_code":...,"error_details":[...]}.
        /// </summary>
        public void FailNext(string path, int httpStatus, string errorCode = null, params string[] errorDetails)
        {
            lock (sync)
            {
                if (!failures.TryGetValue(path, out var queue)) failures[path] = queue = new Queue<Action<HttpListenerResponse>>();
                queue.Enqueue(res => Write(res, httpStatus, errorCode == null ? null
                    : new ApiBody { Status = "error", ErrorCode = errorCode, ErrorDetails = errorDetails.Length == 0 ? null : errorDetails }));
            }
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }

                try { Handle(context.Request, context.Response); }
                catch (Exception) { TryWrite(context.Response, 500, new ApiBody { Status = "error", ErrorCode = "50010" }); }
            }
        }

        private void Handle(HttpListenerRequest req, HttpListenerResponse res)
        {
            var path = req.Url.AbsolutePath;
            byte[] body;
            using (var ms = new MemoryStream())
            {
                req.InputStream.CopyTo(ms);
                body = ms.ToArray();
            }

            lock (sync)
            {
                if (failures.TryGetValue(path, out var queue) && queue.Count > 0)
                {
                    queue.Dequeue()(res);
                    return;
                }

                var auth = req.Headers["Authorization"] ?? string.Empty;
                var token = auth.StartsWith("Bearer ") ? auth.Substring(7) : null;
                if (token == null || !users.TryGetValue(token, out var user))
                {
                    if (path == "/uinfo/access-right") Write(res, 401, new UserInfoBody { StatusCode = "401" });
                    else Write(res, 401, new ApiBody { Status = "error", ErrorCode = "40110", Message = "invalid token" });
                    return;
                }

                if (path == "/uinfo/access-right" && req.HttpMethod == "GET") Write(res, 200, UserInfo(user));
                else if (path == "/link/check" && req.HttpMethod == "PUT") CheckLink(res, user, Read<LinkBody>(body));
                else if (path == "/link" && req.HttpMethod == "PUT") Link(res, user, Read<LinkBody>(body));
                else if (path == "/link/relink" && req.HttpMethod == "PUT") Relink(res, user, Read<LinkBody>(body));
                else if ((path.StartsWith(UploadPathPrefix) || path == PeppolInvoicePath) && req.HttpMethod == "POST") Upload(res, user, path, body);
                else if (path == "/peppol/participant/status" && req.HttpMethod == "GET")
                    Write(res, 200, new ApiBody { Status = "ok", Message = user.PeppolId == null ? "not_registered" : "registered" });
                else if (path == "/peppol/participant/exists" && req.HttpMethod == "GET") Exists(res, req.QueryString["peppol_id"]);
                else Write(res, 404, null);
            }
        }

        private static UserInfoBody UserInfo(StandInUser user)
        {
            var bnsData = new List<BnsData> { new BnsData { Type = "vouchers", Licences = user.VoucherLicences.Select(c => new LicenceCode { Code = c }).ToList() } };
            if (user.CustomerNumber != null)
            {
                bnsData.Add(new BnsData { Type = "dt_hanbai", Contracts = new List<Contract> { new Contract { AccountNum = user.CustomerNumber, SupportStatus = "000" } } });
            }

            return new UserInfoBody
            {
                StatusCode = "200",
                User = new UserBody
                {
                    UserId = user.UserId,
                    BnsInfo = new BnsInfo { AdvInfo = user.AdvInfo },
                    BnsDataList = bnsData,
                    ServiceLicences = user.ServiceLicences.Select(c => new LicenceCode { Code = c }).ToList(),
                },
            };
        }

        private static void CheckLink(HttpListenerResponse res, StandInUser user, LinkBody req)
        {
            if (user.LinkedKey == null)
                Write(res, 400, new ApiBody { Status = "error", ErrorCode = "40220", Message = "link target not found" });
            else if (user.LinkedKey == req.DataIdentificationKey && user.LinkedOfficeName == req.OfficeName)
                Write(res, 200, new ApiBody { Status = "ok", DataIdentificationKey = user.LinkedKey });
            else
                Write(res, 400, new ApiBody { Status = "error", ErrorCode = "40210", RegisteredOfficeName = user.LinkedOfficeName });
        }

        private void Link(HttpListenerResponse res, StandInUser user, LinkBody req)
        {
            if (user.LinkedKey != null)
            {
                Write(res, 400, new ApiBody { Status = "error", ErrorCode = "40210", RegisteredOfficeName = user.LinkedOfficeName });
                return;
            }

            Relink(res, user, req);
        }

        private void Relink(HttpListenerResponse res, StandInUser user, LinkBody req)
        {
            if (string.IsNullOrEmpty(req.OfficeName))
            {
                Write(res, 400, new ApiBody { Status = "error", ErrorCode = "40010", Message = "office_name is required" });
                return;
            }

            user.LinkedKey = "KEY-" + (++keySeed).ToString("D6");
            user.LinkedOfficeName = req.OfficeName;
            Write(res, 200, new ApiBody { Status = "ok", DataIdentificationKey = user.LinkedKey });
        }

        private void Upload(HttpListenerResponse res, StandInUser user, string path, byte[] body)
        {
            Uploads.Add(new StandInUpload { Path = path, UserId = user.UserId, Data = body });
            Write(res, 200, new ApiBody { Status = "ok" });
        }

        private void Exists(HttpListenerResponse res, string peppolId)
        {
            if (string.IsNullOrEmpty(peppolId))
            {
                Write(res, 400, new ApiBody { Status = "error", ErrorCode = "40010", ErrorDetails = new[] { "peppol_id is required" } });
                return;
            }

            var found = participants.TryGetValue(peppolId, out var types);
            Write(res, 200, new ApiBody { Status = "ok", IsExist = found, DocumentTypes = found ? types : new int[0] });
        }

        private static T Read<T>(byte[] body) where T : new()
        {
            if (body.Length == 0) return new T();
            using (var ms = new MemoryStream(body)) return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(ms);
        }

        private static void TryWrite(HttpListenerResponse res, int status, object body)
        {
            try { Write(res, status, body); } catch (Exception) { }
        }

        private static void Write(HttpListenerResponse res, int status, object body)
        {
            byte[] data = new byte[0];
            if (body != null)
            {
                using (var ms = new MemoryStream())
                {
                    new DataContractJsonSerializer(body.GetType()).WriteObject(ms, body);
                    data = ms.ToArray();
                }
            }

            res.StatusCode = status;
            res.ContentType = "application/json; charset=utf-8";
            res.ContentLength64 = data.Length;
            res.OutputStream.Write(data, 0, data.Length);
            res.Close();
        }

        [DataContract]
        private class LinkBody
        {
            [DataMember(Name = "office_name")] public string OfficeName { get; set; }
            [DataMember(Name = "data_identification_key")] public string DataIdentificationKey { get; set; }
        }

        [DataContract]
        private class ApiBody
        {
            [DataMember(Name = "status", EmitDefaultValue = false)] public string Status { get; set; }
            [DataMember(Name = "message", EmitDefaultValue = false)] public string Message { get; set; }
            [DataMember(Name = "error_code", EmitDefaultValue = false)] public string ErrorCode { get; set; }
            [DataMember(Name = "error_details", EmitDefaultValue = false)] public string[] ErrorDetails { get; set; }
            [DataMember(Name = "data_identification_key", EmitDefaultValue = false)] public string DataIdentificationKey { get; set; }
            [DataMember(Name = "registered_office_name", EmitDefaultValue = false)] public string RegisteredOfficeName { get; set; }
            [DataMember(Name = "is_exist", EmitDefaultValue = false)] public bool IsExist { get; set; }
            [DataMember(Name = "document_types", EmitDefaultValue = false)] public int[] DocumentTypes { get; set; }
        }

        [DataContract]
        private class UserInfoBody
        {
            [DataMember(Name = "status_code")] public string StatusCode { get; set; }
            [DataMember(Name = "user_info", EmitDefaultValue = false)] public UserBody User { get; set; }
        }

        [DataContract]
        private class UserBody
        {
            [DataMember(Name = "user_id")] public string UserId { get; set; }
            [DataMember(Name = "bns_info")] public BnsInfo BnsInfo { get; set; }
            [DataMember(Name = "user_bns_data_list")] public List<BnsData> BnsDataList { get; set; }
            [DataMember(Name = "service_licence_list")] public List<LicenceCode> ServiceLicences { get; set; }
        }

        [DataContract]
        private class BnsInfo
        {
            [DataMember(Name = "adv_info", EmitDefaultValue = false)] public string AdvInfo { get; set; }
        }

        [DataContract]
        private class BnsData
        {
            [DataMember(Name = "bns_data_type")] public string Type { get; set; }
            [DataMember(Name = "contract_info_list", EmitDefaultValue = false)] public List<Contract> Contracts { get; set; }
            [DataMember(Name = "licence_list", EmitDefaultValue = false)] public List<LicenceCode> Licences { get; set; }
        }

        [DataContract]
        private class Contract
        {
            [DataMember(Name = "account_num")] public string AccountNum { get; set; }
            [DataMember(Name = "support_status")] public string SupportStatus { get; set; }
        }

        [DataContract]
        private class LicenceCode
        {
            [DataMember(Name = "licence_code")] public int Code { get; set; }
        }
    }
}
