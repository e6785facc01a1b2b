/*
 * Turns CodeManager error codes, or message ids directly, into display text and optional help
 * links. GetMessageID looks up codes starting with '9' in the client table and all others in the
 * general or Peppol API table, falling back to MSG001 or MSG002. The message id then selects a
 * format string from MesssageResources. That format is filled with the error code and, for a
 * PeppolMessageParam, the error details. Only MSG006 to MSG009 also get link text and a link URI
 * from the same resources.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using Obtato.Invoice.Proxy.DataDef.Classes;
using Obtato.Invoice.Proxy.Properties;

namespace Obtato.Invoice.Proxy.Util
{
    internal class MessageManager
    {
        /// <summary>
        /// エラーメッセージの取得
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="messageParam"></param>
        /// <returns></returns>
        public string GetErrorMessage(string errorCode, MessageParam messageParam)
        {
            // Non-client codes use the general API table here; GetErrorMessage_Peppol differs only
            // in using the Peppol table.
            var msgId = GetMessageID(errorCode);
            return GetMessage(msgId, messageParam);
        }

        /// <summary>
        /// リンク付きエラーメッセージの取得
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="messageParam"></param>
        /// <returns></returns>
        public LinkMessageInfo GetErrorMessageWithLink(string errorCode, MessageParam messageParam)
        {
            // One id feeds the message, the link text and the URI, so all three describe the same
            // message.
            var msgId = GetMessageID(errorCode);
            var message = GetMessage(msgId, messageParam); //メッセージ

            //リンク文言
            var linkMessage = GetLinkMessage(msgId);

            //リンク先
            var linkUri = GetLinkUri(msgId);

            // LinkMessage and LinkUri are both null for any message id other than MSG006 to
            // MSG009.
            return new LinkMessageInfo
            {
                Message = message,
                LinkMessage = linkMessage,
                LinkUri = linkUri,
            };
        }

        /// <summary>
        /// リンク付きメッセージの取得
        /// </summary>
        /// <param name="msgId"></param>
        /// <param name="messageParam"></param>
        /// <returns></returns>
        public static LinkMessageInfo GetMessageWithLink(string msgId, MessageParam messageParam)
        {
            // Skips the error-code lookup, so msgId must already name a resource entry. A missing
            // entry gives a null format, and string.Format then throws.
            var message = GetMessage(msgId, messageParam); //メッセージ

            //リンク文言
            var linkMessage = GetLinkMessage(msgId);

            //リンク先
            var linkUri = GetLinkUri(msgId);

            return new LinkMessageInfo
            {
                Message = message,
                LinkMessage = linkMessage,
                LinkUri = linkUri,
            };
        }

        /// <summary>
        /// エラーメッセージの取得
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="messageParam"></param>
        /// <returns></returns>
        public string GetErrorMessage_Peppol(string errorCode, MessageParam messageParam)
        {
            // Passing true makes non-client codes use _MessageAPIDic_Peppol. So "1040010" maps to
            // MSG504 here but falls back to MSG002 on the general path.
            var msgId = GetMessageID(errorCode, true);
            return GetMessage(msgId, messageParam);
        }

        /// <summary>
        /// リンク付きエラーメッセージの取得
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="messageParam"></param>
        /// <returns></returns>
        public LinkMessageInfo GetErrorMessageWithLink_Peppol(string errorCode, MessageParam messageParam)
        {
            // Peppol counterpart of GetErrorMessageWithLink; only the table used for non-client
            // codes differs.
            var msgId = GetMessageID(errorCode, true);
            var message = GetMessage(msgId, messageParam); //メッセージ

            //リンク文言
            var linkMessage = GetLinkMessage(msgId);

            //リンク先
            var linkUri = GetLinkUri(msgId);

            return new LinkMessageInfo
            {
                Message = message,
                LinkMessage = linkMessage,
                LinkUri = linkUri,
            };
        }

        /// <summary>
        /// エラーコードに該当するメッセージIDを取得します。
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="isPeppol"></param>
        /// <returns></returns>
        private string GetMessageID(string errorCode, bool isPeppol = false)
        {
            // クライアント側のエラー
            if (CodeManager.IsClientErrorCode(errorCode))
            {
                return GetMessageIDClient(errorCode);
            }

            // Client codes are settled before isPeppol is consulted, so both paths share
            // _MessageClientDic.
            return GetMessageIDAPI(errorCode, isPeppol);
        }

        /// <summary>
        /// APIエラーコードに該当するメッセージIDを取得します。
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="isPeppol"></param>
        /// <returns></returns>
        private string GetMessageIDAPI(string errorCode, bool isPeppol = false)
        {
            // An unknown API code falls back to the generic MSG002, e.g. the connection code
            // "2040110", which no table lists.
            string msgId;

            //ディクショナリから該当のメッセージを取得する
            var dic = isPeppol ? _MessageAPIDic_Peppol : _MessageAPIDic;

            //取得に成功した場合、
            if (dic.TryGetValue(errorCode, out msgId))
            {
                return msgId;
            }

            //取得に失敗した場合、汎用エラーを返す
            return "MSG002";
        }

        /// <summary>
        /// クライアント側エラーコードに該当するメッセージIDを取得します。
        /// </summary>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        private string GetMessageIDClient(string errorCode)
        {
            // An unknown client code falls back to MSG001 rather than MSG002.
            string msgId;

            //ディクショナリから該当のメッセージを取得する
            var dic = _MessageClientDic;

            //取得に成功した場合、
            if (dic.TryGetValue(errorCode, out msgId))
            {
                return msgId;
            }

            //取得に失敗した場合、ユーザーサイドエラーを返す
            return "MSG001";
        }

        /// <summary>
        /// APIエラーに一致するメッセージの追加はここに追加する
        /// </summary>
        readonly Dictionary<string, string> _MessageAPIDic = new Dictionary<string, string>
        {                                  //エラーメッセージ
            {"1040030", "MSG303"}          //ファイル形式が不正
            ,{"1040110", "MSG005"}         //iLoveApiKeyが不正  
            ,{"1040120", "MSG011"}         //クライアントが使用を許可されていない
			,{"1040140", "MSG007"}         //アカウント情報が見つからない
			,{"1040210", "MSG302"}         //ファイル名の長さの上限
            ,{"1050310", "MSG006"}         //サービス利用権限なし
            ,{"3040110", "MSG004"}         //リクエストパラメータなし
            ,{"2100030", "MSG003"}         //接続がタイムアウトしました。
            ,{"2140810", "MSG003"}         //接続がタイムアウトしました。※POST処理のタイムアウト時
			,{"2150410", "MSG003"}         //接続がタイムアウトしました。※ダウンロード処理のタイムアウト時
        };

        /// <summary>
        /// Keys follow CodeManager's formats. API errors are "10"/"11" plus the API ErrorCode.
        /// Connection errors are "21" plus the status plus "10", such as "2140810" for 408.
        /// User-info errors are "30" plus the status plus "10". Compared with _MessageAPIDic, this
        /// table lacks "1040030" and "1040120" and adds "1040010".
        /// </summary>
        readonly Dictionary<string, string> _MessageAPIDic_Peppol = new Dictionary<string, string>
        {                                   //エラーメッセージ
            {"1040010", "MSG504"}           //Peppol IDが存在しない。
			,{"1040110", "MSG005"}          //iLoveApiKeyが不正
			,{"1040140", "MSG007"}          //アカウント情報が見つからない
			,{"1040210", "MSG302"}          //ファイル名の長さの上限
            ,{"1050310", "MSG006"}          //サービス利用権限なし
            ,{"3040110", "MSG004"}          //リクエストパラメータなし
            ,{"2100030", "MSG003"}          //接続がタイムアウトしました。
            ,{"2140810", "MSG003"}          //接続がタイムアウトしました。※POST処理のタイムアウト時
			,{"2150410", "MSG003"}          //接続がタイムアウトしました。※ダウンロード処理のタイムアウト時
        };

        /// <summary>
        /// クライアント側エラーに一致するメッセージの追加はここに追加する
        /// </summary>
        readonly Dictionary<string, string> _MessageClientDic = new Dictionary<string, string>
        {                                        //エラーメッセージ
            {"9002020", "MSG011"}                //許可されたクライアント以外からの接続
            ,{"9002030", "MSG007"}               //アカウント情報が見つからない
			,{"9002040", "MSG012"}				 //アカウント情報が存在しない、アップロード、ダウンロードが未完了、アカウントがアップロード、ダウンロード中
			,{"9002050", "MSG008"}               //アカウント情報の検証結果が未完了
			,{"9002060", "MSG009"}               //アカウント情報の検証結果が失敗
			,{"9002070", "MSG010"}               //通信中に割り込み
			,{"9003010", "MSG011"}               //許可されたクライアント以外からの接続（接続情報作成処理）
			,{"9003020", "MSG301"}               //5MB超のファイルがアップロードされた
			,{"9003060", "MSG010"}               //通信中に割り込み（接続情報作成処理）
			,{"9004010", "MSG010"}               //通信中に割り込み（明細情報取得処理）
			,{"9004030", "MSG011"}               //許可されたクライアント以外からの接続（明細情報取得処理）
			,{"9005020", "MSG501"}               //Peppol IDが存在しない
			,{"9005030", "MSG503"}               //アカウント情報が存在しない
		};


        #region 内部処理


        /// <summary>
        /// メッセージIDからメッセージを取得する
        /// </summary>
        /// <param name="msgId"></param>
        /// <param name="messageParam"></param>
        /// <returns></returns>
        private static string GetMessage(string msgId, MessageParam messageParam)
        {
            // GetString returns null when msgId has no resource entry, and string.Format with a
            // null format throws ArgumentNullException.
            String msgFormat = GetMessageFormat(msgId);

            // The overload is chosen at compile time, so this cast is what lets a
            // PeppolMessageParam fill placeholder {1} with ErrorDetails. A plain MessageParam
            // supplies only {0}.
            var peppolMessageParam = messageParam as PeppolMessageParam;

            return peppolMessageParam == null ? GetMessageFromFormat(msgFormat, messageParam) : GetMessageFromFormat(msgFormat, peppolMessageParam);
        }

        /// <summary>
        /// メッセージIDからメッセージ書式文字列を取得する
        /// </summary>
        /// <param name="msgId"></param>
        /// <returns></returns>
        private static String GetMessageFormat(String msgId)
        {
            // ResourceManager.GetString with no culture argument resolves against the current UI
            // culture.
            return MesssageResources.ResourceManager.GetString(msgId);
        }

        /// <summary>
        /// メッセージを書式文字列から取り出し、パラメーターを置換する
        /// </summary>
        /// <param name="msgFormat"></param>
        /// <param name="messageParam"></param>
        /// <returns></returns>
        private static string GetMessageFromFormat(string msgFormat, MessageParam messageParam)
        {
            // Fills {0} with the error code; a format that also uses {1} throws FormatException
            // here.
            return string.Format(msgFormat, messageParam.ErrorCode);
        }

        /// <summary>
        /// メッセージを書式文字列から取り出し、パラメーターを置換する
        /// </summary>
        /// <param name="msgFormat"></param>
        /// <param name="messageParam"></param>
        /// <returns></returns>
        private static string GetMessageFromFormat(string msgFormat, PeppolMessageParam messageParam)
        {
            // {0} is the error code and {1} the error details.
            return string.Format(msgFormat, messageParam.ErrorCode, messageParam.ErrorDetails);
        }

        /// <summary>
        /// リンク先メッセージを取得
        /// </summary>
        /// <param name="msgId"></param>
        /// <returns></returns>
        private static String GetLinkMessage(String msgId)
        {
            //リソースマネージャー
            ResourceManager mr = MesssageResources.ResourceManager;

            // Link text exists only for MSG006 to MSG009; every other id returns null.
            switch (msgId)
            {
                case "MSG006":
                    return mr.GetString("LINKMSG006");
                case "MSG007":
                    return mr.GetString("LINKMSG007");
                case "MSG008":
                    return mr.GetString("LINKMSG008");
                case "MSG009":
                    return mr.GetString("LINKMSG009");
                default:
                    return null;
            }
        }

        /// <summary>
        /// リンク先URIを取得
        /// </summary>
        /// <param name="msgId"></param>
        /// <returns></returns>
        private static Uri GetLinkUri(String msgId)
        {
            //リソースマネージャー
            ResourceManager mr = MesssageResources.ResourceManager;

            // Must stay in step with GetLinkMessage so that text and URI come as a pair. A missing
            // LINKURI resource makes the Uri constructor throw.
            switch (msgId)
            {
                case "MSG006":
                    return new Uri(mr.GetString("LINKURI006"));
                case "MSG007":
                    return new Uri(mr.GetString("LINKURI007"));
                case "MSG008":
                    return new Uri(mr.GetString("LINKURI008"));
                case "MSG009":
                    return new Uri(mr.GetString("LINKURI009"));
                default:
                    return null;

            }
        }

        #endregion
    }
}
