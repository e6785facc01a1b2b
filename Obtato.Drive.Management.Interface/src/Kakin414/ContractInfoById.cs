/*
 * Request and response data contracts for looking up contracts by service contract ID. A
 * GetContractListByIdRequest sends the ID list, and the reply deserializes into
 * ContractListByIdRoot, whose contract_list holds ContractDataById items, each wrapping the IDs
 * and a nested ContractInfoById. The response types set an empty data contract namespace, so their
 * elements carry the snake_case names given here with no namespace qualifier.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Obtato.Drive.Management.Interface.DTO.Kakin414
{
    /// <summary>
    /// Unlike the response types, this contract sets no Namespace, so it takes the serializer's
    /// default namespace derived from its CLR namespace.
    /// </summary>
    [DataContract]
    public class GetContractListByIdRequest
    {
        [DataMember(Order = 0, Name = "svc_contract_id_list")]
        public List<string> SvcContractIdList { get; set; }
    }

    [DataContract(Namespace = "")]
    public class ContractListByIdRoot
    {

        /// <summary>
        /// The serializer does not run constructors, so this callback runs before any member is
        /// read. If contract_list is absent from the payload, ContractList stays an empty list
        /// rather than null.
        /// </summary>
        [OnDeserializing]
        public void Deserializing(StreamingContext sc)
        {
            this.ContractList = new ContractListById();
        }

        [DataMember(Order = 0, Name = "code")]
        public string Code { get; set; }

        [DataMember(Order = 1, Name = "message")]
        public string Message { get; set; }

        [DataMember(Order = 2, Name = "contract_list")]
        public ContractListById ContractList { get; set; }
    }

    /// <summary>
    /// Serialized as a contract_list element whose entries are each named contract_info_data.
    /// </summary>
    [CollectionDataContract(Namespace = "",Name = "contract_list", ItemName ="contract_info_data")]
    public class ContractListById : List<ContractDataById>
    {
    }

    /// <summary>
    /// Each item carries its own result_code and result_message next to its svc_contract_id. These
    /// are separate from the root-level code and message.
    /// </summary>
    [DataContract(Namespace = "", Name = "contract_info_data")]
    public class ContractDataById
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
        /// ユーザID
        /// </summary>
        [DataMember(Order = 3, Name = "company_id")]
        public string CompanyId { get; set; }

        /// <summary>
        /// 契約情報
        /// </summary>
        [DataMember(Order = 4, Name = "contract_info")]
        public ContractInfoById ContractInfo { get; set; }
        
    }
    /// <summary>
    /// Four members share Order 8, and within one Order the serializer sorts by member name. That
    /// gives the sequence annual_collect_failure_status, payed_contract_end_date,
    /// payment_method_status, status. The int members are not nullable, so an absent element leaves
    /// them at 0.
    /// </summary>
    [DataContract(Namespace = "", Name = "contract_info")]
    public class ContractInfoById
    {
        /// <summary>
        /// サービスID
        /// </summary>
        [DataMember(Order = 0, Name = "service_id")]
        public string ServiceId { get; set; }

        /// <summary>
        /// サービスメニュー契約番号
        /// </summary>
        [DataMember(Order = 1, Name = "svc_menu_id")]
        public string SvcMenuId { get; set; }

        /// <summary>
        /// 請求対象区分
        /// </summary>
        [DataMember(Order = 2, Name = "service_type")]
        public int ServiceType { get; set; }

        /// <summary>
        /// 商品名
        /// </summary>
        [DataMember(Order = 3, Name = "product_name")]
        public string ProductName { get; set; }

        /// <summary>
        /// プラン名
        /// </summary>
        [DataMember(Order = 4, Name = "plan_name")]
        public string PlanName { get; set; }

        /// <summary>
        /// サービス種別
        /// </summary>
        [DataMember(Order = 5, Name = "obtato_plan_type")]
        public int ObtatoPlanType { get; set; }

        /// <summary>
        /// オンライン商材コード
        /// </summary>
        [DataMember(Order = 6, Name = "online_item_code")]
        public string OnlineItemCode { get; set; }

        /// <summary>
        /// 課金区分
        /// </summary>
        [DataMember(Order = 7, Name = "charge_category")]
        public int ChargeCategory { get; set; }

        /// <summary>
        /// ステータス
        /// </summary>
        [DataMember(Order = 8, Name = "status")]
        public int Status { get; set; }

        /// <summary>
        /// 決済方法状態
        /// </summary>
        [DataMember(Order = 8, Name = "payment_method_status")]
        public int PaymentMethodStatus { get; set; }

        /// <summary>
        /// 有償契約終期(年課金登録時にセット)
        /// </summary>
        [DataMember(Order = 8, Name = "payed_contract_end_date")]
        public string PayedContractEndDate { get; set; }

        /// <summary>
        /// 年課金徴収失敗状態
        /// </summary>
        [DataMember(Order = 8, Name = "annual_collect_failure_status")]
        public int AnnualCollectFailureStatus { get; set; }
    }
}
