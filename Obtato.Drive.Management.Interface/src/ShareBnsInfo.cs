using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Obtato.Drive.Management.Interface.DTO
{
    /// <summary>
    /// 事務所連携事業所情報リスト
    /// </summary>
    [CollectionDataContract(Namespace = "", Name = "dest_share_bns_info_list",ItemName="dest_share_bns_info")]
    public class DestShareBnsInfoList : List<DestShareBnsInfo>
    {
    }
    /// <summary>
    /// 事務所連携事業所情報	
    /// </summary>
    [DataContract(Namespace = "", Name = "dest_share_bns")]
    public class DestShareBnsInfo
    {
        /// <summary>
        /// 事業所ID	
        /// </summary>
        [DataMember(Order = 0, Name = "bns_id")]
        public string BnsId { get; set; }

        /// <summary>
        /// 事業所名漢字	
        /// </summary>
        [DataMember(Order = 1, Name = "bns_name")]
        public string BnsName { get; set; }

        /// <summary>
        /// 事業所名カナ	
        /// </summary>
        [DataMember(Order = 2, Name = "bns_name_kana")]
        public string BnsNameKana { get; set; }

        /// <summary>
        /// 郵便番号	
        /// </summary>
        [DataMember(Order = 3, Name = "postal_code")]
        public string PostalCode { get; set; }

        /// <summary>
        /// 都道府県コード	
        /// </summary>
        [DataMember(Order = 4, Name = "prefecture_code")]
        public string PrefectureCode { get; set; }

        /// <summary>
        /// 市区町村	
        /// </summary>
        [DataMember(Order = 5, Name = "address1")]
        public string Address1 { get; set; }

        /// <summary>
        /// 番地	
        /// </summary>
        [DataMember(Order = 6, Name = "address2")]
        public string Address2 { get; set; }

        /// <summary>
        /// ビル名	
        /// </summary>
        [DataMember(Order = 7, Name = "address3")]
        public string Address3 { get; set; }

        /// <summary>
        /// 電話番号	
        /// </summary>
        [DataMember(Order = 8, Name = "telephone")]
        public string Telephone { get; set; }

        /// <summary>
        /// お知らせ情報	
        /// </summary>
        [DataMember(Order = 9, Name = "adv_info")]
        public string AdvInfo { get; set; }
    }

    /// <summary>
    /// 事務所連携事業所情報配列
    /// </summary>
    [CollectionDataContract(Namespace = "", Name = "dest_list", ItemName = "dest")]
    public class DestList : List<Dest>
    {

    }

    /// <summary>
    /// 連携事業所一覧	
    /// </summary>
    [DataContract(Namespace = "", Name = "dest")]
    public class Dest
    {
        /// <summary>
        /// 連携事業所情報	
        /// </summary>
        [DataMember(Order = 0, Name = "dest_bns_info")]
        public DestBnsInfo DestBnsInfo { get; set; }

        /// <summary>
        /// 関与先情報	
        /// </summary>
        [DataMember(Order = 1, Name = "dest_info")]
        public DestInfo DestInfo { get; set; }

        /// <summary>
        /// 関連データリスト	
        /// </summary>
        [DataMember(Order = 2, Name = "share_bns_data_list")]
        public ShareBnsDataList ShareBnsDataList { get; set; }

        /// <summary>
        /// サービスライセンスリスト	
        /// </summary>
        [DataMember(Order = 3, Name = "service_licence_list")]
        public ServiceLicenceList ServiceLicenceList { get; set; }
    }

    /// <summary>
    /// 連携事業所情報	
    /// </summary>
    [DataContract(Namespace = "", Name = "dest_bns_info")]
    public class DestBnsInfo
    {
        /// <summary>
        /// 事業所ID	
        /// </summary>
        [DataMember(Order = 0, Name = "bns_id")]
        public string BnsId { get; set; }

        /// <summary>
        /// 事業所名漢字	
        /// </summary>
        [DataMember(Order = 1, Name = "bns_name")]
        public string BnsName { get; set; }

        /// <summary>
        /// 事業所名カナ	
        /// </summary>
        [DataMember(Order = 2, Name = "bns_name_kana")]
        public string BnsNameKana { get; set; }

        /// <summary>
        /// 代表者氏名性（漢字）	
        /// </summary>
        [DataMember(Order = 3, Name = "represent_last_name")]
        public string RepresentLastName { get; set; }

        /// <summary>
        /// 代表者氏名名（カナ）	
        /// </summary>
        [DataMember(Order = 4, Name = "represent_first_name")]
        public string RepresentFirstName { get; set; }

        /// <summary>
        /// 郵便番号	
        /// </summary>
        [DataMember(Order = 5, Name = "postal_code")]
        public string PostalCode { get; set; }

        /// <summary>
        /// 都道府県コード	
        /// </summary>
        [DataMember(Order = 6, Name = "prefecture_code")]
        public string PrefectureCode { get; set; }

        /// <summary>
        /// 市区町村	
        /// </summary>
        [DataMember(Order = 7, Name = "address1")]
        public string Address1 { get; set; }

        /// <summary>
        /// 番地	
        /// </summary>
        [DataMember(Order = 8, Name = "address2")]
        public string Address2 { get; set; }

        /// <summary>
        /// ビル名	
        /// </summary>
        [DataMember(Order = 9, Name = "address3")]
        public string Address3 { get; set; }

        /// <summary>
        /// 電話番号	
        /// </summary>
        [DataMember(Order = 10, Name = "telephone")]
        public string Telephone { get; set; }

        /// <summary>
        /// FAX番号	
        /// </summary>
        [DataMember(Order = 11, Name = "fax_no")]
        public string FaxNo { get; set; }

        /// <summary>
        /// お知らせ情報	
        /// </summary>
        [DataMember(Order = 12, Name = "adv_info")]
        public string AdvInfo { get; set; }

        /// <summary>
        /// 業種コード	
        /// </summary>
        [DataMember(Order = 13, Name = "business_category_type_id")]
        public string BusinessCategoryTypeId { get; set; }

        /// <summary>
        /// 業種名	
        /// </summary>
        [DataMember(Order = 14, Name = "business_category_type_name")]
        public string BusinessCategoryTypeName { get; set; }

        /// <summary>
        /// 業種詳細コード	
        /// </summary>
        [DataMember(Order = 15, Name = "business_category_subtype_id")]
        public string BusinessCategorySubtypeId { get; set; }

        /// <summary>
        /// 業種詳細名称	
        /// </summary>
        [DataMember(Order = 16, Name = "business_category_subtype_name")]
        public string BusinessCategorySubtypeName { get; set; }
    }

    /// <summary>
    /// 関与先情報	
    /// </summary>
    [DataContract(Namespace = "", Name = "dest_info")]
    public class DestInfo
    {
        /// <summary>
        /// 関与先ID
        /// </summary>
        [DataMember(Order = 0, Name = "adv_dest_id")]
        public string AdvDestId { get; set; }

        /// <summary>
        /// This sits at order 1 between the adv_dest_id and dest_bns_id elements. Moving it or
        /// renumbering changes the element sequence the serializer expects on read.
        /// </summary>
        [DataMember(Order = 1, Name = "adv_bns_id")]
        public string AdvBnsId { get; set; }

        /// <summary>
        /// 事業所ID
        /// </summary>
        [DataMember(Order = 2, Name = "dest_bns_id")]
        public string DestBnsId { get; set; }

        /// <summary>
        /// 法人番号
        /// </summary>
        [DataMember(Order = 3, Name = "hojin_number")]
        public string HojinNumber { get; set; }

        /// <summary>
        /// 関与先コード	
        /// </summary>
        [DataMember(Order = 4, Name = "adv_dest_code")]
        public string AdvDestCode { get; set; }

        /// <summary>
        /// 関与先名漢字	
        /// </summary>
        [DataMember(Order = 5, Name = "adv_dest_name")]
        public string AdvDestName { get; set; }

        /// <summary>
        /// 関与先名カナ	
        /// </summary>
        [DataMember(Order = 6, Name = "adv_dest_name_kana")]
        public string AdvDestNameKana { get; set; }

    }

    /// <summary>
    /// 関連データリスト
    /// </summary>
    [CollectionDataContract(Namespace = "", Name = "share_bns_data_list", ItemName = "share_bns_data")]
    public class ShareBnsDataList : List<ShareBnsData>
    {
    }

    /// <summary>
    /// 関連データ
    /// </summary>
    [DataContract(Namespace = "", Name = "share_bns_data")]
    public class ShareBnsData
    {
        /// <summary>
        /// DataContractSerializer does not run this constructor when it reads a payload. These
        /// defaults only apply to instances built in code. After deserialization, a missing
        /// contract_info_list or licence_list element leaves that property null, so readers must
        /// still check for null.
        /// </summary>
        public ShareBnsData()
        {
            // Starting with an empty list lets callers building an outgoing message add contracts
            // without a null check. An empty list is still written as an element with no items
            // rather than being left out.
            ContractInfoListDest = new ContractInfoListDest();
            // This follows the same rule as the contract list. The empty licence list is written
            // as a licence_list element with no licence children.
            LicenceList = new LicenceList();
        }

        /// <summary>
        /// 関連データ種別	
        /// </summary>
        [DataMember(Order = 0, Name = "bns_data_type")]
        public string BnsDataType { get; set; }

        /// <summary>
        /// 関連データID	
        /// </summary>
        [DataMember(Order = 1, Name = "bns_data_id")]
        public string BnsDataId { get; set; }

        /// <summary>
        /// 契約情報リスト	
        /// </summary>
        [DataMember(Order = 2, Name = "contract_info_list")]
        public ContractInfoListDest ContractInfoListDest { get; set; }

        /// <summary>
        /// ライセンスリスト	
        /// </summary>
        [DataMember(Order = 3, Name = "licence_list")]
        public LicenceList LicenceList { get; set; }
    }

    /// <summary>
    /// 契約情報リスト	
    /// </summary>
    [CollectionDataContract(Namespace = "", Name = "contract_info_list", ItemName = "contract_info")]
    public class ContractInfoListDest : List<ContractInfoDest>
    {
    }

    /// <summary>
    /// 契約情報
    /// </summary>
    [DataContract(Namespace = "", Name = "contract_info")]
    public class ContractInfoDest
    {
        /// <summary>
        /// 種別	
        ///1 クラウド契約
        ///2 オンライン契約
        /// </summary>
        [DataMember(Order = 0, Name = "type")]
        public string Type { get; set; }

        /// <summary>
        /// サービスID
        ///1003（SA）
        ///1004（ITX）
        ///1006（給与AR）
        ///2001（BKS）
        ///3001（WB）
        /// </summary>
        [DataMember(Order = 1, Name = "svc_id")]
        public string SvcId { get; set; }

        /// <summary>
        /// サービスメニュー契約番号	
        /// </summary>
        [DataMember(Order = 2, Name = "svc_menu_id")]
        public string SvcMenuId { get; set; }

        /// <summary>
        /// サービス契約ID	
        /// 契約ID（注文ID）
        /// </summary>
        [DataMember(Order = 3, Name = "svc_contract_id")]
        public string SvcContractId { get; set; }

        /// <summary>
        /// ステータス	
        ///0（契約未承認回答待ち）
        ///1（契約承認回答待ち）
        ///2（契約未承認）
        ///3（契約紐付け済み）
        ///9（契約承認エラー、リトライなし）
        /// </summary>
        [DataMember(Order = 4, Name = "status")]
        public string Status { get; set; }

        /// <summary>
        /// 契約区分	
        ///1（新規契約）
        ///2（旧製品併用）
        ///3（機種変更）
        ///4（変更契約的な場合は9999999999999999を）
        ///5（一時収納の契約解約）
        ///6（データ引継ぎ契約）
        ///7（10万→一般）
        /// </summary>
        [DataMember(Order = 5, Name = "contract_category")]
        public string ContractCategory { get; set; }

        /// <summary>
        /// 課金区分	
        ///0（無料）
        ///1（有料）
        /// </summary>
        [DataMember(Order = 6, Name = "charge_category")]
        public string ChargeCategory { get; set; }

        /// <summary>
        /// 無料期間	
        /// 1：純粋な無料のみ
        /// 2：30日無料コース内の次数料無料期間
        /// 3：30日無料コース内の月額・機能プラス料金のみ無料期間
        /// </summary>
        [DataMember(Order = 7, Name = "free_term")]
        public string FreeTerm { get; set; }

        /// <summary>
        /// キャンペーンフラグ	
        /// 0（キャンペーン対象外、但し、ユーザーID、ライセンスあり）
        /// 1（キャンペーン対象）
        /// </summary>
        [DataMember(Order = 8, Name = "campaign_flag")]
        public int? CampaignFlag { get; set; }

        /// <summary>
        /// 青色申告キャンペーンフラグ	
        ///0（対象外）
        ///1（対象）
        ///9（半年制で禁止）
        /// </summary>
        [DataMember(Order = 9, Name = "blue_change_campaign_flag")]
        public int? BlueChangeCampaignFlag { get; set; }

        /// <summary>
        /// 有料契約開始日時	
        /// </summary>
        [DataMember(Order = 10, Name = "chrg_contract_datetime")]
        public string ChrgContractDatetime { get; set; }

        /// <summary>
        /// 無料期間契約開始日と無料期間	
        /// </summary>
        [DataMember(Order = 11, Name = "free_contract_datetime")]
        public string FreeContractDatetime { get; set; }

        /// <summary>
        /// サービス提供プラン	
        /// </summary>
        [DataMember(Order = 12, Name = "support_plan")]
        public string SupportPlan { get; set; }

        /// <summary>
        /// オンライン商材コード	
        /// </summary>
        [DataMember(Order = 13, Name = "online_item_code")]
        public string OnlineItemCode { get; set; }

        /// <summary>
        /// 決済方法状況	
        /// </summary>
        [DataMember(Order = 14, Name = "payment_method_status")]
        public string PaymentMethodStatus { get; set; }

        /// <summary>
        /// 以下、登録されている場合にセット	
        /// </summary>
        [DataMember(Order = 15, Name = "account_num")]
        public string AccountNum { get; set; }

        /// <summary>
        /// サポートタイプ	
        /// </summary>
        [DataMember(Order = 16, Name = "support_type")]
        public string SupportType { get; set; }

        /// <summary>
        /// サポートステータス	
        /// </summary>
        [DataMember(Order = 17, Name = "support_status")]
        public string SupportStatus { get; set; }

        /// <summary>
        /// サポートメッセージ	
        /// </summary>
        [DataMember(Order = 18, Name = "support_msg")]
        public string SupportMsg { get; set; }

        /// <summary>
        /// サポートリミット期限	
        /// </summary>
        [DataMember(Order = 19, Name = "support_limit")]
        public string SupportLimit { get; set; }

        /// <summary>
        /// プロダクトタイプ	lite
        /// </summary>
        [DataMember(Order = 20, Name = "product_type")]
        public string ProductType { get; set; }
    }

    /// <summary>
    /// ライセンスリスト	
    /// </summary>
    [CollectionDataContract(Namespace = "", Name = "licence_list", ItemName = "licence")]
    public class LicenceList : List<Licence>
    {
    }

    /// <summary>
    /// ライセンス
    /// </summary>
    [DataContract(Namespace = "", Name = "licence")]
    public class Licence
    {
        /// <summary>
        /// ライセンスコード	
        /// </summary>
        [DataMember(Order = 0, Name = "licence_code")]
        public string LicenceCode { get; set; }

        /// <summary>
        /// ライセンス状況	
        /// 1（有効中）
        /// 8（ライセンスコードは存在するが関連データなし）
        /// </summary>
        [DataMember(Order = 1, Name = "licence_status")]
        public string LicenceStatus { get; set; }
    }

    /// <summary>
    /// サービスライセンスリスト
    /// </summary>
    [CollectionDataContract(Namespace = "", Name = "service_licence_list", ItemName = "service_licence")]
    public class ServiceLicenceList : List<ServiceLicence>
    {
    }

    /// <summary>
    /// サービスライセンス
    /// </summary>
    [DataContract(Namespace = "", Name = "service_licence")]
    public class ServiceLicence
    {
        /// <summary>
        /// ライセンスコード	
        /// </summary>
        [DataMember(Order = 0, Name = "licence_code")]
        public string LicenceCode { get; set; }

        /// <summary>
        /// ライセンス状況	
        /// 1（有効中）
        /// 8（ライセンスコードは存在するが関連データなし）
        /// </summary>
        [DataMember(Order = 1, Name = "licence_status")]
        public string LicenceStatus { get; set; }

        /// <summary>
        /// 追加機能リスト	
        /// </summary>
        [DataMember(Order = 2, Name = "add_func_list")]
        public AddFuncList AddFuncList { get; set; }
    }

    /// <summary>
    /// 追加機能リスト	
    /// </summary>
    [CollectionDataContract(Namespace = "", Name = "add_func_list", ItemName = "add_func")]
    public class AddFuncList : List<AddFunc>
    {
    }

    /// <summary>
    /// 追加機能	
    /// </summary>
    [DataContract(Namespace = "", Name = "add_func")]
    public class AddFunc
    {
        /// <summary>
        /// 追加機能コード	
        /// </summary>
        [DataMember(Order = 0, Name = "add_func_code")]
        public string AddFuncCode { get; set; }

        /// <summary>
        /// 上限数	
        /// </summary>
        [DataMember(Order = 1, Name = "limit_count")]
        public int? LimitCount { get; set; }

        /// <summary>
        /// 利用料発生フラグ	
        /// 0（利用無し）
        /// 1（利用済み）
        /// </summary>
        [DataMember(Order = 2, Name = "pay_per_use_flag")]
        public string PayPerUseFlag { get; set; }
    }
}
