// Stand-in for the drive-management service (a server of the host's maker that answers
// IManagementService). It keeps its own members (by business group) and contracted products
// (by user) in memory and answers GetMemberList and GetMyProductList from them; the other
// operations are not part of this stand-in. Open() hosts it with WCF on a BasicHttpBinding at
// the address given (127.0.0.1 in the example).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Text;
using Obtato.Drive.Management.Interface;
using Obtato.Drive.Management.Interface.Container;
using Obtato.Drive.Management.Interface.DTO;

namespace Obtato.Drive.Management.Service
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ManagementService : IManagementService
    {
        private readonly object _lock = new object();

        /// <summary>Key: business group id.</summary>
        private readonly Dictionary<string, List<ResMemberInfo>> _members = new Dictionary<string, List<ResMemberInfo>>();

        /// <summary>Key: user id.</summary>
        private readonly Dictionary<string, List<MyProductInfo>> _products = new Dictionary<string, List<MyProductInfo>>();

        public void AddMember(string bnsGrpId, ResMemberInfo member)
        {
            lock (_lock)
            {
                if (!_members.ContainsKey(bnsGrpId)) _members[bnsGrpId] = new List<ResMemberInfo>();
                member.BnsId = bnsGrpId;
                _members[bnsGrpId].Add(member);
            }
        }

        public void AddProduct(MyProductInfo product)
        {
            lock (_lock)
            {
                if (!_products.ContainsKey(product.UserId)) _products[product.UserId] = new List<MyProductInfo>();
                _products[product.UserId].Add(product);
            }
        }

        /// <summary>Hosts this instance on a BasicHttpBinding at address.</summary>
        public ServiceHost Open(Uri address)
        {
            var host = new ServiceHost(this, address);
            host.AddServiceEndpoint(typeof(IManagementService), new BasicHttpBinding(), "");
            host.Open();
            return host;
        }

        public MessageContainer GetMemberList(MessageContainer request)
        {
            var req = Read<ReqAuthorityInfo>(request);
            var res = new ResMemberListInfo { LoginUserKey = req.UserKey };
            List<ResMemberInfo> members;
            lock (_lock)
            {
                res.ResultInfo.Success = _members.TryGetValue(req.BnsGrpId ?? string.Empty, out members);
                res.MemberList = res.ResultInfo.Success ? members.ToList() : new List<ResMemberInfo>();
            }
            res.ResultInfo.ResultCode = res.ResultInfo.Success ? 200 : 404;
            res.ResultInfo.ResultMessage = res.ResultInfo.Success ? null : "business group not found: " + req.BnsGrpId;
            return Write(res);
        }

        public MessageContainer GetMyProductList(MessageContainer request)
        {
            var req = Read<ReqMyProductList>(request);
            var res = new ResMyProductList();
            List<MyProductInfo> products;
            lock (_lock)
            {
                if (_products.TryGetValue(req.UserId ?? string.Empty, out products))
                {
                    res.Collection = products.Where(p => !p.IsRemoved && (req.ObtatoId == null || p.ObtatoId == req.ObtatoId)).ToList();
                }
            }
            res.ResultInfo.Success = true;
            res.ResultInfo.ResultCode = 200;
            return Write(res);
        }

        public MessageContainer UpdateYDAdminAuthority(MessageContainer request) { throw NotInStandIn(); }
        public MessageContainer UpdateYDAuthority(MessageContainer request) { throw NotInStandIn(); }
        public MessageContainer GetBusinessGroupDataList(MessageContainer request) { throw NotInStandIn(); }
        public MessageContainer GetBusinessGroupMembers(MessageContainer request) { throw NotInStandIn(); }
        public MessageContainer GetDataPermissions(MessageContainer request) { throw NotInStandIn(); }
        public MessageContainer SetDataPermissions(MessageContainer request) { throw NotInStandIn(); }
        public MessageContainer ReleaseMyProduct(MessageContainer request) { throw NotInStandIn(); }

        private static Exception NotInStandIn()
        {
            return new NotSupportedException("This operation is not part of the drive-management stand-in.");
        }

        /// <summary>The request object travels as DataContractSerializer XML in the Parameter header.</summary>
        private static T Read<T>(MessageContainer container)
        {
            if (container == null || string.IsNullOrEmpty(container.Parameter)) throw new ArgumentException("Parameter is empty.");
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(container.Parameter)))
            {
                return (T)new DataContractSerializer(typeof(T)).ReadObject(stream);
            }
        }

        private static MessageContainer Write<T>(T value)
        {
            using (var stream = new MemoryStream())
            {
                new DataContractSerializer(typeof(T)).WriteObject(stream, value);
                return new MessageContainer { Parameter = Encoding.UTF8.GetString(stream.ToArray()) };
            }
        }
    }
}
