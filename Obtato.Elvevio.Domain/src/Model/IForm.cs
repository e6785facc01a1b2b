using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using Obtato.Elvevio.Domain.Helpers;

namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// Abstract base for all forms despite its name; XmlInclude lets a serializer built for IForm
    /// write and read the three listed derived types.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(FormQuoteDeliveryInvoice))]
    [XmlInclude(typeof(FormDetailed))]
    [XmlInclude(typeof(FormRecipt))]
    public abstract class IForm : INotifyPropertyChanged, INotifyValueChanged
    {
        #region Model Objects

        /// <summary>
        /// Derived classes are expected to raise ValueChanged for changes at any depth of this
        /// nested list.
        /// </summary>
        public abstract ObservableCollection<ObservableCollection<SalesPersonSeal>> SealList { get; set; }

        #endregion

        #region Abstract Members

        /// <summary>
        /// 書類のIDを取得または設定します。
        /// </summary>
        public abstract Guid ID { get; set; }

        /// <summary>
        /// この書類が作成された日付。
        /// </summary>
        public abstract DateTime DateCreated { get; set; }

        /// <summary>
        /// この書類が最後に編集された日付
        /// </summary>
        public abstract DateTime DateUpdated { get; set; }

        /// <summary>
        /// この書類のフォームタイプを取得または設定します。
        /// </summary>
        [XmlIgnore]
        public abstract FormType FormType { get; set; }

        /// <summary>
        /// 印刷済みかどうかを取得または設定します。
        /// </summary>
        public abstract bool Printed { get; set; }

        /// <summary>
        /// この書類のタイトルを取得または設定します。
        /// </summary>
        public abstract String FormName { get; set; }

        /// <summary>
        /// ユーザ定義のメモ欄
        /// </summary>
        public abstract string Memo { get; set; }

        /// <summary>
        /// システム用メモ欄。主に管理番号や分類番号などに利用されます。
        /// </summary>
        public abstract string SystemMemo { get; set; }

        /// <summary>
        /// 日付
        /// </summary>
        public abstract DateTime? FormDate { get; set; }

        /// <summary>
        /// 任意の書類番号
        /// </summary>
        public abstract int? FormNo { get; set; }

        /// <summary>
        /// 自社の名称を取得または設定します。
        /// </summary>
        public abstract String BusinessName { get; set; }

        /// <summary>
        /// 自社の郵便番号を取得または設定します。
        /// </summary>
        public abstract String OwnZip { get; set; }

        /// <summary>
        /// 自社の住所1を取得または設定します。
        /// </summary>
        public abstract String OwnAddress1 { get; set; }

        /// <summary>
        /// 自社の住所2を取得または設定します。
        /// </summary>
        public abstract String OwnAddress2 { get; set; }

        /// <summary>
        /// 自社の電話番号を取得または設定します。
        /// </summary>
        public abstract String OwnTel { get; set; }

        /// <summary>
        /// 自社のFAX番号を取得または設定します。
        /// </summary>
        public abstract String OwnFax { get; set; }

        /// <summary>
        /// 担当者の名称を取得または設定します。
        /// </summary>
        public abstract String SalesPerson { get; set; }

        /// <summary>
        /// 顧客コードを取得または設定します。
        /// </summary>
        public abstract String CustomerCode { get; set; }

        /// <summary>
        /// 顧客の名称を取得または設定します。
        /// </summary>
        public abstract String CustomerName { get; set; }

        /// <summary>
        /// 顧客の郵便番号を取得または設定します。
        /// </summary>
        public abstract String CustomerZip { get; set; }

        /// <summary>
        /// 顧客の住所1を取得または設定します。
        /// </summary>
        public abstract String CustomerAddress1 { get; set; }

        /// <summary>
        /// 顧客の住所2を取得または設定します。
        /// </summary>
        public abstract String CustomerAddress2 { get; set; }

        /// <summary>
        /// 顧客の電話番号を取得または設定します。
        /// </summary>
        public abstract String CustomerTel { get; set; }

        /// <summary>
        /// 顧客のFAX番号を取得または設定します。
        /// </summary>
        public abstract String CustomerFax { get; set; }

        /// <summary>
        /// 顧客の部を取得または設定します。
        /// </summary>
        public abstract String CustomerPosition { get; set; }

        /// <summary>
        /// 顧客の課を取得または設定します。
        /// </summary>
        public abstract String CustomerDepartment { get; set; }

        /// <summary>
        /// 顧客の相手方を取得または設定します。
        /// </summary>
        public abstract String CustomerContactPerson { get; set; }

        /// <summary>
        /// 顧客の肩書を取得または設定します。
        /// </summary>
        public abstract String CustomerTitle { get; set; }

        /// <summary>
        /// 見積書に記入される題や件名を取得または設定します。
        /// </summary>
        public abstract String QuoteSubject { get; set; }

        /// <summary>
        /// 見積書に記入される納入予定日を取得または設定します。
        /// </summary>
        public abstract String QuoteDeliveryDueDate { get; set; }

        /// <summary>
        /// 見積書に記入される取引経過を取得または設定します。
        /// </summary>
        public abstract String QuoteDealProcess { get; set; }

        /// <summary>
        /// 見積書に記入される受渡場所を取得または設定します。
        /// </summary>
        public abstract String QuoteDeliveryPlace { get; set; }

        /// <summary>
        /// 見積書に記入される見積有効期限を取得または設定します。
        /// </summary>
        public abstract String QuoteExpirationDate { get; set; }

        /// <summary>
        /// 領収書に記入されるべつ書きを取得または設定します。
        /// </summary>
        public abstract String Abstract { get; set; }

        /// <summary>
        /// 任意の登録された文字列要素を取得します。
        /// </summary>
        public abstract ObservableCollection<string> OptionalStrings { get; set; }

        /// <summary>
        /// 任意の登録された小数要素を取得します。
        /// </summary>
        public abstract ObservableCollection<decimal?> OptionalNumbers { get; set; }

        /// <summary>
        /// 任意の登録された日付要素を取得します。
        /// </summary>
        public abstract ObservableCollection<DateTime?> OptionalDates { get; set; }

        /// <summary>
        /// この書類のレイアウトを取得または設定します。
        /// </summary>
        public abstract ILayout Layout { get; set; }

        #endregion

        /// <summary>
        /// プロパティの値が変更された場合に発生するイベントです。
        /// </summary>
        public abstract event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティの値が変更された場合に発生するイベントです。
        /// </summary>
        public abstract event  EventHandler<ValueChangedEventArgs> ValueChanged;
    }
}
