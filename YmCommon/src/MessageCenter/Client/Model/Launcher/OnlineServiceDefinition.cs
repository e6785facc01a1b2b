/*
 * Builds a fixed table of online services once per process and answers lookups by service id and
 * menu id. The private constructor fills two dictionaries through AddTable. Entries that have a
 * menu id are keyed by the pair of ids; entries without one are keyed by service id alone. The
 * indexer tries the pair first, then falls back to the service id, and returns null when both
 * miss. Each service URL is read from the public URL manager once, while the singleton is being
 * built.
 */
using System.Collections.Generic;

using Obtato.CommonApp.CCProxy.Communication.Util;

namespace Obtato.MessageCenter.Client.Model.Launcher
{
    /// <summary>
    /// オンラインサービス情報テーブルコンテンツクラス
    /// </summary>
    internal sealed class OnlineServiceDefinition
    {
        /// <summary>
        /// 自己インスタンス
        /// </summary>
        private static OnlineServiceDefinition instance;

        #region 各種オンライン製品IDの定義

        /// <summary>
        /// 弥生会計ONLINEプロダクトID
        /// </summary>
        public const int ProductId_KaikeiOL = -8000;

        /// <summary>
        /// 青色申告ONLINEプロダクトID
        /// </summary>
        public const int ProductId_AoiroOL = -8010;

        /// <summary>
        /// 白色申告ONLINEプロダクトID
        /// </summary>
        public const int ProductId_ShiroiroOL = -8020;

        /// <summary>
        /// 給与明細ONLINEプロダクトID
        /// </summary>
        public const int ProductId_PayrollOL = -8030;

        /// <summary>
        /// 給与入力プロダクトID
        /// </summary>
        public const int ProductId_NxPayrollEntry = -8040;

        /// <summary>
        /// Misocaプロダクトid
        /// </summary>
        public const int ProductId_Misoca = -8050;

        /// <summary>
        ///従業員情報オンラインプロダクトID
        /// </summary>
        public const int ProductId_EmployeeOL = -8060;

        /// <summary>
        /// やよい給与 ｽﾀﾝﾀﾞｰﾄﾞプロダクトID
        /// </summary>
        public const int ProductId_NxPayrollStandard = -8070;

        /// <summary>
        /// 弥生会計Nextプロダクトid
        /// </summary>
        public const int ProductId_NxKaikei = -8080;

        /// <summary>
        /// やよい請求Nextプロダクトid
        /// </summary>
        public const int ProductId_NxCommerce = -8090;

        /// <summary>
        /// やよい経費Nextプロダクトid
        /// </summary>
        public const int ProductId_NxExpense = -8100;

        /// <summary>
        /// やよい証憑Nextプロダクトid
        /// </summary>
        public const int ProductId_NxVouchers = -8110;

        /// <summary>
        /// やよい勤怠Nextプロダクトid
        /// </summary>
        public const int ProductId_NxAttendex = -8120;

        /// <summary>
        /// やよい労務Nextプロダクトid
        /// </summary>
        public const int ProductId_NxHris = -8130;
        
        /// <summary>
        /// ZEXTプロダクトId.
        /// </summary>
        public const int ProductId_ZEXT = -8140;

        /// <summary>
        /// YCASプロダクトId.
        /// </summary>
        public const int ProductId_YCas = -8150;

        /// <summary>
        /// YBANKプロダクトId.
        /// </summary>
        public const int ProductId_YBank = -8160;
        /// <summary>
        /// やよい経費 ｴｷｽﾊﾟｰﾄプロダクトid
        /// </summary>
        public const int ProductId_NxExpMid = -8170;

        /// <summary>
        /// 弥生のいつでも労務相談AIプロダクトid
        /// </summary>
        public const int ProductId_Hrasst = -8180;

        /// <summary>
        /// 弥生の記帳代行AIプロダクトid
        /// </summary>
        public const int ProductId_AiKicho = -8190;

        #endregion

        #region 各種サービスプロダクトIDの定義

        /// <summary>
        /// 弥生会計ONLINEプロダクトID
        /// </summary>
        public const int RelatedProductId_KaikeiOL = 2;

        /// <summary>
        /// 青色申告ONLINEプロダクトID
        /// </summary>
        public const int RelatedProductId_AoiroOL = 3;

        /// <summary>
        /// 白色申告ONLINEプロダクトID
        /// </summary>
        public const int RelatedProductId_ShiroiroOL = 4;

        /// <summary>
        /// 給与明細ONLINEプロダクトID
        /// </summary>
        public const int RelatedProductId_PayrollOL = 5;

