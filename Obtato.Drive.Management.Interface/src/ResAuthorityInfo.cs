/*
 * Authority response that follows the inherited ResultInfo with a role code, a role name and the
 * admin menus, each menu identified only by its MenuId.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Obtato.Drive.Management.Interface.DTO
{
    /// <summary>
    /// 権限情報戻り値
    /// </summary>
    [DataContract(Namespace = "")]
    public class ResAuthorityInfo : ResponseBase
    {
        [DataMember(Order = 0)]
        public string RoleCode { get; set; }

        [DataMember(Order = 1)]
        public string RoleName { get; set; }

        /// <summary>
        /// Stays null unless it is set, because the base constructor creates only ResultInfo.
        /// </summary>
        [DataMember(Order = 2)]
        public List<AdminMenu> AdminMenuList { get; set; }
    }

    /// <summary>
    /// 管理メニュー情報のクラス
    /// </summary>
    [DataContract(Namespace = "")]
    public class AdminMenu
    {
        [DataMember(Order = 0)]
        public string MenuId { get; set; }
    }
}
