// Stand-in for YmCommon's grade definition (outside code).
namespace Obtato.YmCommon.BizLogic.ModuleDef
{
    public class GradeDefInfo
    {
        public GradeDefInfo(int id, int productID)
        {
            ID = id;
            ProductID = productID;
        }

        public int ID { get; private set; }

        public int ProductID { get; private set; }
    }
}
