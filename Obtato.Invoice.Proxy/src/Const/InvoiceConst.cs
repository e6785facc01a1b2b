namespace Obtato.Invoice.Proxy.Const
{
    static class InvoiceConst
    {
        /// <summary>
        /// エラーコード
        /// </summary>
        public class ErrorCode
        {
            /// <summary>
            /// 正常終了
            /// </summary>
            public const string SUCCESS = "0";

            /// <summary>
            /// ユーザー情報取得API 4001 業務エラー　認証エラー
            /// </summary>
            public const string API_INVOICE_40010 = "1040010";
            /// <summary>
            /// ユーザー情報取得API 4002 業務エラー　アクセスエラー
            /// </summary>
            public const string API_INVOICE_40020 = "1040020";
            /// <summary>
            /// ユーザー情報取得API 4003 業務エラー　貸出ライセンスが見つからないエラー
            /// </summary>
            public const string API_INVOICE_40030 = "1040030";

            /// <summary>
            /// アップロードAPI 4001 業務エラー　QRコード未検出エラー
            /// </summary>
            public const string API_INVOICE_40110 = "1040110";
            /// <summary>
            /// アップロードAPI 4012 業務エラー　証憑属性情報未検出エラー
            /// </summary>
            public const string API_INVOICE_40120 = "1040120";
            /// <summary>
            /// アップロードAPI 4014 業務エラー　QRコード認識不正エラー
            /// </summary>
            public const string API_INVOICE_40140 = "1040140";
            /// <summary>
            /// アップロードAPI 4021 業務エラー　アップロード利用規約未承認エラー
            /// </summary>
            public const string API_INVOICE_40210 = "1040210";
            /// <summary>
            /// アップロードAPI 4022 業務エラー　アップロード利用規約のバージョン不正エラー
            /// </summary>
            public const string API_INVOICE_40220 = "1040220";
            /// <summary>
            /// アップロードAPI 4131 業務エラー　ファイルサイズ上限エラー
            /// </summary>
            public const string API_INVOICE_41310 = "1041310";

            /// <summary>
            /// ユーザー情報取得API 5001 システム依存エラー　致命的なエラー
            /// </summary>
            public const string API_INVOICE_50010 = "1150010";
            /// <summary>
            /// アップロードAPI 5031 システム依存エラー　高負荷エラー
            /// </summary>
            public const string API_INVOICE_50310 = "1050310";

            /// <summary>
            /// ユーザー情報取得API 4001 業務エラー　認証エラー
            /// </summary>
            public const string API_PEPPOL_40010 = "1040010";
            /// <summary>
            /// アップロードAPI 4003 業務エラー　貸出ライセンスが見つからないエラー
            /// </summary>
            public const string API_PEPPOL_40030 = "1040030";
            /// <summary>
            /// アップロードAPI 4003 業務エラー　貸出ライセンスが見つからないエラー
            /// </summary>
            public const string API_PEPPOL_40031 = "1040031";
            /// <summary>
            /// アップロードAPI 4011 業務エラー　請求書識別子未検出エラー
            /// </summary>
            public const string API_PEPPOL_40110 = "1040110";
            /// <summary>
            /// アップロードAPI 4014 業務エラー　請求書の構文チェック不正エラー
            /// </summary>
            public const string API_PEPPOL_40140 = "1040140";
            /// <summary>
            /// アップロードAPI 4021 業務エラー　アップロード利用規約未承認エラー
            /// </summary>
            public const string API_PEPPOL_40210 = "1040210";
            /// <summary>
            /// アップロードAPI 4022 業務エラー　アップロード利用規約のバージョン不正エラー
            /// </summary>
            public const string API_PEPPOL_40220 = "1040220";
            /// <summary>
            /// アップロードAPI 4131 業務エラー　ファイルサイズ上限エラー
            /// </summary>
            public const string API_PEPPOL_41310 = "1041310";

            /// <summary>
            /// ユーザー情報取得API 5001 システム依存エラー　致命的なエラー
            /// </summary>
            public const string API_PEPPOL_50010 = "1150010";
            /// <summary>
            /// アップロードAPI 5031 システム依存エラー　高負荷エラー
            /// </summary>
            public const string API_PEPPOL_50310 = "1050310";

            /// <summary>
            /// プロキシにて発生したエラー 予期せぬエラー
            /// </summary>
            public const string COMMUNICATE_UNKNOWM = "2100010";
            /// <summary>
            /// プロキシにて発生したエラー SSL関連エラー
            /// </summary>
            public const string COMMUNICATE_SSLERROR = "2100020";
            /// <summary>
            /// プロキシにて発生したエラー タイムアウトエラー
            /// </summary>
            public const string COMMUNICATE_TIMEOUT = "2100030";

            /// <summary>
            /// Tomcat 400 不正なリクエスト
            /// </summary>
            public const string COMMUNICATE_400 = "2140010";
            /// <summary>
            /// Tomcat 401 認証されていない
            /// </summary>
            public const string COMMUNICATE_401 = "2040110";
            /// <summary>
            /// Tomcat 404 URLが見つからない
            /// </summary>
            public const string COMMUNICATE_404 = "2140410";
            /// <summary>
            /// Tomcat 408 リクエストがタイムアウトした
            /// </summary>
            public const string COMMUNICATE_408 = "2140810";
            /// <summary>
            /// Tomcat 413 ファイルサイズが大きすぎる
            /// </summary>
            public const string COMMUNICATE_413 = "2041310";
            /// <summary>
            /// Tomcat 429 リクエストが多すぎる
            /// </summary>
            public const string COMMUNICATE_429 = "2042910";
            /// <summary>
            /// Tomcat 500 システムエラー
            /// </summary>
            public const string COMMUNICATE_500 = "2150010";
            /// <summary>
            /// Tomcat 502 Bad Gateway　（Tomcat起動前）
            /// </summary>
            public const string COMMUNICATE_502 = "2150210";
            /// <summary>
            /// Tomcat 503 Jboss起動中　（Jboss起動中）
            /// </summary>
            public const string COMMUNICATE_503 = "2150310";
            /// <summary>
            /// Tomcat 504 Gateway Timeout　（Jboss起動前）
            /// </summary>
            public const string COMMUNICATE_504 = "2150410";

            /// <summary>
            /// ユーザー情報取得API 4001 業務エラー　認証エラー
            /// </summary>
            public const string API_USERINFO_401 = "3040110";
            /// <summary>
            /// ユーザー情報取得API 4004 業務エラー　ユーザーが見つからないエラー
            /// </summary>
            public const string API_USERINFO_404 = "3040410";
            /// <summary>
            /// ユーザー情報取得API 5001 システム依存エラー　致命的なエラー
            /// </summary>
            public const string API_USERINFO_500 = "3150010";

            /// <summary>
            /// DLL側にて発生したエラー ロガー設定失敗
            /// </summary>
            public const string CLIENT_LOGGER_FAILSET = "9001010";
            /// <summary>
            /// DLL側にて発生したエラー ロガー設定未設定
            /// </summary>
            public const string CLIENT_LOGGER_NOFOUND = "9001020";
            /// <summary>
            /// DLL側にて発生したエラー 共有メモリ操作時のエラー
            /// </summary>
            public const string CLIENT_LINKING_MMFERROR = "9002010";
            /// <summary>
            /// DLL側にて発生したエラー 共有メモリ内にアクセストークンが存在しない
            /// </summary>
            public const string CLIENT_LINKING_NOTOKEN = "9002020";
            /// <summary>
            /// DLL側にて発生したエラー ユーザー情報取得APIより利用権限情報を取得できない
            /// </summary>
            public const string CLIENT_LINKING_NOAUTHORITY = "9002030";
            /// <summary>
            /// DLL側にて発生したエラー お客様番号が未取得（未設定）
            /// </summary>
            public const string CLIENT_LINKING_NOCUSTOMERNO = "9002040";
            /// <summary>
            /// DLL側にて発生したエラー ユーザー情報取得APIから取得したお客様番号と異なる
            /// </summary>
            public const string CLIENT_LINKING_NOTMATCHCUSTOMERNO = "9002050";
            /// <summary>
            /// DLL側にて発生したエラー ライセンスが認証されていない
            /// </summary>
            public const string CLIENT_LINKING_LICENSENOACTIVATE = "9002060";
            /// <summary>
            /// DLL側にて発生したエラー 共有メモリ名が存在しない
            /// </summary>
            public const string CLIENT_LINKING_NOTEXISTMMFNAME = "9002070";

            /// <summary>
            /// DLL側にて発生したエラー ※未使用 共有メモリ内にアクセストークンが存在しない
            /// </summary>
            public const string CLIENT_UPLOAD_NOTOKEN = "9003010";
            /// <summary>
            /// DLL側にて発生したエラー ユーザー情報取得APIより取得したユーザーIDと紐づけ時に紐づけファイルより取得したユーザーIDが異なる
            /// </summary>
            public const string CLIENT_UPLOAD_INVALID_USERID = "9003020";
            /// <summary>
            /// DLL側にて発生したエラー 共有メモリ操作時のエラー
            /// </summary>
            public const string CLIENT_UPLOAD_MMFERROR = "9003030";
            /// <summary>
            /// DLL側にて発生したエラー アップロードファイルが存在しない
            /// </summary>
            public const string CLIENT_UPLOAD_NOFOUND = "9003040";
            /// <summary>
            /// DLL側にて発生したエラー アップロードファイルの読込失敗
            /// </summary>
            public const string CLIENT_UPLOAD_FAILREADFILE = "9003050";
            /// <summary>
            /// ※未使用 共有メモリ名が存在しない
            /// </summary>
            public const string CLIENT_UPLOAD_NOTEXISTMMFNAME = "9003060";

            /// <summary>
            /// DLL側にて発生したエラー 共有メモリ名が存在しない
            /// </summary>
            public const string CLIENT_SHOWSERVICE_NOTEXISTMMFNAME = "9004010";
            /// <summary>
            /// DLL側にて発生したエラー 共有メモリ操作時のエラー
            /// </summary>
            public const string CLIENT_SHOWSERVICE_MMFERROR = "9004020";
            /// <summary>
            /// DLL側にて発生したエラー ※未使用 共有メモリ内にアクセストークンが存在しない
            /// </summary>
            public const string CLIENT_SHOWSERVICE_NOTOKEN = "9004030";

            /// <summary>
            /// DLL側にて発生したエラー 予期せぬエラー
            /// </summary>
            public const string CLIENT_UNKNOWM = "9000000";

            /// <summary>
            /// DLL側にて発生したエラー プロキシ登録されていない
            /// </summary>
            public const string CLIENT_GETSTATUS_NOTREGISTERED = "9005020";
            /// <summary>
            /// DLL側にて発生したエラー Peppol ID存在しない
            /// </summary>
            public const string CLIENT_GETSTATUS_NOTEXISTS = "9005030";
        }

        /// <summary>
        /// メッセージID
        /// </summary>
        public class MsgID
        {
            /// <summary>
            /// サーバーの通信に失敗しました。ネットワークの設定をご確認いただき、再度[残る]ボタンをクリックしてください。
            /// </summary>
            public const string MSG_001 = "MSG001";
            /// <summary>
            /// サーバーの通信に失敗しました。[残る]ボタンをクリックしてください。
            /// </summary>
            public const string MSG_002 = "MSG002";
            /// <summary>
            /// インストール時に登録されたスマート証憑管理の、メールアドレスが取得できませんでした。スマート証憑管理でご使用になるメールアドレスに一致したメールアドレスであることをご確認ください。
            /// </summary>
            public const string MSG_003 = "MSG003";
            /// <summary>
            /// 認証済みではない弥生会計が存在するため、スマート証憑管理を残す操作ができませんでした。お手数ですが、詳細をご確認いただき、操作を実施してください。
            /// </summary>
            public const string MSG_004 = "MSG004";
            /// <summary>
            /// 認証済みではない弥生会計が存在するため、スマート証憑管理を残す操作ができませんでした。お手数ですが、ほかの会計事務所様のファイル書き出し操作で発生したエラーの場合は、自事務所のスマート受信ボックス内ファイルを削除してください。
            /// 自事務所のスマート受信ボックス内のファイルを削除する場合は、スマート証憑管理内の「戻る」ボタンをクリックしてください。
            /// </summary>
            public const string MSG_005 = "MSG005";
            /// <summary>
            /// この証憑はスマート受信ボックスに登録されていないデータです。
            /// </summary>
            public const string MSG_006 = "MSG006";
            /// <summary>
            /// 残す操作に失敗しました。インストール直後の場合は、スマート受信ボックスの初期フォルダ作成が行われているため、弥生会計の会社操作を実施してください。
            /// </summary>
            public const string MSG_007 = "MSG007";
            /// <summary>
            /// ユーザー登録に失敗しました。
            /// </summary>
            public const string MSG_008 = "MSG008";
            /// <summary>
            /// ファイルの保存に失敗しました。スマート品質管理サービスよりバージョンアップ情報を確認していただき、
            /// 最新バージョンアップ版へのアップデートをお願いいたします。
            /// </summary>
            public const string MSG_009 = "MSG009";
            /// <summary>
            /// 再紐づけのご確認
            /// お客様番号：「{0}」に対し、
            /// 既に別データが紐づけ済みです。
            /// 初期登録時とは異なるデータを利用したのではありませんでしょうか？
            /// 登録済みの選択事業所を上書きし、再度紐づけを行う場合は[上書きして再紐づけする]を押下してください。
            /// </summary>
            public const string MSG_010 = "MSG010";
            /// <summary>
            /// インストール時に登録した曖昧検索の許可条件が同じデータを利用していただきますようお願いします。
            /// </summary>
            public const string MSG_011 = "MSG011";
            /// <summary>
            /// 弥生販売で初回紐づけを行った際の、お客様番号を確認できなかったため、処理を終了致します。
            /// 
            /// 【ご参考】初回紐づけ時にご利用いただいた電子帳簿保存アップロード利用企業一覧ファイルの確認方法：弥生販売の"基本メニュー"から「スマート証憑管理（Web）のご案内」を開き、手順１の『お客様番号』でご確認ください。
            /// </summary>
            public const string MSG_012 = "MSG012";

            /// <summary>
            /// お客様番号の紐づけが失敗した場合
            /// 名前が同じもう一つの経営者データ
            /// </summary>
            public const string MSG_301 = "MSG301";

            /// <summary>
            /// お客様番号の紐づけが失敗した場合
            /// 名前が違うもう一つの経営者データ
            /// </summary>
            public const string MSG_302 = "MSG302";

            /// <summary>
            /// 電子帳簿保存アップロード利用企業一覧ファイルの紐づけが失敗した場合
            /// </summary>
            public const string MSG_303 = "MSG303";

            /// <summary>
            /// {0}件のファイルをアップロードしました。
            /// </summary>
            public const string MSG_501 = "MSG501";

            /// <summary>
            /// スマート証憑管理の中でライセンスでASPのリトライに失敗しました。
            /// </summary>
            public const string MSG_503 = "MSG503";
            /// <summary>
            /// スマート証憑管理の中でライセンス情報の取得に失敗し、ASPのリトライに失敗しました。
            /// </summary>
            public const string MSG_504 = "MSG504";
        }

        /// <summary>
        /// メッセージID
        /// </summary>
        public class LinkMsgId
        {
            /// <summary>
            /// インストール時に登録されたスマート証憑管理のメールアドレスが取得できませんでした。
            /// </summary>
            public const string LINK_MSG_006 = "LINKMSG006";
            /// <summary>
            /// 証憑管理の規約に承諾していない可能性があります。
            /// </summary>
            public const string LINK_MSG_007 = "LINKMSG007";
            /// <summary>
            /// サーバーの通信に失敗しました。
            /// </summary>
            public const string LINK_MSG_008 = "LINKMSG008";
            /// <summary>
            /// 中断処理が選択されました。処理を終了します。
            /// </summary>
            public const string LINK_MSG_009 = "LINKMSG009";
        }

        /// <summary>
        /// 紐づけUriID
        /// </summary>
        public class LinkUriId
        {
            /// <summary>
            /// ヤヨイBIZID
            /// </summary>
            public const string LINK_URI_006 = "LINKURI006";
            /// <summary>
            /// 証憑管理規約ページ
            /// </summary>
            public const string LINK_URI_007 = "LINKURI007";
            /// <summary>
            /// 障害速報ページなど(Webもしくはメールからの情報を通知)
            /// </summary>
            public const string LINK_URI_008 = "LINKURI008";
            /// <summary>
            /// 弥生BIZID紹介ページ
            /// </summary>
            public const string LINK_URI_009 = "LINKURI009";
        }

        /// <summary>
        /// ログメッセージ
        /// </summary>
        public class LogMessage
        {
            /// <summary>
            /// サーバの通信に失敗しました
            /// </summary>
            public const string LOG_001 = "サーバーの通信に失敗しました";

            /// <summary>
            /// 想定外のエラーが発生しました
            /// </summary>
            public const string LOG_002 = "想定外のエラーが発生しました";

            /// <summary>
            /// ロガーの設定が完了しました
            /// </summary>
            public const string LOG_101 = "ロガーの設定が完了しました";

            /// <summary>
            /// 認可処理を開始します
            /// </summary>
            public const string LOG_111 = "認可処理を開始します";
            /// <summary>
            /// 認可処理が正常終了しました
            /// </summary>
            public const string LOG_112 = "認可処理が正常終了しました";
            /// <summary>
            /// アクセストークン取得処理を開始します
            /// </summary>
            public const string LOG_113 = "アクセストークンを取得します";
            /// <summary>
            /// アクセストークンの取得に失敗しました
            /// </summary>
            public const string LOG_114 = "アクセストークンの取得に失敗しました";
            /// <summary>
            /// アクセストークンが未設定です
            /// </summary>
            public const string LOG_115 = "アクセストークンが未設定です";
            /// <summary>
            /// ユーザー情報取得処理を開始します
            /// </summary>
            public const string LOG_116 = "ユーザー情報を取得します";
            /// <summary>
            /// ユーザー情報取得APIを呼び出します
            /// </summary>
            public const string LOG_117 = "ユーザー情報取得APIを呼び出します";
            /// <summary>
            /// ユーザー情報の取得に失敗しました
            /// </summary>
            public const string LOG_118 = "ユーザー情報の取得に失敗しました";
            /// <summary>
            /// スマート証憑管理の利用権限確認処理を開始します
            /// </summary>
            public const string LOG_119 = "スマート証憑管理の利用権限を確認します";
            /// <summary>
            /// スマート証憑管理の利用権限がありません
            /// </summary>
            public const string LOG_120 = "スマート証憑管理の利用権限がありません";
            /// <summary>
            /// 紐づけ処理を開始します
            /// </summary>
            public const string LOG_121 = "紐づけ処理を開始します";
            /// <summary>
            /// 紐づけ処理が正常終了しました
            /// </summary>
            public const string LOG_122 = "紐づけ処理が正常終了しました";
            /// <summary>
            /// 紐づけ確認APIを呼び出します
            /// </summary>
            public const string LOG_123 = "紐づけ確認APIを呼び出します";
            /// <summary>
            /// 紐づけ確認に成功しました
            /// </summary>
            public const string LOG_124 = "紐づけ確認に成功しました（{0}）";
            /// <summary>
            /// 紐づけ確認に失敗しました
            /// </summary>
            public const string LOG_125 = "紐づけ確認に失敗しました";
            /// <summary>
            /// 紐づけ先が存在しないため、初回紐づけと同様に紐づけAPIを実行します
            /// </summary>
            public const string LOG_126 = "紐づけ先が存在しないため、初回紐づけと同様に紐づけAPIを実行します";
            /// <summary>
            /// 紐づけAPIを呼び出します
            /// </summary>
            public const string LOG_127 = "紐づけAPIを呼び出します";
            /// <summary>
            /// 紐づけに成功しました
            /// </summary>
            public const string LOG_128 = "紐づけに成功しました（{0}）";
            /// <summary>
            /// 紐づけに失敗しました
            /// </summary>
            public const string LOG_129 = "紐づけに失敗しました";
            /// <summary>
            /// 異なる名前の事業所と紐づけ済であるため、再紐づけするかをお客様に確認します
            /// </summary>
            public const string LOG_130 = "異なる名前の事業所と紐づけ済であるため、再紐づけするかをお客様に確認します";
            /// <summary>
            /// 同名の別事業所と紐づけ済であるため、再紐づけするかをお客様に確認します
            /// </summary>
            public const string LOG_131 = "同名の別事業所と紐づけ済であるため、再紐づけするかをお客様に確認します";
            /// <summary>
            /// 再紐づけAPIを呼び出します
            /// </summary>
            public const string LOG_132 = "再紐づけAPIを呼び出します";
            /// <summary>
            /// お客様が再紐づけのキャンセルを選択しました
            /// </summary>
            public const string LOG_133 = "お客様が再紐づけのキャンセルを選択しました";
            /// <summary>
            /// 再紐づけに成功しました
            /// </summary>
            public const string LOG_134 = "再紐づけに成功しました（{0}）";
            /// <summary>
            /// 再紐づけに失敗しました
            /// </summary>
            public const string LOG_135 = "再紐づけに失敗しました";
            /// <summary>
            /// お客様番号確認処理を開始します
            /// </summary>
            public const string LOG_136 = "お客様番号確認処理を開始します";
            /// <summary>
            /// 弥生販売のお客様番号の取得に失敗しました
            /// </summary>
            public const string LOG_137 = "弥生販売のお客様番号の取得に失敗しました";
            /// <summary>
            /// 弥生販売のお客様番号が未設定です
            /// </summary>
            public const string LOG_138 = "弥生販売のお客様番号が未設定です";
            /// <summary>
            /// お客様番号が業務データに登録されていないもしくは登録済みだがサポート外です
            /// </summary>
            public const string LOG_139 = "お客様番号が業務データに登録されていないもしくは登録済みだがサポート外です";
            /// <summary>
            /// リトライをおこないます（{0}回目では使用しない）
            /// </summary>
            public const string LOG_140 = "リトライ（{0}回目）を行います";
            /// <summary>
            /// リトライ回数を超過しました
            /// </summary>
            public const string LOG_141 = "リトライ回数を超過しました";
            /// <summary>
            /// 弥生販売のライセンス認証が認証済みでない場合
            /// </summary>
            public const string LOG_142 = "弥生販売のライセンス認証が認証済みではありません";
            /// <summary>
            /// 共有メモリに取得対象の共有メモリ名が存在しない場合
            /// </summary>
            public const string LOG_143 = "共有メモリに取得対象の共有メモリ名が存在しません";

            /// <summary>
            /// {0}のアップロード処理を開始します
            /// </summary>
            public const string LOG_201_202_205 = "{0}のアップロード処理を開始します";
            /// <summary>
            /// {0}のアップロード処理が正常終了しました
            /// </summary>
            public const string LOG_203_204_206 = "{0}のアップロード処理が正常終了しました";
            /// <summary>
            /// アクセストークン取得処理を開始します
            /// </summary>
            public const string LOG_211 = "アクセストークンを取得します";
            /// <summary>
            /// アクセストークンの取得に失敗しました
            /// </summary>
            public const string LOG_212 = "アクセストークンの取得に失敗しました";
            /// <summary>
            /// アクセストークンが未設定です
            /// </summary>
            public const string LOG_213 = "アクセストークンが未設定です";
            /// <summary>
            /// ユーザー情報取得処理を開始します
            /// </summary>
            public const string LOG_214 = "ユーザー情報を取得します";
            /// <summary>
            /// ユーザー情報取得APIを呼び出します
            /// </summary>
            public const string LOG_215 = "ユーザー情報取得APIを呼び出します";
            /// <summary>
            /// ユーザー情報の取得に失敗しました
            /// </summary>
            public const string LOG_216 = "ユーザー情報の取得に失敗しました";
            /// <summary>
            /// ユーザー情報取得APIから取得したユーザーIDと紐づけ時のユーザーIDと異なる場合
            /// </summary>
            public const string LOG_217 = "ユーザーIDが紐づけ時と異なります";
            /// <summary>
            /// 共有メモリに取得対象の共有メモリ名が存在しない場合
            /// </summary>
            public const string LOG_218 = "共有メモリに取得対象の共有メモリ名が存在しません";

            /// <summary>
            /// アップロードファイルの読込を開始します
            /// </summary>
            public const string LOG_221 = "アップロードファイルの読込を開始します";
            /// <summary>
            /// アップロードファイルが存在しません
            /// </summary>
            public const string LOG_222 = "アップロードファイルが存在しません";
            /// <summary>
            /// アップロードファイルの読込に失敗しました
            /// </summary>
            public const string LOG_223 = "アップロードファイルの読込に失敗しました";

            /// <summary>
            /// {0}APIを呼び出します
            /// </summary>
            public const string LOG_231_232_236 = "{0}APIを呼び出します";
            /// <summary>
            /// アップロードに失敗しました
            /// </summary>
            public const string LOG_233 = "アップロードに失敗しました";
            /// <summary>
            /// リトライをおこないます（{0}回目では使用しない）
            /// </summary>
            public const string LOG_234 = "リトライ（{0}回目）を行います";
            /// <summary>
            /// リトライ回数を超過しました
            /// </summary>
            public const string LOG_235 = "リトライ回数を超過しました";

            /// <summary>
            /// サービス起動処理を開始します。
            /// </summary>
            public const string LOG_301 = "サービス起動を開始します";
            /// <summary>
            /// サービス起動処理を正常終了します。
            /// </summary>
            public const string LOG_302 = "サービス起動が正常終了しました";
            /// <summary>
            /// アクセストークン取得処理を開始します。
            /// </summary>
            public const string LOG_311 = "アクセストークンを取得します";
            /// <summary>
            /// 共有メモリに取得対象の共有メモリ名が存在しない場合
            /// </summary>
            public const string LOG_312 = "共有メモリに取得対象の共有メモリ名が存在しません";
            /// <summary>
            /// アクセストークンの取得に失敗しました。
            /// </summary>
            public const string LOG_313 = "アクセストークンの取得に失敗しました";
            /// <summary>
            /// アクセストークンが未設定です
            /// </summary>
            public const string LOG_314 = "アクセストークンが未設定です";
            /// <summary>
            /// ユーザー情報取得処理を開始します。
            /// </summary>
            public const string LOG_321 = "ユーザー情報を取得します";
            /// <summary>
            /// ユーザー情報取得APIを呼び出します。
            /// </summary>
            public const string LOG_322 = "ユーザー情報取得APIを呼び出します";
            /// <summary>
            /// ユーザー情報の取得に失敗しました。
            /// </summary>
            public const string LOG_323 = "ユーザー情報の取得に失敗しました";
            /// <summary>
            /// ライセンス確認処理を開始します。
            /// </summary>
            public const string LOG_331 = "ライセンス確認処理を開始します";
            /// <summary>
            /// ライセンス確認処理が終了しました。（INFO）
            /// </summary>
            public const string LOG_332 = "ライセンス確認処理が終了しました（{0}）";
            /// <summary>
            /// サービス起動処理を開始します（INFO）
            /// </summary>
            public const string LOG_341 = "サービス起動処理を開始します";
            /// <summary>
            /// スマート証憑管理を起動します（INFO）
            /// </summary>
            public const string LOG_342 = "スマート証憑管理を起動します";
            /// <summary>
            /// スマート証憑管理紹介ページを起動します（INFO）
            /// </summary>
            public const string LOG_343 = "スマート証憑管理紹介ページを起動します";
            /// <summary>
            /// Peppol ID登録を起動します（INFO）
            /// </summary>
            public const string LOG_344 = "Peppol ID登録を起動します";
            /// <summary>
            /// Peppol送信データ一覧を起動します（INFO）
            /// </summary>
            public const string LOG_345 = "Peppol送信データ一覧を起動します";
            /// <summary>
            /// Peppol紹介ページを起動します（INFO）
            /// </summary>
            public const string LOG_346 = "Peppol紹介ページを起動します";
            /// <summary>
            /// リトライをおこないます（INFO 1回目では使用しない）
            /// </summary>
            public const string LOG_351 = "リトライ（{0}回目）を行います";
            /// <summary>
            /// リトライ回数を超過しました（INFO）
            /// </summary>
            public const string LOG_352 = "リトライ回数を超過しました";

            /// <summary>
            /// 問い合わせ処理を開始します。
            /// </summary>
            public const string LOG_401 = "問い合わせ処理を開始します";
            /// <summary>
            /// 問い合わせ処理が正常終了しました。
            /// </summary>
            public const string LOG_402 = "問い合わせ処理が正常終了しました";
            /// <summary>
            /// 問い合わせ処理に失敗しました。
            /// </summary>
            public const string LOG_403 = "問い合わせ処理に失敗しました";
            /// <summary>
            /// {0}APIを呼び出します
            /// </summary>
            public const string LOG_404_405 = "{0}APIを呼び出します";
            /// <summary>
            /// スマート証憑管理にPeppol IDが登録されていません。
            /// </summary>
            public const string LOG_407 = "スマート証憑管理にPeppol IDが登録されていません";
            /// <summary>
            /// Peppol IDが見つかりませんでした。
            /// </summary>
            public const string LOG_408 = "Peppol IDが見つかりませんでした";
        }

        /// <summary>
        /// 応答ステータス
        /// </summary>
        public class ResponseStatus
        {
            /// <summary>
            /// 正常
            /// </summary>
            /// <remarks>処理が正常終了した場合に設定する。</remarks>
            public const string OK = "ok";
            /// <summary>
            /// 異常
            /// </summary>
            /// <remarks>処理が異常終了した場合に設定する。</remarks>
            public const string ERROR = "error";
        }

        /// <summary>
        /// エラー発生箇所
        /// </summary>
        public class ErrorLocation
        {
            /// <summary>
            /// サーバーにて発生したエラー
            /// </summary>
            public const string INVOICE_API = "1";

            /// <summary>
            /// ネットワークにて発生したエラー
            /// </summary>
            public const string COMMUNICATE = "2";

            /// <summary>
            /// 弥生1email（変更後のAPI）
            /// </summary>
            public const string USERINFO_API = "3";

            /// <summary>
            ///クライアントにて発生したエラー
            /// </summary>
            public const string CLIENT = "9";
        }

        /// <summary>
        /// リトライ要否
        /// </summary>
        public class RetryMode
        {
            /// <summary>
            /// リトライしない
            /// </summary>
            public const string NORETRY = "0";
            /// <summary>
            /// リトライする
            /// </summary>
            public const string RETRY = "1";
        }

        /// <summary>
        /// ステータス表示文言
        /// </summary>
        public class ProgressMessage
        {
            /// <summary>
            /// 紐づけ処理-初期化中
            /// </summary>
            public const string INITIALIZE = "初期化中です。";
            /// <summary>
            /// 紐づけ処理-ユーザー情報取得中
            /// </summary>
            public const string GET_USERINFO = "ユーザー情報を取得中です。";
            /// <summary>
            /// 紐づけ処理-事業所情報の登録情報を確認中
            /// </summary>
            public const string CHECK_OFFICE_REGISTINFO = "事業所データの登録情報を確認中です。";
            /// <summary>
            /// 紐づけ処理-事業所情報登録中
            /// </summary>
            public const string REGIST_OFFICE = "事業所データの登録中です。";
            /// <summary>
            /// 紐づけ処理-登録済み事業所情報確認中
            /// </summary>
            public const string CHECK_REGISTEDOFFICE = "登録済みの事業所データを確認中です。";
            /// <summary>
            /// 紐づけ処理-事業所情報の登録有無更新中
            /// </summary>
            public const string UPDATE_OFFICE_REGISTINFO = "事業所データの登録情報を更新中です。";
        }

        /// <summary>
        /// ライセンスコード
        /// </summary>
        public class LicenceCode
        {
            /// <summary>
            /// 証憑管理ライセンスコード
            /// </summary>
            public const int VOUCHERS_SAFEKEEPING = 1000000092;
            /// <summary>
            /// PEPPOLライセンスコード
            /// </summary>
            public const int INVOICE = 1000000093;
        }
        /// <summary>
        /// 弥生BIZIDサポート状態
        /// </summary>
        public class SupportStatus
        {
            /// <summary>
            /// サポートする
            /// </summary>
            public static readonly string Enable = "000";

            /// <summary>
            /// サポートしない
            /// </summary>
            public static readonly string Disable = "999";
        }

        /// <summary>
        /// This is a product type string. It is a const, so its value is built into any assembly in
        /// this project that uses it.
        /// </summary>
        public class ProductType
        {
            /// <summary>
            /// ハンバイ
            /// </summary>
            public const string DT_Hanbai = "dt_hanbai";
        }

        /// <summary>
        /// This is a data type string. The Vouchers value is lower case and must match wherever it
        /// is compared or sent.
        /// </summary>
        public class BnsDataType
        {
            /// <summary>
            /// デリバリー送信データ用紐づけファイル
            /// </summary>
            public const string Vouchers = "vouchers";
        }
    }
}
