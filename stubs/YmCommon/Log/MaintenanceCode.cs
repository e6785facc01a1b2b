// Stand-in for YmCommon's MaintenanceCode (outside code): the number a log entry is filed under.
namespace Obtato.YmCommon.Log
{
    public class MaintenanceCode
    {
        public MaintenanceCode(int code)
            : this(code, 0)
        {
        }

        public MaintenanceCode(int code, short subCode)
        {
            Code = code;
            SubCode = subCode;
        }

        public int Code { get; private set; }

        public short SubCode { get; private set; }

        public override string ToString()
        {
            return string.Format("{0}-{1}", Code, SubCode);
        }
    }
}
