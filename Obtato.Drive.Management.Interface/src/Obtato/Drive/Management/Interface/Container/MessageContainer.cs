/*
 * Carries a single string as a WCF message header named Parameter, with no body members.
 */
using System.ServiceModel;
using Obtato.Drive.Management.Interface.DTO;


namespace Obtato.Drive.Management.Interface.Container {
	[MessageContract]
	public class MessageContainer {

		public MessageContainer() {
		}

		[MessageHeader]
		public string Parameter { get; set; }
	}
}
