using System;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;

namespace Obtato.Drive.Management.Interface.DTO
{
    /// <summary>
    /// 契約情報	
    /// </summary>
    [DataContract(Namespace = "", Name = "contract_info")]
    public class ContractInfoBns
    {

        /// <summary>
        /// 種別	
        ///1（クラウド契約）
        ///2（オンライン契約）
        /// </summary>
        [DataMember(Name = "type", Order = 0)]
        public string Type { get; set; }

        /// <summary>
        /// サービスID
        /// </summary>
        [DataMember(Name = "svc_id", Order = 1)]
        public string SvcId { get; set; }

        /// <summary>
        /// サービスメニュー契約番号
        /// </summary>
        [DataMember(Name = "svc_menu_id", Order = 2)]
        public string SvcMenuId { get; set; }

        /// <summary>
        /// サービス契約ID
        /// 契約ID（注文ID）
        /// </summary>
        [DataMember(Name = "svc_contract_id", Order = 3)]
        public string SvcContractId { get; set; }

        /// <summary>
        /// ステータス
        ///0（契約未承認回答待ち）
        ///1（契約承認回答待ち）
        ///2（契約未承認）
        ///3（契約紐付け済み）
        ///9（契約承認エラー、リトライなし）
        ///ステータスを自動承認用のキューイングテーブルへ登録
        /// </summary>
        [DataMember(Name = "status", Order = 4)]
        public string Status { get; set; }

        /// <summary>
        /// 契約区分
        ///1（新規契約）
        ///2（旧製品併用）
        ///3（機種変更）
        ///4（変更契約的な場合は9999999999999999を）
        ///5（一時収納の契約解約）
        ///6（データ引継ぎ契約）
        /// </summary>
        [DataMember(Name = "contract_category", Order = 5)]
        public string ContractCategory { get; set; }

        /// <summary>
        /// 課金区分
        ///0（無料）
        ///1（有料）
        /// </summary>
        [DataMember(Name = "charge_category", Order = 6)]
        public string ChargeCategory { get; set; }

        /// <summary>
        /// 契約ユーザー種別
        /// </summary>
        [DataMember(Name = "contract_user_type", Order = 7)]
        public string ContractUserType { get; set; }

        /// <summary>
        /// 無料期間
        ///1：純粋な無料のみ
        ///2：30日無料コース内の次数料無料期間
        ///3：30日無料コース内の月額・機能プラス料金のみ無料期間
        /// </summary>
        [DataMember(Name = "free_term", Order = 8)]
        public string FreeTerm { get; set; }

        /// <summary>
        /// キャンペーンフラグ	
        ///0（キャンペーン対象外、但し、ユーザーID、ライセンスあり）
        ///1（キャンペーン対象）
        /// </summary>
        [DataMember(Name = "campaign_flag", Order = 9)]
        public int? CampaignFlag { get; set; }

        /// <summary>
        /// 青色申告キャンペーンフラグ	
        ///0（対象外）
        ///1（対象）
        ///9（半年制で禁止）
        /// </summary>
        [DataMember(Name = "blue_change_campaign_flag", Order = 10)]
        public int? BlueChangeCampaignFlag { get; set; }

        /// <summary>
        /// 有料契約開始日時
        /// </summary>
        [DataMember(Name = "chrg_contract_datetime", Order = 11)]
        public string ChrgContractDatetime { get; set; }

        /// <summary>
        /// 無料期間契約開始日と無料期間	
        /// </summary>
        [DataMember(Name = "free_contract_datetime", Order = 12)]
        public string FreeContractDatetime { get; set; }

        /// <summary>
        /// サービス提供プラン	
        /// </summary>
        [DataMember(Name = "support_plan", Order = 13)]
        public string SupportPlan { get; set; }

        /// <summary>
        /// オンライン商材コード	
        /// </summary>
        [DataMember(Name = "online_item_code", Order = 14)]
        public string OnlineItemCode { get; set; }

        /// <summary>
        /// 決済方法状況	
        /// </summary>
        [DataMember(Name = "payment_method_status", Order = 15)]
        public string PaymentMethodStatus { get; set; }

        /// <summary>
        /// 以下、登録されている場合にセット	
        /// </summary>
        [DataMember(Name = "account_num", Order = 16)]
        public string AccountNum { get; set; }

        /// <summary>
        /// サポートタイプ	
        /// </summary>
        [DataMember(Name = "support_type", Order = 17)]
        public string SupportType { get; set; }

        /// <summary>
		///サポートステータス	
        /// </summary>
        [DataMember(Name = "support_status", Order = 18)]
        public string SupportStatus { get; set; }

        /// <summary>
        /// サポートメッセージ	
        /// </summary>
        [DataMember(Name = "support_msg", Order = 19)]
        public string SupportMsg { get; set; }

        /// <summary>
        /// サポートリミット期限	
        /// </summary>
        [DataMember(Name = "support_limit", Order = 20)]
        public string SupportLimit { get; set; }

        /// <summary>
        /// プロダクトタイプ	lite
        /// </summary>
        [DataMember(Name = "product_type", Order = 21)]
        public string ProductType { get; set; }
    }
}
