// Stand-in for the licence manager's product record (host): the module definition comes from the
// product's registration; the licence side never holds an activation, registration, account or contract,
// so a registered product is never activated (ActivateStatus.None) and an unregistered one is an Error.
using System;
using Obtato.YmCommon.BizLogic.Activation;
using Obtato.YmCommon.BizLogic.ModuleDef;
using Obtato.YmCommon.BizLogic.Registration;

namespace Obtato.YmCommon.BizLogic.ProductApp
{
    public class ProductInfo
    {
        public ProductInfo(string modulePath)
        {
            ModulePath = modulePath;
            Reload();
        }

        public string ModulePath { get; private set; }

        public ModuleDefInfo ModuleDefInfo { get; private set; }

        public AccountInfo AccountInfo { get; private set; }

        public string Caption
        {
            get { return ModuleDefInfo == null ? null : ModuleDefInfo.Name; }
        }

        public void Reload()
        {
            ModuleDefInfo = ModuleDefInfo.Find(ModulePath);
        }

        public ActivateStatus GetActivateStatus()
        {
            return ModuleDefInfo == null ? ActivateStatus.Error : ActivateStatus.None;
        }

        public GradeDefInfo GetCurrentGradeDefInfo()
        {
            return new GradeDefInfo(ModuleDefInfo.GradeID, ModuleDefInfo.ProductID);
        }

        public ObtatoRegNo GetRegisteredObtatoRegNo()
        {
            return null;
        }

        public AgreementTermInfo GetAgreementTermInfo()
        {
            return new AgreementTermInfo();
        }

        /// <summary>
        /// Prepares the product's licence data; throws for a product that is not registered.
        /// </summary>
        public void StartupProduct(out bool isCreateActivationInfo)
        {
            if (ModuleDefInfo == null)
            {
                throw new InvalidOperationException("The product is not registered: " + ModulePath);
            }
            isCreateActivationInfo = false;
        }
    }

    public class AccountInfo
    {
        public long? Number { get; set; }

        public string CustomerNo { get; set; }
    }
}
