/*
 * Defines data contracts for business-group members: a code/name pair, a member record that
 * extends User with a before code and an after code, and a list that groups members under one
 * business group id and name. A derived type's members are written after all inherited User
 * members, so on the wire the user fields come first and UserKey follows bns_join_date.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Obtato.Drive.Management.Interface.DTO
{
    [DataContract]
    public class MasterInfo
    {
        [DataMember(Order = 0)]
        public string Code { get; set; }

        [DataMember(Order = 1)]
        public string Name { get; set; }
    }

    #region 共通クラス定義

    [DataContract]
    public class MemberInfo : User
    {
        [DataMember(Order = 0)]
        public long UserKey { get; set; }

        [DataMember(Order = 1)]
        public string BnsGrpId { get; set; }

        [DataMember(Order = 2)]
        public string BnsGrpName { get; set; }

        [DataMember(Order = 3)]
        public string BeforeCode { get; set; }

        [DataMember(Order = 4)]
        public string AfterCode { get; set; }

        [DataMember(Order = 5)]
        public string SvcContractId { get; set; }
    }

    [DataContract]
    public class MemberInfoList
    {
        [DataMember(Order = 0)]
        public string BnsGrpId { get; set; }

        [DataMember(Order = 1)]
        public string BnsGrpName { get; set; }

        [DataMember(Order = 2)]
        public bool IsOtherBnsGroup { get; set; }

        [DataMember(Order = 3)]
        public List<MemberInfo> MemberList { get; set; }
    }
    #endregion
}
