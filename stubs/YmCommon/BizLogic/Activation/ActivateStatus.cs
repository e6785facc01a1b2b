// Stand-in for YmCommon's activation definitions (outside code).
using System;

namespace Obtato.YmCommon.BizLogic.Activation
{
    /// <summary>
    /// Licence state of a product as the licence manager records it.
    /// </summary>
    public enum ActivateStatus
    {
        None,
        Activated,
        Evaluation,
        EvalEnd,
        ActivatedWaitForDeauth,
        WaitForDeauth,
        EvalEndWaitForDeauth,
        Deauthed,
        PartialActivated,
        DateExpired,
        DateExpredAndInactive,
        LEDisabled,
        Error,
    }

    public enum ActivationMode
    {
        NEW,
        DEACTIVATION,
    }

    public enum AgreementTermStatus
    {
        None,
        ContractNearToThreeYears,
        ContractNearToExpired,
    }

    /// <summary>
    /// Contract term of the product's licence; empty when there is no contract.
    /// </summary>
    public class AgreementTermInfo
    {
        public AgreementTermStatus Status { get; set; }

        public DateTime? Start { get; set; }

        public DateTime? End { get; set; }
    }
}
