/*
 * Points the shared Peppol status workflow base at the ID registration status endpoint. It
 * supplies only the service URL and the API name that the base class reads.
 */
using Obtato.Invoice.Proxy.Interface;
using Obtato.Invoice.Proxy.Util;

namespace Obtato.Invoice.Proxy.Impl
{
    /// <summary>
    /// 送信元のPeppol IDを取得
    /// </summary>
    internal class GetParticipantPeppolIDWorkflow
        : GetPeppolStatusWorkflowBase
    {
        public GetParticipantPeppolIDWorkflow(IUserInfoCheckAuth userInfoCheckAuth)
            : base(userInfoCheckAuth)
        {
        }

        private protected override string ServiceURL { get => URLManager.IDRegistrationStatusURL; }

        private protected override string CallApiName { get => "送信元のPeppol ID確認"; }
    }
}
