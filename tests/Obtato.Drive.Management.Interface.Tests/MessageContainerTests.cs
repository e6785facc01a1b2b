/*
 * Checks that the service data objects keep their XML element names and values when carried as
 * DataContractSerializer XML in a MessageContainer's Parameter string. Wrap serializes a value
 * into the string and Unwrap reads it back; both must be given the same type.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Obtato.Drive.Management.Interface.Container;
using Obtato.Drive.Management.Interface.DTO;
using Xunit;

namespace Obtato.Drive.Management.Interface.Tests
{
    public class MessageContainerTests
    {
        // The service contract carries each data object as the DataContractSerializer's XML in
        // the Parameter header of a MessageContainer.
        private static MessageContainer Wrap<T>(T value)
        {
            using (var stream = new MemoryStream())
            {
                // WriteObject to a stream writes UTF-8 text, which is why the bytes are decoded as
                // UTF-8 on the next line.
                new DataContractSerializer(typeof(T)).WriteObject(stream, value);
                return new MessageContainer { Parameter = Encoding.UTF8.GetString(stream.ToArray()) };
            }
        }

        /// <summary>
        /// Rebuilds the bytes from Parameter as UTF-8 and deserializes them as T; the XML must name
        /// T's data contract or ReadObject throws.
        /// </summary>
        private static T Unwrap<T>(MessageContainer container)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(container.Parameter)))
            {
                return (T)new DataContractSerializer(typeof(T)).ReadObject(stream);
            }
        }

        [Fact]
        public void RequestKeepsItsWireNames()
        {
            var container = Wrap(new GetBnsGroupUsersByBnsIdRequest { ServiceId = "S1", BnsId = "B9" });

            // The element name is bns_id, not the property name BnsId, so the data member name is
            // what travels on the wire.
            Assert.Contains("<bns_id>B9</bns_id>", container.Parameter);
            var back = Unwrap<GetBnsGroupUsersByBnsIdRequest>(container);
            Assert.Equal("S1", back.ServiceId);
            Assert.Equal("B9", back.BnsId);
        }

        [Fact]
        public void ResponseCarriesResultAndMembers()
        {
            var response = new ResMemberListInfo
            {
                LoginUserKey = 42,
                MemberList = new List<ResMemberInfo>
                {
                    new ResMemberInfo { UserId = "u1", UserLastName = "山田", RoleCode = "01", UserKey = 7 },
                },
            };
            // ResultInfo is used without being assigned, so it must already exist once the
            // response is constructed.
            response.ResultInfo.Success = true;
            response.ResultInfo.ResultCode = 200;

            var back = Unwrap<ResMemberListInfo>(Wrap(response));

            Assert.True(back.ResultInfo.Success);
            Assert.Equal(200, back.ResultInfo.ResultCode);
            Assert.Equal(42, back.LoginUserKey);
            Assert.Equal("山田", back.MemberList[0].UserLastName);
            Assert.Equal(7, back.MemberList[0].UserKey);
            // RoleList is never set and comes back null, not as an empty list.
            Assert.Null(back.RoleList);
        }
    }
}
