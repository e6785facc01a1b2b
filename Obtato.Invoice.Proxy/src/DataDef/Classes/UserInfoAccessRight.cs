/*
 * Data contracts for the user and access-right reply. UserInfoAccessRight carries error codes and
 * messages plus a UInfoAR. UInfoAR nests business-app info, a list of application entries (each
 * with contract-info and licence lists) and a service-licence list. Contracts other than
 * ServiceLicenceList and ServiceLicence use an empty namespace with fixed element names.
 * OnDeserialized hooks replace a missing BnsInfo, UserBnsDataList, ContractInfoList or LicenceList
 * with an empty instance. ServiceLicenceList and UserInfo get no such default and can stay null.
 */
using System.Runtime.Serialization;

namespace Obtato.Invoice.Proxy.DataDef.Classes
{
    /// <summary>
    /// ユーザー・アクセス権取得結果クラス
    /// </summary>
    [DataContract(Namespace = "")]
    class UserInfoAccessRight
    {
        /// <summary>
        /// 「マイページモジュール」で定義するエラーコード
        /// エラーが無いときは空
        /// </summary>
        [DataMember(Order = 0, Name = "code", EmitDefaultValue = true)]
        public string Code { get; set; }

        /// <summary>
        /// 「マイページモジュール」で定義するエラーメッセージ
        /// エラーが無いときは空
        /// </summary>
        [DataMember(Order = 1, Name = "message", EmitDefaultValue = true)]
        public string Message { get; set; }

        /// <summary>
        /// 「マイページモジュール」で定義するエラーメッセージ詳細
        /// エラーが無いときは空
        /// </summary>
        [DataMember(Order = 2, Name = "message_detail", EmitDefaultValue = true)]
        public string MessageDetail { get; set; }

        /// <summary>
        /// HTTPステータスコード
        /// ex. 200、404
        /// </summary>
        [DataMember(Order = 3, Name = "status_code", EmitDefaultValue = true)]
        public string StatusCode { get; set; }

        /// <summary>
        /// BNSからのエラー種別
        /// </summary>
        [DataMember(Order = 4, Name = "bns_err_type", EmitDefaultValue = true)]
        public string BnsErrType { get; set; }

        /// <summary>
        /// BNSからのエラーID
        /// </summary>
        [DataMember(Order = 5, Name = "bns_err_id", EmitDefaultValue = true)]
        public string BnsErrId { get; set; }

        /// <summary>
        /// BNSからのエラーメッセージ
        /// </summary>
        [DataMember(Order = 6, Name = "err_msg", EmitDefaultValue = true)]
        public string ErrMsg { get; set; }

        /// <summary>
        /// ユーザー・アクセス権情報
        /// </summary>
        [DataMember(Order = 8, Name = "user_info", EmitDefaultValue = true)]
        public UInfoAR UserInfo { get; set; }
    }

    /// <summary>
    /// ユーザー・アクセス権情報
    /// </summary>
    [DataContract(Namespace = "", Name = "user_info")]
    public class UInfoAR
    {
        /// <summary>
        /// ユーザーID
        /// </summary>
        [DataMember(Order = 0, Name = "user_id", EmitDefaultValue = false)]
        public string UserId { get; set; }

        /// <summary>
        /// 事業アプリ情報
        /// </summary>
        [DataMember(Order = 1, Name = "bns_info", EmitDefaultValue = false)]
        public BnsInfoMypage BnsInfo { get; set; }

        /// <summary>
        /// 事業アプリ申込情報レスポンス
        /// </summary>
        [DataMember(Order = 2, Name = "user_bns_data_list", EmitDefaultValue = false)]
        public UserBnsDataList UserBnsDataList { get; set; }

        /// <summary>
        /// サービスライセンス情報
        /// </summary>
        [DataMember(Order = 3, Name = "service_licence_list", EmitDefaultValue = false)]
        public ServiceLicenceList ServiceLicenceList { get; set; }

        /// <summary>
        /// Deserialize 後処理メソッド
        /// xml 中でプロパティが出力されていなければ空のインスタンスを設定する
        /// </summary>
        /// <param name="context">StreamingContext</param>
        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            // This runs after the serializer has filled the instance. Data-contract
            // deserialization runs no constructor, so defaults must be set here and not in
            // initializers. A user_info without bns_info therefore still yields a BnsInfo whose
            // AdvInfo is null.
            if (BnsInfo == null)
            {
                // Only a null member is replaced. An element that is present, even if empty, was
                // already built by the serializer and is kept as is.
                BnsInfo = new BnsInfoMypage();
            }

