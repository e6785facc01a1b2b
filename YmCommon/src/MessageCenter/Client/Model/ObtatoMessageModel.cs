/*
 * Fetches notice messages for a set of product ids and keeps them as a sorted list that remembers
 * which messages were read, for data binding. Refresh checks OnlineStatusWatcher, calls
 * GetMessagesBiz, records the status and passes the body to SetMessages. SetMessages converts
 * delivery and personal entries into DeliveryMessage objects, carries read flags over from the
 * list already held, sorts them and assigns Messages, which raises PropertyChanged and then
 * MessagesChanged. Marking a DeliveryMessage read for the first time reports it through
 * MessageReadSender. OnlineStatusWatcher is a process-wide singleton that tracks network
 * availability and raises its event on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Obtato.CommonApp.CCProxy.Communication.Communicate;
using Obtato.CommonApp.CCProxy.Communication.DataDef;
using System.Collections.ObjectModel;
using Obtato.CommonApp.CCProxy.Communication.Util;
using System.Net.NetworkInformation;
using System.Windows;

namespace Obtato.MessageCenter.Client.Model
{
    /// <summary>
    /// Holds the current message list and the outcome of the last refresh (status, exception, error
    /// flag). Changes to HasError and Messages are announced so bound views update.
    /// </summary>
    public class ObtatoMessageModel : INotifyPropertyChanged
    {
        #region Interface definitions

        /// <summary>
        /// プロパティ変更通知を表示する事ができます
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティ変更通知
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Message Infrastructure

        /// <summary>
        /// Code, message and detail of the last body SetMessages accepted. Only code is read back,
        /// to detect an "ERROR" response.
        /// </summary>
        private string code { get; set; }   //warning回避のためにprivate化
        private string message { get; set; }    //warning回避のためにprivate化
        private string message_detail { get; set; } //warning回避のためにprivate化
        private DeliveryMessages delivery_messages { get; set; }//warning回避のためにprivate化

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        public bool HasError
        {
            get
            {
                return hasError;
            }
            set
            {
                hasError = value;
                OnPropertyChanged("HasError");
            }
        }
        private bool hasError;

        #region プロパティ

        /// <summary>
        /// Reset to Success at the start of every Refresh, offline ones included, then replaced by
        /// the call's status. An "ERROR" body can turn Success into OtherError.
        /// </summary>
        public WAStatusCode LastStatusCode { get; private set; }
        /// <summary>
        /// Set only when Refresh catches an exception. A later successful Refresh does not clear
        /// it; only Clear does.
        /// </summary>
        public Exception LastException { get; private set; }

        #endregion

        #region Message

        /// <summary>
        /// Never null: the setter copies any sequence into a new array, and null becomes an empty
        /// one. That copy also runs the lazy sorted query from SetMessages exactly once.
        /// </summary>
        public IEnumerable<DeliveryMessage> Messages
        {
            get
            {
                return _Messages;
            }
            private set
            {
                _Messages = value == null ? Enumerable.Empty<DeliveryMessage>().ToArray() : value.ToArray();
                OnPropertyChanged("Messages");
                OnMessageChanged();
            }
        }
        /// <summary>
        /// Starts empty so that Count() and Any() in SetMessages work before the first fetch.
        /// </summary>
        DeliveryMessage[] _Messages = Enumerable.Empty<DeliveryMessage>().ToArray();

        /// <summary>
        /// Message更新通知イベント
        /// </summary>
        public event EventHandler MessagesChanged;

        /// <summary>
        /// Message更新通知
        /// </summary>
        private void OnMessageChanged()
        {
            if (MessagesChanged == null)
                return;

            // Raised after PropertyChanged("Messages"), on whichever thread assigned Messages.
            MessagesChanged.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #endregion

        public ObtatoMessageModel()
        {
        }

        /// <summary>
        /// お知らせ情報を更新します
        /// </summary>
        public void Refresh(IEnumerable<int> productIds)
        {
            // Anything thrown inside, from a null productIds to a failing call, is stored in
            // LastException with HasError set to true. Messages is left as it was, because it is
            // only assigned at the end of SetMessages.
            try
            {
                // ステータスをクリア
                this.LastStatusCode = WAStatusCode.Success;

                // ネットワークが接続されていなければ、
                if (!OnlineStatusWatcher.Instance.IsOnline)
                {
                    // BIZ実行を行わない => ステータスはクリアされるが、取得済みのMessagesは保存する
                    return;
                }

                // Each id becomes one InstalledProduct, in input order. An empty productIds still
                // sends a request, just with no products.
                var installedProductList = new InstalledProducts();
                foreach (var productId in productIds)
                {
                    installedProductList.Add(new InstalledProduct() { ProductId = productId });
                }

                var biz = new GetMessagesBiz();
                var result = biz.Execute(installedProductList, null);
                // A null result leaves the status at Success and changes nothing else.
                if (result != null)
                {
                    // The status is recorded before SetMessages runs, so its "ERROR" branch can
                    // see whether the call itself had already failed.
                    this.LastStatusCode = result.Status;
                    // SetMessages also sets HasError: true for an "ERROR" body, false after a
                    // successful conversion.
                    SetMessages(result.Dto);
                }
            }
            catch (Exception ex)
            {
                this.LastException = ex;
                this.HasError = true;
            }
        }

        /// <summary>
        /// 取得したお知らせ情報をメッセージに設定します
        /// </summary>
        /// <param name="dto"></param>
        private void SetMessages(MessagesResponseDto dto)
        {
            // A missing body leaves the current messages and HasError untouched.
            if (dto == null)
            {
                return;
            }

            this.code = dto.Code;
            this.message = dto.Message;
            this.message_detail = dto.MessageDetail;

            // An "ERROR" code keeps the existing messages. A status that already shows a failure
            // is kept; only Success is lowered to OtherError. For example, status Success plus
            // code "ERROR" gives OtherError with HasError true.
            if (code == "ERROR")
            {
                if (this.LastStatusCode == WAStatusCode.Success)
                {
                    this.LastStatusCode = WAStatusCode.OtherError;
                }
                this.HasError = true;
                return;
            }

            // 今回取得したdtoをModelのメッセージ型に格納していく
            var convertMessages = new List<DeliveryMessage>();
            // Each inner list is checked on its own; a missing one just adds no messages.
            if (dto.DeliveryMessages.delivery_message != null)
            {
                foreach (var deliveryMessage in dto.DeliveryMessages.delivery_message)
                {
                    // Delivery messages are identified by id and leave perid null. A read_flag
                    // missing from the response counts as read.
                    var message = new DeliveryMessage()
                    {
                        obtato_message_type = ObtatoMessageType.Delivery,
                        id = deliveryMessage.id,
                        heading = deliveryMessage.heading,
                        message_type = deliveryMessage.message_type,
                        url_link = deliveryMessage.url_link,
                        message_text = deliveryMessage.message_text,
                        importance = deliveryMessage.importance,
                        priority = deliveryMessage.priority,
                        delivery_start_date = deliveryMessage.delivery_start_date,
                        delivery_end_date = deliveryMessage.delivery_end_date,
                        product_id = deliveryMessage.product_id,
                        read_flag = deliveryMessage.read_flag ?? (int)ReadFlagType.IS_READ,
                        delivery_message_product = new DeliveryMessageProductList(),
                        delivery_message_category = new DeliveryMessageCategoryList(),
                    };
                    // 配信お知らせ対象製品を格納
                    if (deliveryMessage.delivery_message_product != null)
                    {
                        // Products and categories are copied in ascending display_sort order, and
                        // a null display_sort sorts before any number.
                        foreach (var deliveryMessageProduct in deliveryMessage.delivery_message_product.OrderBy(i => i.display_sort))
                        {
                            message.delivery_message_product.Add(new DeliveryMessageProduct()
                            {
                                id = deliveryMessageProduct.id,
                                product_name = deliveryMessageProduct.product_name,
                                display_sort = deliveryMessageProduct.display_sort,
                            });
                        }
                    }
                    // 配信お知らせカテゴリを格納
                    if (deliveryMessage.delivery_message_category != null)
                    {
                        foreach (var deliveryMessageCategory in deliveryMessage.delivery_message_category.OrderBy(i => i.display_sort))
                        {
                            message.delivery_message_category.Add(new DeliveryMessageCategory()
                            {
                                id = deliveryMessageCategory.id,
                                category_name = deliveryMessageCategory.category_name,
                                display_sort = deliveryMessageCategory.display_sort,
                            });
                        }
                    }
                    // メッセージとして格納
                    convertMessages.Add(message);
                }
            }
            // Personal messages are identified by perid, taken from the response id; id,
            // delivery_end_date and product_id stay null.
            if (dto.DeliveryMessages.personal_message != null)
            {
                foreach (var personalMessage in dto.DeliveryMessages.personal_message)
                {
                    var message = new DeliveryMessage()
                    {
                        obtato_message_type = ObtatoMessageType.Personal,
                        perid = personalMessage.id,
                        heading = personalMessage.heading,
                        message_type = personalMessage.message_type,
                        url_link = personalMessage.url_link,
                        message_text = personalMessage.message_text,
                        importance = personalMessage.importance,
                        priority = personalMessage.priority,
                        delivery_start_date = personalMessage.delivery_start_date,
                        delivery_end_date = null,
                        product_id = null,
                        read_flag = personalMessage.read_flag ?? (int)ReadFlagType.IS_READ,
                        delivery_message_product = new DeliveryMessageProductList(),
                        delivery_message_category = new DeliveryMessageCategoryList(),
                    };
                    // 配信お知らせ対象製品を格納
                    if (personalMessage.delivery_message_product != null)
                    {
                        foreach (var deliveryMessageProduct in personalMessage.delivery_message_product.OrderBy(i => i.display_sort))
                        {
                            message.delivery_message_product.Add(new DeliveryMessageProduct()
                            {
                                id = deliveryMessageProduct.id,
                                product_name = deliveryMessageProduct.product_name,
                                display_sort = deliveryMessageProduct.display_sort,
                            });
                        }
                    }
                    // 配信お知らせカテゴリを格納
                    if (personalMessage.delivery_message_category != null)
                    {
                        foreach (var deliveryMessageCategory in personalMessage.delivery_message_category.OrderBy(i => i.display_sort))
                        {
                            message.delivery_message_category.Add(new DeliveryMessageCategory()
                            {
                                id = deliveryMessageCategory.id,
                                category_name = deliveryMessageCategory.category_name,
                                display_sort = deliveryMessageCategory.display_sort,
                            });
                        }
                    }
                    // メッセージとして格納
                    convertMessages.Add(message);
                }
            }

            // Read state only moves from unread to read here. A fetched message the server reports
            // unread is marked read when the held list has the same message, matched by type plus
            // id or perid, already read. For example, held delivery id 7 is read and fetched id 7
            // is unread, so the fetched copy becomes read. Nothing happens when either list is
            // empty.
            if (this.Messages.Count() > 0 && convertMessages.Count > 0)
            {
                // 取得済みメッセージの既読状態を引き継ぐ
                foreach (DeliveryMessage msg in convertMessages)
                {
                    if (msg.read_flag != (int)ReadFlagType.IS_READ)
                    {
                        switch (msg.obtato_message_type)
                        {
                            case ObtatoMessageType.Delivery:
                                if (this.Messages.Any(i => i.obtato_message_type == ObtatoMessageType.Delivery &&
                                                           i.id == msg.id &&
                                                           i.read_flag == (int)ReadFlagType.IS_READ))
                                {
                                    msg.read_flag = (int)ReadFlagType.IS_READ;
                                }
                                break;
                            case ObtatoMessageType.Personal:
                                if (this.Messages.Any(i => i.obtato_message_type == ObtatoMessageType.Personal &&
                                                            i.perid == msg.perid &&
                                                            i.read_flag == (int)ReadFlagType.IS_READ))
                                {
                                    msg.read_flag = (int)ReadFlagType.IS_READ;
                                }
                                break;
                        }
                    }
                }
            }

            // The final order puts important messages first, then priority ascending, then
            // delivery_start_date descending as text (yyyy-mm-dd strings sort in date order), then
            // message type, then id and perid descending. For example, two important messages with
            // priorities 1 and 2 list priority 1 first.
            this.Messages = convertMessages.OrderByDescending(m => m.importance)
                                .ThenBy(m => m.priority)
                                .ThenByDescending(m => m.delivery_start_date)
                                .ThenBy(m => m.obtato_message_type)
                                .ThenByDescending(m => m.id)
                                .ThenByDescending(m => m.perid);
            // Reached only after a full conversion, so the last response was usable.
            HasError = false;
        }

        /// <summary>
        /// Resets status, exception and error flag and empties Messages. The empty collection is
        /// copied into an array by the setter, so both change notifications still fire.
        /// </summary>
        public void Clear()
        {
            this.LastStatusCode = WAStatusCode.Success;
            this.LastException = null;
            this.HasError = false;
            this.Messages = new ObservableCollection<DeliveryMessage>();
        }
    }

    #region Messages

    /// <summary>
    /// DeliveryMessagesのリストを表します。
    /// </summary>
    public class DeliveryMessagesList : ObservableCollection<DeliveryMessages>
    {
        #region Constructors
        /// <summary>
        /// DeliveryMessagesListクラスのインスタンスを
        /// 初期化します。
        /// </summary>
        public DeliveryMessagesList()
        {
        }
        #endregion
    }

    /// <summary>
    /// DeliveryMessagesを表します。
    /// <![CDATA[
    /// </delivery_messages>
    /// ]]>
    /// </summary>
    public class DeliveryMessages
    {
        #region Constructors
        /// <summary>
        /// DeliveryMessagesクラスのインスタンスを
        /// 初期化します。
        /// </summary>
        public DeliveryMessages()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// delivery_messageを取得、設定します。
        /// </summary>
        public DeliveryMessageList delivery_message
        {
            get;
            set;
        }
        #endregion
    }

    /// <summary>
    /// DeliveryMessageのリストを表します。
    /// </summary>
    public class DeliveryMessageList : List<DeliveryMessage>
    {
        #region Constructors
        /// <summary>
        /// DeliveryMessageListクラスのインスタンスを
        /// 初期化します。
        /// </summary>
        public DeliveryMessageList()
        {
        }
        #endregion
    }

    #endregion Messages

    #region DeliveryMessage Class

    /// <summary>
    /// One delivery or personal message as views bind to it. Its identity depends on its type (id
    /// for delivery, perid for personal), and marking it read can report it through
    /// MessageReadSender.
    /// </summary>
    public class DeliveryMessage : INotifyPropertyChanged, IEquatable<DeliveryMessage>
    {
        #region Interface definitions

        /// <summary>
        /// プロパティ変更通知を表示する事ができます
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティ変更通知内部実行
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged == null)
                return;

            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
        #region Message Infrastructure

        /// <summary>
        /// メッセージ種別 配信お知らせ、プライベートお知らせ
        /// </summary>
        public ObtatoMessageType obtato_message_type { get; set; }

        /// <summary>
        /// Set for delivery messages only; personal ones leave it null.
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// Set for personal messages only; delivery ones leave it null.
        /// </summary>
        public string perid { get; set; }

        /// <summary>
        /// 見出し
        /// </summary>
        public string heading { get; set; }

        /// <summary>
        /// メッセージタイプ
        /// </summary>
        public int? message_type { get; set; }

        /// <summary>
        /// url_link
        /// </summary>
        public string url_link { get; set; }

        /// <summary>
        /// 優先度＊通知表示時の順番＊
        /// </summary>
        public int priority { get; set; }

        private string _message_text;
        /// <summary>
        /// テキストメッセージの詳細
        /// </summary>
        public string message_text
        {
            get
            {
                return _message_text;
            }
            set
            {
                // Null is stored as is. Otherwise each two-character sequence of a backslash
                // followed by n becomes Environment.NewLine. The conversion happens on set, so the
                // getter returns already converted text.
                if (value == null)
                    _message_text = value;
                else
                    _message_text = value.Replace("\\n", Environment.NewLine);

            }
        }

        /// <summary>
        /// 重要度
        /// </summary>
        public bool importance { get; set; }

        /// <summary>
        /// 配信開始 yyyy-mm-dd
        /// </summary>
        public string delivery_start_date { get; set; }

        /// <summary>
        /// 配信終了 yyyy-mm-dd
        /// </summary>
        public string delivery_end_date { get; set; }

        /// <summary>
        /// 製品
        /// </summary>
        public int?[] product_id { get; set; }

        /// <summary>
        /// 配信お知らせ対象製品一覧
        /// </summary>
        public DeliveryMessageProductList delivery_message_product { get; set; }

        /// <summary>
        /// 配信お知らせカテゴリ一覧
        /// </summary>
        public DeliveryMessageCategoryList delivery_message_category { get; set; }

        /// <summary>
        /// お知らせ既読フラグ
        /// </summary>
        public int? read_flag { get; set; }

        /// <summary>
        /// お知らせ既読フラグ (Binding用のプロパティ)
        /// </summary>
        public bool IsAlreadyRead
        {
            get
            {
                // Null counts as unread, and any value other than NO_READ counts as read.
                if (read_flag == null)
                    return false;

                return read_flag != (int)ReadFlagType.NO_READ;
            }
            set
            {
                // Only a change from null or NO_READ to read reports anything. Setting true on a
                // message already read, or setting false, sends nothing.
                if ((read_flag == null ||
                    read_flag == (int)ReadFlagType.NO_READ) && value == true)
                {
                    // 既読情報を作成
                    switch (this.obtato_message_type)
                    {
                        case ObtatoMessageType.Delivery:     // 配信お知らせの場合
                            // id.Value throws InvalidOperationException when id is null, and that
                            // happens before the flag is changed.
                            MessageReadSender.Singleton.Send(this.id.Value);
                            break;
                        case ObtatoMessageType.Personal:     // プライベートお知らせの場合
                            // perid is passed as it is, null included.
                            MessageReadSender.Singleton.PersonalSend(this.perid);
                            break;
                    }
                }
                // The flag is written and the change raised on every set, even when nothing
                // changes; false stores NO_READ and true stores IS_READ.
                read_flag = (int)(value == false ? ReadFlagType.NO_READ : ReadFlagType.IS_READ);
                OnPropertyChanged("IsAlreadyRead");
            }
        }

        /// <summary>
        /// メッセージの情報タイプ (Binding用のプロパティ)
        /// </summary>
        public InformationType MessageType
        {
            get
            {
                // A missing type falls back to Text. Any other number is cast without a check, so
                // a value with no named InformationType member passes through as that number.
                if (message_type == null)
                    return InformationType.Text;

                return (InformationType)message_type;
            }
        }

        /// <summary>
        /// 詳細テキストが存在するかどうか (Binding用のプロパティ)
        /// </summary>
        public Boolean HasDetailText
        {
            get
            {
                // Null and empty text both count as having no detail.
                return !String.IsNullOrEmpty(message_text);
            }
        }

        /// <summary>
        /// 詳細リンクが存在するかどうか (Binding用のプロパティ)
        /// </summary>
        public Boolean HasUrlLink
        {
            get
            {
                return !String.IsNullOrEmpty(url_link);
            }
        }

        #endregion

        #region Equals

        /// <summary>
        /// Uses the same matching rule as the read-flag carry-over: the types must match, then id
        /// is compared for delivery or perid for personal. Two delivery messages with null ids
        /// compare equal.
        /// </summary>
        public bool Equals(DeliveryMessage other)
        {
            // メッセージ種別が違っていたらfalseを返却
            if (this.obtato_message_type != other.obtato_message_type)
                return false;

            if (this.obtato_message_type == ObtatoMessageType.Delivery && other.obtato_message_type == ObtatoMessageType.Delivery)
            {
                // メッセージ種別が配信の場合はidの一致を確認する
                return (this.id == other.id);
            }
            else if (this.obtato_message_type == ObtatoMessageType.Personal && other.obtato_message_type == ObtatoMessageType.Personal)
            {
                // メッセージ種別がプライベートの場合はperidの一致を確認する
                return (this.perid == other.perid);
            }

            // Reached only when both messages share a type other than Delivery and Personal.
            return false;
        }

        #endregion
    }

    #endregion DeliveryMessage Class

    #region DeliveryMessageProduct Class

    /// <summary>
    /// DeliveryMessageProductのリストを表します。
    /// </summary>
    public class DeliveryMessageProductList : ObservableCollection<DeliveryMessageProduct>
    {
        /// <summary>
        /// DeliveryMessageProductクラスのインスタンスを
        /// 初期化します。
        /// </summary>
        public DeliveryMessageProductList()
        {
        }
    }

    /// <summary>
    /// DeliveryMessageProductを表します。
    /// <![CDATA[
    /// <delivery_message_product delivery="yes" personalized="no">
    /// </delivery_message_product>
    /// ]]>
    /// </summary>
    public class DeliveryMessageProduct
    {
        /// <summary>
        /// idを取得、設定します。
        /// </summary>
        public int? id
        {
            get;
            set;
        }
        /// <summary>
        /// product_nameを取得、設定します。
        /// </summary>
        public string product_name
        {
            get;
            set;
        }

        /// <summary>
        /// display_sortを取得、設定します。
        /// </summary>
        public int? display_sort
        {
            get;
            set;
        }
    }
    #endregion

    #region DeliveryMessageCategory Class

    /// <summary>
    /// DeliveryMessageCategoryのリストを表します。
    /// </summary>
    public class DeliveryMessageCategoryList : ObservableCollection<DeliveryMessageCategory>
    {
        /// <summary>
        /// DeliveryMessageCategoryクラスのインスタンスを
        /// 初期化します。
        /// </summary>
        public DeliveryMessageCategoryList()
        {
        }
    }

    /// <summary>
    /// DeliveryMessageCategoryを表します。
    /// <![CDATA[
    /// <delivery_message_category delivery="yes" personalized="no">
    /// </delivery_message_category>
    /// ]]>
    /// </summary>
    public class DeliveryMessageCategory
    {
        /// <summary>
        /// idを取得、設定します。
        /// </summary>
        public int? id
        {
            get;
            set;
        }
        /// <summary>
        /// category_nameを取得、設定します。
        /// </summary>
        public string category_name
        {
            get;
            set;
        }

        /// <summary>
        /// display_sortを取得、設定します。
        /// </summary>
        public int? display_sort
        {
            get;
            set;
        }
    }
    #endregion

    #region IsOnlineChanged
    /// <summary>
    /// ネットワークの接続状態が変化したことを通知するためのイベント用クラス
    /// </summary>
    sealed class OnlineStatusWatcher
    {
        /// <summary>
        /// Guards isOnline, which the network callback writes and Refresh reads, possibly on
        /// different threads.
        /// </summary>
        private object networkStateLock = new object();

        /// <summary>
        /// ネットワークが接続されているかどうか
        /// </summary>
        public bool IsOnline
        {
            get
            {
                lock (networkStateLock)
                {
                    return isOnline;
                }
            }
            private set
            {
                lock (networkStateLock)
                {
                    isOnline = value;
                }
            }
        }
        private bool isOnline;

        /// <summary>
        /// OnlineStatusWatcherのSingletonのインスタンス
        /// </summary>
        public static OnlineStatusWatcher Instance
        {
            // Created on first read. The constructor samples the current network state and
            // subscribes to NetworkChange, so the instance and its subscription last for the rest
            // of the process.
            get
            {
                if (instance == null)
                {
                    instance = new OnlineStatusWatcher();
                }
                return instance;
            }
        }
        private static OnlineStatusWatcher instance;

        /// <summary>
        /// ネットワークの接続状態が変化したことを通知するイベント
        /// </summary>
        public event EventHandler<IsOnlineChangedEventArgs> IsOnlineChanged;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private OnlineStatusWatcher()
        {
            // 初回のネットワーク状態を取得
            this.IsOnline = NetworkInterface.GetIsNetworkAvailable();

            // ネットワーク状態取得のコールバックを登録
            NetworkChange.NetworkAvailabilityChanged += NetworkAvailabilityChanged;
        }

        /// <summary>
        /// ネットワークの接続状態に変化があった時のイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            // 変更後のネットワーク接続状態を格納
            this.IsOnline = e.IsAvailable;

            // UIスレッドでイベント送信
            var action = new Action<bool>(OnIsOnlineChanged);
            // IsOnline is already updated, so subscribers see the new value. Dispatcher.Invoke
            // runs the notification on the UI thread and blocks this callback until it returns;
            // with no current WPF Application this line throws.
            Application.Current.Dispatcher.Invoke(action, e.IsAvailable);
        }

        /// <summary>
        /// ネットワーク状態変更イベントを通知する処理
        /// </summary>
        /// <param name="isOnline"></param>
        private void OnIsOnlineChanged(bool isOnline)
        {
            // 購読者がいなければ終了
            if (IsOnlineChanged == null)
                return;

            // ネットワーク状態の値を設定したイベント用の引数を作成する
            IsOnlineChangedEventArgs isOnlineArgs = new IsOnlineChangedEventArgs(isOnline);
            // 該当するイベントを通知する
            IsOnlineChanged(this, isOnlineArgs);
        }
    }
    #endregion
}
