using System;
using System.Collections.Generic;

namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// Supplies the data folder paths, version names, message file paths and URL keywords the
    /// program reads at run time.
    /// </summary>
    public interface IEnvironmentImpl
    {
        /// <summary>
        /// 外部環境ローダー
        /// </summary>
        IEnvironmentLoader Loader { get; set; }

        /// <summary>
        /// 現在のルートパス
        /// </summary>
        /// <remarks>
        /// 「きね推宝くん」はルートパス直下に
        /// ある複数のフォルダを参照することで動作しているが、
        /// このプロパティにはルートパスを返す。
        /// </remarks>
        string CurrentRootPath { get; }

        /// <summary>
        /// 請求書作成ディレクトリ
        /// </summary>
        string SeikyuWorkDirectory { get; }

        /// <summary>
        /// データディレクトリ
        /// </summary>
        string Data { get; }

        /// <summary>
        /// 索引ディレクトリ
        /// </summary>
        string Index { get; }

        /// <summary>
        /// 更新履歴ディレクトリ
        /// </summary>
        string History { get; }

        /// <summary>
        /// 編集中ファイルリストを格納しているパス
        /// </summary>
        string List { get; }

        /// <summary>
        /// 帳票種ディレクトリ
        /// </summary>
        string FormTemplate { get; }

        /// <summary>
        /// 帳票レイアウトディレクトリ
        /// </summary>
        string LayoutTemplate { get; }

        /// <summary>
        /// お気に入りディレクトリ
        /// </summary>
        string Favorite { get; }

        /// <summary>
        /// 印影等のイメージファイルのパス。
        /// </summary>
        string Image { get; }

        /// <summary>
        /// 設定ディレクトリ
        /// </summary>
        string Setting { get; }

        /// <summary>
        /// 商品ディレクトリ
        /// </summary>
        string Product { get; }

        /// <summary>
        /// 商品ディレクトリ（DBS日付管理用）
        /// </summary>
        string ProductPathForDBS { get; }

        /// <summary>
        /// 現在のインストールバージョン
        /// </summary>
        string Version { get; }

        /// <summary>
        /// IODataフォルダにおけるバージョン名
        /// </summary>
        /// <remarks>
        /// IODataフォルダのバージョンは初版のみ異なるバージョン名となっている。
        /// </remarks>
        string VersionForReg { get; }

        /// <summary>
        /// 製品名
        /// </summary>
        string ProductName { get; }

        /// <summary>
        /// 情報メッセージXMLファイル識別フラグ
        /// </summary>
        string InfoXmlPath { get; }

        /// <summary>
        /// Faqメッセージ
        /// </summary>
        string FaqXmlPath { get; }

        /// <summary>
        /// 情報メッセージXMLファイル識別フラグ（空）
        /// </summary>
        string EmptyInfoXmlPath { get; }

        /// <summary>
        /// Faqメッセージ（空）
        /// </summary>
        string EmptyFaqXmlPath { get; }

        /// <summary>
        /// 情報メッセージXMLファイル識別フラグ（メンテナンス中）
        /// </summary>
        string UpdatingInfoXmlPath { get; }

        /// <summary>
        /// Faqメッセージ（メンテナンス中）
        /// </summary>
        string UpdatingFaqXmlPath { get; }

        /// <summary>
        /// 情報メッセージXMLファイル識別フラグ（認証エラー）
        /// </summary>
        string ErrorAuthInfoXmlPath { get; }

        /// <summary>
        /// Faqメッセージ（認証エラー）
        /// </summary>
        string ErrorAuthFaqXmlPath { get; }

        /// <summary>
        /// 情報メッセージXMLファイル識別フラグ（読み込みエラー, 接続エラー, パースエラー）
        /// </summary>
        string ErrorConnectInfoXmlPath { get; }

        /// <summary>
        /// Faqメッセージ（読み込みエラー, 接続エラー, パースエラー）
        /// </summary>
        string ErrorConnectFaqXmlPath { get; }
        
        /// <summary>
        /// 情報メッセージXMLファイル識別フラグ（initial情報）
        /// </summary>
        string ErrorInvalidInfoXmlPath { get; }

        /// <summary>
        /// Faqメッセージ（initial情報）
        /// </summary>
        string ErrorInvalidFaqXmlPath { get; }

        /// <summary>
        /// 認証エラー時のHTMLファイルのパス
        /// </summary>
        string ErrorAuthHtmlPath { get; }
        /// <summary>
        /// 接続エラー時のHTMLファイルのパス
        /// </summary>
        string ErrorConnectHtmlPath { get; }
        /// <summary>
        /// Initialエラー時のHTMLファイルのパス
        /// </summary>
        string ErrorInvalidHtmlPath { get; }

        /// <summary>
        /// XMLファイルのパス取得に失敗した場合の直接入力キーワード（認証エラー）
        /// </summary>
        string XmlAuthErrorUrlKeyword { get; }

        /// <summary>
        /// XMLファイルのパス取得に失敗した場合の直接入力キーワード（接続エラー）
        /// </summary>
        string XmlConnectErrorUrlKeyword { get; }
        
        /// <summary>
        /// XMLファイルのパス取得に失敗した場合の直接入力キーワード（パースエラー）
        /// </summary>
        string XmlParseErrorUrlKeyword { get; }

        /// <summary>
        /// HTML内のXMLパス文字列中の電話番号を置換するキーワード
        /// </summary>
        string XmlTelnoReplaceKeyword { get; }

        /// <summary>
        /// HTML内のXMLパス文字列中のCustcode[ユーザーID]を置換するキーワード
        /// </summary>
        string XmlCustcodeReplaceKeyword { get; }

        /// <summary>
        /// Win9x系ならばfalse, それ以外ならばtrue。
        /// </summary>
        bool OverNT { get; }

        /// <summary>
        /// こがめ配布ファイルの置き場となる共有フォルダ
        /// </summary>
        string ElvevioSharedFolder { get; }

        /// <summary>
        /// 画像ファイルの情報が登録されているファイルへのパス。
        /// </summary>
        string ImageInfoFilePath { get; }

        /// <summary>
        /// Seikyuに関係するテンポラリ用ディレクトリへのパス。
        /// </summary>
        string TemporaryDirectory { get; }

        /// <summary>
        /// アプリケーションのメモリ使用量をチェックするため、処理後にDBにアクセスしなおすために使う、
        /// 外部からのタッチを受けないことが保障されている一時フォルダへのパス。
        /// </summary>
        string EscapeDirectory { get; }
    }
}
