// A client of the drive-management service contract (IManagementService): builds the request
// data objects, puts them into MessageContainer.Parameter as the data contracts serialize them,
// and calls GetMemberList and GetMyProductList through ChannelFactory<IManagementService> on a
// BasicHttpBinding. The service answering is the stand-in in stubs/, hosted here at 127.0.0.1.
// Usage: DriveManagementClientExample.exe [port]   (default 8731)
using System;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Text;
using Obtato.Drive.Management.Interface;
using Obtato.Drive.Management.Interface.Container;
using Obtato.Drive.Management.Interface.DTO;
using Obtato.Drive.Management.Service;

static class Program
{
    static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8731;
        var address = new Uri("http://127.0.0.1:" + port + "/DriveManagement");

        // The service side: a stand-in with two members and two products of its own.
        var service = new ManagementService();
        service.AddMember("BG01", new ResMemberInfo { UserId = "u001", UserLastName = "山田", UserFirstName = "太郎", UserKey = 1, RoleCode = "01", RoleName = "管理者" });
        service.AddMember("BG01", new ResMemberInfo { UserId = "u002", UserLastName = "鈴木", UserFirstName = "花子", UserKey = 2, RoleCode = "02", RoleName = "利用者" });
        service.AddProduct(new MyProductInfo { UserId = "u001", ObtatoId = "OB-1", SvcContractId = "SC-100" });
        service.AddProduct(new MyProductInfo { UserId = "u001", ObtatoId = "OB-1", SvcContractId = "SC-200" });
        var host = service.Open(address);

        var factory = new ChannelFactory<IManagementService>(new BasicHttpBinding(), new EndpointAddress(address));
        try
        {
            IManagementService client = factory.CreateChannel();

            var members = Read<ResMemberListInfo>(client.GetMemberList(Wrap(new ReqAuthorityInfo { UserKey = 1, ObtatoId = "OB-1", BnsGrpId = "BG01" })));
            Console.WriteLine("GetMemberList: success={0}, login user key={1}", members.ResultInfo.Success, members.LoginUserKey);
            foreach (var m in members.MemberList)
                Console.WriteLine("  {0} {1} {2} ({3})", m.UserId, m.UserLastName, m.UserFirstName, m.RoleName);

            var products = Read<ResMyProductList>(client.GetMyProductList(Wrap(new ReqMyProductList { UserId = "u001", ObtatoId = "OB-1" })));
            Console.WriteLine("GetMyProductList: success={0}", products.ResultInfo.Success);
            foreach (var p in products.Collection)
                Console.WriteLine("  {0} {1}", p.ObtatoId, p.SvcContractId);

            ((IClientChannel)client).Close();
            return 0;
        }
        finally
        {
            factory.Close();
            host.Close();
        }
    }

    /// <summary>The request object goes into the Parameter header as DataContractSerializer XML.</summary>
    static MessageContainer Wrap<T>(T request)
    {
        using (var stream = new MemoryStream())
        {
            new DataContractSerializer(typeof(T)).WriteObject(stream, request);
            return new MessageContainer { Parameter = Encoding.UTF8.GetString(stream.ToArray()) };
        }
    }

    static T Read<T>(MessageContainer response)
    {
        using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(response.Parameter)))
        {
            return (T)new DataContractSerializer(typeof(T)).ReadObject(stream);
        }
    }
}