        /// <summary>
        /// やよい給与 給与入力プロダクトID
        /// </summary>
        public const int RelatedProductId_NxPayrollEntry = 5;

        /// <summary>
        /// MisocaプロダクトID
        /// </summary>
        public const int RelatedProductId_Misoca = 7;

        /// <summary>
        /// 従業員情報オンラインプロダクトID
        /// </summary>
        public const int RelatedProductId_EmployeeOL = 20;

        /// <summary>
        /// やよい給与スタンダード プロダクトID
        /// </summary>
        public const int RelatedProductId_NxPayrollStandard = 8;

        /// <summary>
        /// 弥生会計Nextプロダクトid
        /// </summary>
        public const int RelatedProductId_NxKaikei = 20;

        /// <summary>
        /// やよい請求Nextプロダクトid
        /// </summary>
        public const int RelatedProductId_NxCommerce = 21;

        /// <summary>
        /// やよい経費Nextアドバンスプロダクトid
        /// </summary>
        public const int RelatedProductId_NxExpense = 22;

        /// <summary>
        /// やよい証憑Nextプロダクトid
        /// </summary>
        public const int RelatedProductId_NxVouchers = 23;

        /// <summary>
        /// やよい勤怠Nextプロダクトid
        /// </summary>
        public const int RelatedProductId_NxAttendex = 24;

        /// <summary>
        /// やよい労務Nextプロダクトid
        /// </summary>
        public const int RelatedProductId_NxHris = 25;

        /// <summary>
        /// やよい経費エキスパートNextプロダクトid.
        /// </summary>
        public const int RelatedProductId_NxExpMid = 26;
        
        /// <summary>
        /// やよいのいつでも労務相談AIプロダクトid
        /// </summary>
        public const int RelatedProductId_Hrasst = 27;

        /// <summary>
        /// ZEXTプロダクトId.
        /// </summary>
        public const int RelatedProductId_ZEXT = 30;

        /// <summary>
        /// YCASプロダクトId.
        /// </summary>
        public const int RelatedProductId_YCas = 40;

        /// <summary>
        /// YBANKプロダクトId.
        /// </summary>
        public const int RelatedProductId_YBank = 41;

        /// <summary>
        /// 弥生の記帳代行AIプロダクトid
        /// </summary>
        public const int RelatedProductId_AiKicho = 50;

        #endregion

        /// <summary>
        /// OnlineServiceKeyとOnlineServiceInfoのテーブル
        /// </summary>
        private Dictionary<OnlineServiceKey, OnlineServiceInfo> Table;

