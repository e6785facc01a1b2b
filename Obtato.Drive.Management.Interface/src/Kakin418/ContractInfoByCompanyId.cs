/*
 * Request and response data contracts for looking up contracts by a list of user IDs.
 * GetContractInfoByCompanyidRequest sends company_id_list and a balance_check flag. The reply
 * deserializes into ContractInfoByCompanyId, whose contract_list holds Contracts entries keyed by
 * company_id. Each entry has debt and billing flags and a contract_info_list of ContractInfo
 * records.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Obtato.Drive.Management.Interface.DTO.Kakin418
{
	/// <summary>
	/// This type has no OnDeserializing hook like the by-ID root, so ContractList is null when
	/// contract_list is absent. Code that iterates it needs a null check.
	/// </summary>
	[DataContract(Namespace = "")]
	public class ContractInfoByCompanyId
	{   /// <summary>
        /// 取得結果
        /// </summary>
		[DataMember(Order = 0, Name = "code")]
		public string Code { get; set; }

        /// <summary>
        /// エラーメッセージ
        /// </summary>
		[DataMember(Order = 1, Name = "message")]
		public string Message { get; set; }

        /// <summary>
        /// 契約情報
        /// </summary>
		[DataMember(Order = 2, Name = "contract_list")]
		public ContractList ContractList { get; set; }
	}

    /// <summary>
    /// Each entry is serialized as a contracts element inside contract_list.
    /// </summary>
    [CollectionDataContract(Namespace = "", Name = "contract_list", ItemName = "contracts")]
    public class ContractList : List<Contracts>
    {
    }

    /// <summary>
    /// company_id is a long here, while the by-ID contract carries it as a string, so a non-numeric
    /// value fails deserialization. Both bool flags are left false when their elements are absent.
    /// </summary>
    [DataContract(Namespace = "", Name = "contracts")]
    public class Contracts
    {
        /// <summary>
        /// ユーザID
        /// </summary>
        [DataMember(Order = 0, Name = "company_id")]
        public long CompanyId { get; set; }
      
        /// <summary>
        /// 残債の有無
        /// </summary>
        [DataMember(Order = 1, Name = "is_remaining_debt")]
        public bool IsRemainingDebt { get; set; }

        /// <summary>
        /// 支払い情報の有無
        /// </summary>
        [DataMember(Order = 2, Name = "has_billing_schedule")]
        public bool HasBillingSchedule { get; set; }

        /// <summary>
        /// 契約情報リスト
        /// </summary>
        [DataMember(Order = 3, Name = "contract_info_list")]
        public ContractInfoList ContractInfoList { get; set; }
    }

    [CollectionDataContract(Namespace = "", Name = "contract_info_list", ItemName = "contract_info")]
    public class ContractInfoList : List<ContractInfo>
    {
    }

    /// <summary>
    /// Order values run from 0 to 16 with no repeats, so members serialize in declaration order.
    /// exist_penalty_types is a plain List&lt;int&gt; and stays null when absent. The int fields
    /// default to 0 when absent, so a real 0 cannot be told apart from a missing value.
    /// </summary>
    [DataContract(Namespace = "", Name = "contract_info")]
    public class ContractInfo
    {
        /// <summary>
		/// 取得結果
        /// </summary>
        [DataMember(Order = 0, Name = "result_code")]
        public string ResultCode { get; set; }

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        [DataMember(Order = 1, Name = "result_message")]
        public string ResultMessage { get; set; }
               	
        /// <summary>
        /// サービス契約ID
        /// </summary>
        [DataMember(Order = 2, Name = "svc_contract_id")]
        public string SvcContractId { get; set; }

        /// <summary>
        /// サービスID
        /// </summary>
        [DataMember(Order = 3, Name = "service_id")]
        public string ServiceId { get; set; }

        /// <summary>
        /// サービスメニュー契約番号
        /// </summary>
        [DataMember(Order = 4, Name = "svc_menu_id")]
        public string SvcMenuId { get; set; }

        /// <summary>
        /// 請求対象区分
        /// </summary>
        [DataMember(Order = 5, Name = "service_type")]
        public int ServiceType { get; set; }

        /// <summary>
        /// 商品名
        /// </summary>
        [DataMember(Order = 6, Name = "product_name")]
        public string ProductName { get; set; }

        /// <summary>
        /// プラン名
        /// </summary>
        [DataMember(Order = 7, Name = "plan_name")]
        public string PlanName { get; set; }

        /// <summary>
        /// サービス種別
        /// </summary>
        [DataMember(Order = 8, Name = "obtato_plan_type")]
        public int ObtatoPlanType { get; set; }

        /// <summary>
        /// オンライン商材コード
        /// </summary>
        [DataMember(Order = 9, Name = "online_item_code")]
        public string OnlineItemCode { get; set; }

        /// <summary>
        /// 延滞返済の有無
        /// </summary>
        [DataMember(Order = 10, Name = "exist_penalty_types")]
        public List<int> ExistPenaltyTypes { get; set; }

        /// <summary>
        /// 口座登録状態	
        /// </summary>
        [DataMember(Order = 11, Name = "account_registration_status")]
        public string AccountRegistrationStatus { get; set; }

        /// <summary>
        /// 課金区分
        /// </summary>
        [DataMember(Order = 12, Name = "charge_category")]
        public int ChargeCategory { get; set; }

        /// <summary>
        /// ステータス
        /// </summary>
        [DataMember(Order = 13, Name = "status")]
        public int Status { get; set; }

        /// <summary>
        /// 決済方法状態
        /// </summary>
        [DataMember(Order = 14, Name = "payment_method_status")]
        public int PaymentMethodStatus { get; set; }

        /// <summary>
        /// 契約開始日
        /// </summary>
        [DataMember(Order = 15, Name = "contract_start_date")]
        public string ContractStartDate { get; set; }

        /// <summary>
        /// 有償契約終期(年課金登録時にセット)
        /// </summary>
        [DataMember(Order = 16, Name = "payed_contract_end_date")]
        public string PayedContractEndDate { get; set; }

    }

    /// <summary>
    /// Like the by-ID request, this contract sets no Namespace, so the default namespace derived
    /// from its CLR namespace applies. company_id_list uses long, matching Contracts.CompanyId.
    /// </summary>
    [DataContract]
    public class GetContractInfoByCompanyidRequest
    {
        /// <summary>
        /// ユーザIDリスト
        /// </summary>
        [DataMember(Order = 0, Name = "company_id_list")]
        public List<long> CompanyIdList { get; set; }

        /// <summary>
        /// 残債と支払い情報チェック可否
        /// </summary>
        [DataMember(Order = 1, Name = "balance_check")]
        public bool BalanceCheck { get; set; }
    }
}