            // A missing user_bns_data_list becomes an empty list, so callers can enumerate
            // UserBnsDataList with zero iterations instead of checking for null.
            if (UserBnsDataList == null)
            {
                UserBnsDataList = new UserBnsDataList();
            }
        }
    }

    /// <summary>
    /// 事業アプリ情報
    /// </summary>
    [DataContract(Namespace = "", Name = "bns_info")]
    public class BnsInfoMypage
    {
        /// <summary>
        /// 事業アプリ特有の情報
        /// </summary>
        [DataMember(Order = 0, Name = "adv_info", EmitDefaultValue = false)]
        public string AdvInfo { get; set; }
    }

    /// <summary>
    /// ユーザー申込情報リスト
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContract(Namespace = "", Name = "user_bns_data_list", ItemName = "user_bns_data")]
    public class UserBnsDataList : System.Collections.Generic.List<UserBnsData>
    {
    }

    /// <summary>
    /// ユーザー申込情報
    /// </summary>
    [DataContract(Namespace = "", Name = "user_bns_data")]
    public class UserBnsData
    {
        /// <summary>
        /// 連動データタイプ
        /// </summary>
        [DataMember(Order = 0, Name = "bns_data_type", EmitDefaultValue = false)]
        public string BnsDataType { get; set; }

        /// <summary>
        /// 契約情報リスト
        /// </summary>
        [DataMember(Order = 1, Name = "contract_info_list", EmitDefaultValue = false)]
        public ContractInfoListMyportal ContractInfoList { get; set; }

        /// <summary>
        /// 申込ライセンスリスト
        /// </summary>
        [DataMember(Order = 2, Name = "licence_list", EmitDefaultValue = false)]
        public LicenceList LicenceList { get; set; }

        /// <summary>
        /// Deserialize 後処理メソッド
        /// xml 中でプロパティが出力されていなければ空のインスタンスを設定する
        /// </summary>
        /// <param name="context">StreamingContext</param>
        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            // This hook runs once for each deserialized user_bns_data item. Every entry in the
            // list therefore ends up with a non-null ContractInfoList and LicenceList.
            if (ContractInfoList == null)
            {
                ContractInfoList = new ContractInfoListMyportal();
            }

            // An entry without licence_list gets an empty LicenceList here rather than null. A
            // licence inside it that lacks licence_code reads as 0, because int has no null.
            if (LicenceList == null)
            {
                LicenceList = new LicenceList();
            }
        }
    }

    /// <summary>
    /// 契約情報リスト
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContract(Namespace = "", Name = "contract_info_list", ItemName = "contract_info")]
    public class ContractInfoListMyportal : System.Collections.Generic.List<ContractInfoMyportal>
    {
    }

    /// <summary>
    /// 契約情報
    /// </summary>
    [DataContract(Namespace = "", Name = "contract_info")]
    public class ContractInfoMyportal
    {
        /// <summary>
        /// アカウント番号
        /// </summary>
        [DataMember(Order = 0, Name = "account_num", EmitDefaultValue = false)]
        public string AccountNum { get; set; }

        /// <summary>
        /// サポートステータス（contractStatus）
        /// サポート契約のマスター(mst_support_contract_status）の値
        /// </summary>
        [DataMember(Order = 1, Name = "support_status", EmitDefaultValue = false)]
        public string SupportStatus { get; set; }
    }

    /// <summary>
    /// 申込ライセンスリスト
    /// XML中でタグが出力されていなければ、Deserialize時にプロパティはnullとなる
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContract(Namespace = "", Name = "licence_list", ItemName = "licence")]
    public class LicenceList : System.Collections.Generic.List<Licence>
    {
    }

    /// <summary>
    /// ライセンス
    /// </summary>
    [DataContract(Namespace = "", Name = "licence")]
    public class Licence
    {
        /// <summary>
        /// 機能別ライセンスコード
        /// XML中でタグが出力されていなければ、Deserialize時にプロパティはゼロとなる
        /// </summary>
        [DataMember(Order = 0, Name = "licence_code", EmitDefaultValue = false)]
        public int LicenceCode { get; set; }
    }

    /// <summary>
    /// サービスライセンスリスト
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContract(Name = "service_licence_list")]
    public class ServiceLicenceList : System.Collections.Generic.List<ServiceLicence>
    {
    }

    /// <summary>
    /// サービスライセンス
    /// </summary>
    [DataContract]
    public class ServiceLicence
    {
        /// <summary>
        /// ライセンスコード　BNSから渡されてくるライセンスコードのこと
        /// </summary>
        [DataMember(Order = 0, Name = "licence_code", EmitDefaultValue = false)]
        public int LicenceCode { get; set; }
    }
}