        /// <summary>
        /// ServiceIdとOnlineServiceInfoのテーブル
        /// </summary>
        private Dictionary<string, OnlineServiceInfo> TableServiceId;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private OnlineServiceDefinition()
        {
            // 公開URL管理クラスのインスタンス
            Obtato.CommonApp.CCProxy.Communication.Util.IPublicURLManager urlsingleton = Obtato.CommonApp.CCProxy.Communication.Util.PublicURLManager.Singleton;

            // Both tables must exist before the AddTable calls below, which write into them.
            this.Table = new Dictionary<OnlineServiceKey, OnlineServiceInfo>();
            this.TableServiceId = new Dictionary<string, OnlineServiceInfo>();

            // The first argument is the related product id, and it is not a key.
            AddTable(new OnlineServiceInfo(RelatedProductId_KaikeiOL, "kaikei", "entry", urlsingleton.KaikeiOLURL, new ProductInfoItem(ProductId_KaikeiOL, ObtatoGeneration.Online, "KaikeiOL", "弥生会計 オンライン", "12100", null)));
            // The two "shinkoku" entries differ only in menu id ("blue" vs "white"), so each gets
            // its own pair key. A repeated pair would make Dictionary.Add throw and stop
            // construction.
            AddTable(new OnlineServiceInfo(RelatedProductId_AoiroOL, "shinkoku", "blue", urlsingleton.AoiroOLURL, new ProductInfoItem(ProductId_AoiroOL, ObtatoGeneration.Online, "AoiroOL", "やよいの青色申告 オンライン", "10000", null)));
            AddTable(new OnlineServiceInfo(RelatedProductId_ShiroiroOL, "shinkoku", "white", urlsingleton.ShiroiroOLURL, new ProductInfoItem(ProductId_ShiroiroOL, ObtatoGeneration.Online, "ShiroiroOL", "やよいの白色申告 オンライン", "11000", null)));
            AddTable(new OnlineServiceInfo(RelatedProductId_PayrollOL, "payroll", "kyuyo", urlsingleton.PayrollOLURL, new ProductInfoItem(ProductId_PayrollOL, ObtatoGeneration.Online, "PayrollOL", "やよいの給与明細 オンライン", "22000", null)));
            AddTable(new OnlineServiceInfo(RelatedProductId_Misoca, "misoca", "invoice", urlsingleton.MisocaURL, new ProductInfoItem(ProductId_Misoca, ObtatoGeneration.Online, "Misoca", "Misoca", "24000", null)));
            AddTable(new OnlineServiceInfo(RelatedProductId_EmployeeOL, "employee", "jugyoin", urlsingleton.EmployeeOLURL, new ProductInfoItem(ProductId_EmployeeOL, ObtatoGeneration.Online, "EmployeeOL", "やよいの従業員 オンライン", "25000", null)));

            // From here on, every entry passes an empty menu id. AddTable files these under the
            // service id alone, so the indexer returns them for any menu id asked. For example,
            // ["nxkaikei", "x"] finds this entry through the fallback.
            AddTable(new OnlineServiceInfo(RelatedProductId_NxKaikei, "nxkaikei", string.Empty, urlsingleton.NxKaikeiOLURL, new ProductInfoItem(ProductId_NxKaikei, ObtatoGeneration.Online, "NxKaikei", "弥生会計 Next", "32000", null)));
            AddTable(new OnlineServiceInfo(RelatedProductId_NxCommerce, "nxcommerce", string.Empty, urlsingleton.NxCommerceOLURL, new ProductInfoItem(ProductId_NxCommerce, ObtatoGeneration.Online, "NxCommerce", "弥生請求 Next", "33000", null)));
            AddTable(new OnlineServiceInfo(RelatedProductId_NxExpense, "nxexpense", string.Empty, urlsingleton.NxExpenseOLURL, new ProductInfoItem(ProductId_NxExpense, ObtatoGeneration.Online, "NxExpense", "弥生経費 Next", "35000", null)));
            // Service ids in the service-id table must be unique ("nxexpense" and "nxexpmid" are
            // distinct). A repeated one would throw while the singleton is being built.
            AddTable(new OnlineServiceInfo(RelatedProductId_NxExpMid, "nxexpmid", string.Empty, urlsingleton.NxExpMidOLURL, new ProductInfoItem(ProductId_NxExpMid, ObtatoGeneration.Online, "Nxexpmid", "弥生経費 Next エキスパート", "35000", null)));
            AddTable(new OnlineServiceInfo(RelatedProductId_NxVouchers, "nxvouchers", string.Empty, urlsingleton.NxVouchersOLURL, new ProductInfoItem(ProductId_NxVouchers, ObtatoGeneration.Online, "NxVouchers", "弥生証憑 Next", "34000", null)));

            // The order of these calls does not affect lookups, since each entry lands in a
            // dictionary by its key.
            AddTable(new OnlineServiceInfo(RelatedProductId_NxPayrollStandard, "nxpayroll", string.Empty, urlsingleton.NxPayrollOLURL, new ProductInfoItem(ProductId_NxPayrollStandard, ObtatoGeneration.Online, "NxPayroll", "弥生給与 Next", "31000", null)));
            AddTable(new OnlineServiceInfo(RelatedProductId_NxAttendex, "nxattend", string.Empty, urlsingleton.NxAttendexOLURL, new ProductInfoItem(ProductId_NxAttendex, ObtatoGeneration.Online, "NxAttend", "弥生勤怠 Next", "36000", null)));
            AddTable(new OnlineServiceInfo(RelatedProductId_NxHris, "nxhris", string.Empty, urlsingleton.NxHrisOLURL, new ProductInfoItem(ProductId_NxHris, ObtatoGeneration.Online, "NxHris", "弥生労務 Next", "37000", null)));

            AddTable(new OnlineServiceInfo(RelatedProductId_ZEXT, "zext", string.Empty, urlsingleton.ZEXTOLURL, new ProductInfoItem(ProductId_ZEXT, ObtatoGeneration.Online, "ZEXT", "ZEXT", string.Empty, null)));
            AddTable(new OnlineServiceInfo(RelatedProductId_Hrasst, "hrasst", string.Empty, urlsingleton.HrasstOLURL, new ProductInfoItem(ProductId_Hrasst, ObtatoGeneration.Online, "Hrasst", "弥生のいつでも労務相談AI", "20003", null)));

            // These entries also go to the service-id table; their related product ids are kept on
            // the entry only.
            AddTable(new OnlineServiceInfo(RelatedProductId_YCas, "ycas", string.Empty, urlsingleton.YCasOLURL, new ProductInfoItem(ProductId_YCas, ObtatoGeneration.Online, "YCas", "ビジネスカード by 弥生株式会社", "39000", null)));
            AddTable(new OnlineServiceInfo(RelatedProductId_YBank, "ybank", string.Empty, urlsingleton.YBankOLURL, new ProductInfoItem(ProductId_YBank, ObtatoGeneration.Online, "YBank", "バンキングサービス by 弥生株式会社", "38000", null)));
            // After this line the pair table holds the six entries that have a menu id, and the
            // service-id table holds the thirteen that have none.
            AddTable(new OnlineServiceInfo(RelatedProductId_AiKicho, "aikicho", string.Empty, urlsingleton.AiKichoOLURL, new ProductInfoItem(ProductId_AiKicho, ObtatoGeneration.Online, "AiKicho", "弥生の記帳代行AI", "44000", null)));
        }

