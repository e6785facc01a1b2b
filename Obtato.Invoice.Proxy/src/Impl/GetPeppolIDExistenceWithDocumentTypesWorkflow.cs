/*
 * Specialises the Peppol ID existence workflow base for one given Peppol ID, which is appended to
 * the endpoint URL as a query parameter.
 */
using Obtato.Invoice.Proxy.Interface;
using Obtato.Invoice.Proxy.Util;

namespace Obtato.Invoice.Proxy.Impl
{
    internal class GetPeppolIDExistenceWithDocumentTypesWorkflow
        : GetPeppolIDExistenceWorkflowBase
    {
        private readonly string peppol_id = string.Empty;

        public GetPeppolIDExistenceWithDocumentTypesWorkflow(IUserInfoCheckAuth userInfoCheckAuth, string peppol_id)
            : base(userInfoCheckAuth)
        {
            this.peppol_id = peppol_id;
            // This runs after the base constructor, so it overrides whatever value the base
            // assigned.
            DisableUserValidation = true;
        }

        private protected override string ServiceURL { get => URLManager.IDExistenceWithDocumentTypesURL + "?peppol_id=" + peppol_id; }

        private protected override string CallApiName { get => "送信先のPeppol ID確認"; }
    }
}
