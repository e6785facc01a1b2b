// Stand-in for YmCommon's registration number (outside code).
namespace Obtato.YmCommon.BizLogic.Registration
{
    public class ObtatoRegNo
    {
        private readonly string number;

        public ObtatoRegNo(string number, uint licenseCount, bool isSkip)
        {
            this.number = number;
            LicenseCount = licenseCount;
            IsSkip = isSkip;
        }

        public uint LicenseCount { get; private set; }

        public bool IsSkip { get; private set; }

        public override string ToString()
        {
            return number;
        }
    }
}