        /// <summary>
        /// テーブルにオンラインサービス情報を追加
        /// </summary>
        private void AddTable(OnlineServiceInfo info)
        {
            // A null or empty menu id sends the entry to the service-id table and returns, so each
            // entry lands in exactly one of the two tables.
            if (string.IsNullOrEmpty(info.ServiceMenuId))
            {
                // Dictionary.Add throws on a repeated service id, and also on a null one.
                this.TableServiceId.Add(info.ServiceId, info);
                return;
            }

            // The pair key depends on OnlineServiceKey's value equality; for example, ("shinkoku",
            // "white") becomes a separate key from ("shinkoku", "blue").
            OnlineServiceKey key = new OnlineServiceKey(info.ServiceId, info.ServiceMenuId);
            this.Table.Add(key, info);
        }

        /// <summary>
        /// インスタンス取得
        /// </summary>
        public static OnlineServiceDefinition Instance
        {
            get
            {
                // The first read builds the table; every later read returns that same instance.
                if (instance == null)
                {
                    // Building runs the constructor, which reads every service URL from the URL
                    // manager at that moment and keeps those strings for the life of the instance.
                    instance = new OnlineServiceDefinition();
                }
                return instance;
            }
        }

        /// <summary>
        /// indexer
        /// </summary>
        public OnlineServiceInfo this[string serviceId, string serviceMenuId]
        {
            get
            {
                // A new key is built for each lookup. It can match a stored key only because
                // OnlineServiceKey overrides Equals and GetHashCode to compare the two strings.
                OnlineServiceKey key = new OnlineServiceKey(serviceId, serviceMenuId);
                if (this.Table.ContainsKey(key))
                {
                    // A pair match wins over the service-id fallback.
                    return this.Table[key];
                }

                // This fallback serves entries stored without a menu id, and the menu id asked for
                // is ignored. ["nxhris", null] misses the pair table and returns the nxhris entry
                // here, while ["kaikei", "other"] misses both tables. A null serviceId reaches
                // this ContainsKey and throws ArgumentNullException.
                if (this.TableServiceId.ContainsKey(serviceId))
                {
                    return this.TableServiceId[serviceId];
                }

                // When neither table knows the ids, the result is null rather than an exception,
                // so callers must check it.
                return null;
            }
        }

        /// <summary>
        /// キークラス
        /// </summary>
        private class OnlineServiceKey
        {
            /// <summary>
            /// Key for the pair table: two instances holding the same two strings count as the same
            /// key.
            /// </summary>
            public OnlineServiceKey(string serviceId, string serviceMenuId)
            {
                // Null parts are accepted; they only change how the key hashes.
                ServiceId = serviceId;
                ServiceMenuId = serviceMenuId;
            }

            /// <summary>
            /// The setters are private, so a key cannot change after it is stored; a change would
            /// leave it in the wrong hash bucket.
            /// </summary>
            public string ServiceId { get; private set; }
            public string ServiceMenuId { get; private set; }

            public override int GetHashCode()
            {
                // Any null part gives hash 0. Such keys still compare correctly through Equals;
                // they just share one bucket.
                if (ServiceId == null || ServiceMenuId == null)
                {
                    return 0;
                }
                // Hashing the joined string makes ("ab", "c") and ("a", "bc") share a hash, but
                // Equals still tells them apart by comparing each part on its own.
                return (ServiceId + ServiceMenuId).GetHashCode();
            }

            public override bool Equals(object obj)
            {
                // Anything that is not an OnlineServiceKey, null included, is unequal.
                OnlineServiceKey key = obj as OnlineServiceKey;
                if (key == null)
                {
                    return false;
                }

                // Both parts are compared ordinally with ==, and two null parts count as equal.
                return this.ServiceId == key.ServiceId && this.ServiceMenuId == key.ServiceMenuId;
            }
        }
    }
}
