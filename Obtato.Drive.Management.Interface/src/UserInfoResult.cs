/*
 * Maps a user_info payload: the user's names, permissions and password expiry, contracts, business
 * details, per-business data with licences and sharing destinations, and a destination list. The
 * collection types use CollectionDataContract, so each list element wraps repeated item elements,
 * for example contract_info_list holding contract_info entries. UserInfo fills its lists in an
 * OnDeserializing hook, so list elements that are absent end up empty rather than null.
 * UserBnsData sets its lists in a constructor, which applies only to instances built in code. Each
 * Order and Name must match the incoming element order for DataContractSerializer to read the
 * member.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Obtato.Drive.Management.Interface.DTO
{
    [DataContract(Namespace = "", Name = "user_info")]
    public class UserInfo
    {
        /// <summary>
        /// Runs before any member is read, and is what gives these four members their defaults,
        /// because deserialization does not run constructors. If contract_info_list is present, it
        /// replaces the empty list; if it is absent, the empty list stays. ServiceLicenceList gets
        /// no default here, so it stays null when its element is missing.
        /// </summary>
        [OnDeserializing()]
        public void Deserializing(StreamingContext sc)
        {
            ContractInfoList = new ContractInfoList();
            BnsInfo = new BnsInfo();
            UserBnsDataList = new UserBnsDataList();
            DestList = new DestList();
        }

        [DataMember(Order = 0, Name = "user_id")]
        public string UserId { get; set; }
        [DataMember(Order = 1, Name = "obtato_id")]
        public string ObtatoId { get; set; }
        [DataMember(Order = 2, Name = "operator_id")]
        public string OperatorId { get; set; }
        [DataMember(Order = 3, Name = "user_last_name")]
        public string UserLastName { get; set; }
        [DataMember(Order = 4, Name = "user_first_name")]
        public string UserFirstName { get; set; }
        [DataMember(Order = 5, Name = "user_last_name_kana")]
        public string UserLastNameKana { get; set; }
        [DataMember(Order = 6, Name = "user_first_name_kana")]
        public string UserFirstNameKana { get; set; }
        [DataMember(Order = 7, Name = "nickname")]
        public string Nickname { get; set; }
        /// <summary>
        /// Nullable ints let a missing can_update, authority or auth_flg stay null instead of
        /// reading as 0, so callers can tell an absent value from zero.
        /// </summary>
        [DataMember(Order = 8, Name = "can_update")]
        public int? CanUpdate { get; set; }
        [DataMember(Order = 9, Name = "customer_class")]
        public string CustomerClass { get; set; }
        [DataMember(Order = 10, Name = "authority")]
        public int? Authority { get; set; }
        [DataMember(Order = 11, Name = "auth_id")]
        public string AuthId { get; set; }
        [DataMember(Order = 12, Name = "auth_flg")]
        public int? AuthFlg { get; set; }
        /// <summary>
        /// The password expiry and the remaining days arrive as strings and are not parsed here.
        /// </summary>
        [DataMember(Order = 13, Name = "pw_expiration")]
        public string PwExpiration { get; set; }
        [DataMember(Order = 14, Name = "pw_remaind_days")]
        public string PwRemaindDays { get; set; }
        [DataMember(Order = 15, Name = "contract_info_list")]
        public ContractInfoList ContractInfoList { get; set; }
        [DataMember(Order = 16, Name = "bns_info")]
        public BnsInfo BnsInfo { get; set; }
        [DataMember(Order = 17, Name = "user_bns_data_list")]
        public UserBnsDataList UserBnsDataList { get; set; }
        [DataMember(Order = 18, Name = "service_licence_list")]
        public ServiceLicenceList ServiceLicenceList { get; set; }
        [DataMember(Order = 19, Name = "dest_list")]
        public DestList DestList { get; set; }
    }

    /// <summary>
    /// Written as contract_info_list with one contract_info element per ContractInfo.
    /// </summary>
    [CollectionDataContract(Namespace = "", Name = "contract_info_list", ItemName = "contract_info")]
    public class ContractInfoList : List<ContractInfo>
    {
    }

    /// <summary>
    /// Every support field, including support_limit, stays a raw string.
    /// </summary>
    [DataContract(Namespace = "", Name = "contract_info")]
    public class ContractInfo
    {
        [DataMember(Order = 0, Name = "account_num")]
        public string AccountNum { get; set; }
        [DataMember(Order = 1, Name = "support_type")]
        public string SupportType { get; set; }
        [DataMember(Order = 2, Name = "support_status")]
        public string SupportStatus { get; set; }
        [DataMember(Order = 3, Name = "support_msg")]
        public string SupportMsg { get; set; }
        [DataMember(Order = 4, Name = "support_limit")]
        public string SupportLimit { get; set; }
        [DataMember(Order = 5, Name = "product_type")]
        public string ProductType { get; set; }
    }

    /// <summary>
    /// Business details: address, contact numbers, and category type and subtype ids and names, all
    /// as strings. BusinessGroupUsersInfo reuses this type for its bns_info.
    /// </summary>
    [DataContract(Namespace = "", Name = "bns_info")]
    public class BnsInfo
    {
        [DataMember(Order = 0, Name = "bns_id")]
        public string BnsId { get; set; }
        [DataMember(Order = 1, Name = "bns_name")]
        public string BnsName { get; set; }
        [DataMember(Order = 2, Name = "bns_name_kana")]
        public string BnsNameKana { get; set; }
        [DataMember(Order = 3, Name = "represent_last_name")]
        public string RepresentLastName { get; set; }
        [DataMember(Order = 4, Name = "represent_first_name")]
        public string RepresentFirstName { get; set; }
        [DataMember(Order = 5, Name = "postal_code")]
        public string PostalCode { get; set; }
        [DataMember(Order = 6, Name = "prefecture_code")]
        public string PrefectureCode { get; set; }
        [DataMember(Order = 7, Name = "address1")]
        public string Address1 { get; set; }
        [DataMember(Order = 8, Name = "address2")]
        public string Address2 { get; set; }
        [DataMember(Order = 9, Name = "address3")]
        public string Address3 { get; set; }
        [DataMember(Order = 10, Name = "telephone")]
        public string Telephone { get; set; }
        [DataMember(Order = 11, Name = "fax_no")]
        public string FaxNo { get; set; }
        [DataMember(Order = 12, Name = "adv_info")]
        public string AdvInfo { get; set; }
        [DataMember(Order = 13, Name = "business_category_type_id")]
        public string BusinessCategoryTypeId { get; set; }
        [DataMember(Order = 14, Name = "business_category_type_name")]
        public string BusinessCategoryTypeName { get; set; }
        [DataMember(Order = 15, Name = "business_category_subtype_id")]
        public string BusinessCategorySubTypeId { get; set; }
        [DataMember(Order = 16, Name = "business_category_subtype_name")]
        public string BusinessCategorySubTypeName { get; set; }
    }

    [CollectionDataContract(Namespace = "", Name = "user_bns_data_list", ItemName = "user_bns_data")]
    public class UserBnsDataList : List<UserBnsData>
    {
    }

    /// <summary>
    /// Per-business entry keyed by bns_data_type and bns_data_id, with its own contract list,
    /// licences and share destinations.
    /// </summary>
    [DataContract(Namespace = "", Name = "user_bns_data")]
    public class UserBnsData
    {
        /// <summary>
        /// Gives new instances empty lists. DataContractSerializer does not call this constructor
        /// when it deserializes, so lists read from data are null when their elements are absent.
        /// </summary>
        public UserBnsData()
        {
            ContractInfoListBns = new ContractInfoListBns();
            LicenceList = new LicenceList();
            DestShareBnsInfoList = new DestShareBnsInfoList();
        }

        [DataMember(Order = 0, Name = "bns_data_type")]
        public string BnsDataType { get; set; }
        [DataMember(Order = 1, Name = "bns_data_id")]
        public string BnsDataId { get; set; }
        [DataMember(Order = 2, Name = "contract_info_list")]
        public ContractInfoListBns ContractInfoListBns { get; set; }
        [DataMember(Order = 3, Name = "licence_list")]
        public LicenceList LicenceList { get; set; }
        [DataMember(Order = 4, Name = "dest_share_bns_info_list")]
        public DestShareBnsInfoList DestShareBnsInfoList { get; set; }
    }

    /// <summary>
    /// Uses the same contract_info_list and contract_info element names as ContractInfoList, but
    /// its items are ContractInfoBns, the form used inside user_bns_data.
    /// </summary>
    [CollectionDataContract(Namespace = "", Name = "contract_info_list", ItemName = "contract_info")]
    public class ContractInfoListBns : List<ContractInfoBns>
    {
    }
}
