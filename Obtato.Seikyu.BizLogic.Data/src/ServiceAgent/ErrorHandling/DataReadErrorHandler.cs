/*
 * Runs a read delegate and turns any exception it throws into a logged DataReadException. XML
 * parse and schema errors get a fixed format message, IOExceptions get the text from
 * DataIOErrorMessage, and any other exception gets an empty message. In every case the original
 * exception is kept as the inner exception.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using Slf;
using Unity;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent.ErrorHandling
{
    /// <summary>
    /// データ読み込みの例外をハンドリングする
    /// </summary>
    public class DataReadErrorHandler
    {
        /// <summary>
        /// ロガー
        /// </summary>
        [Dependency]
        public ILogger Logger { get; set; }

        /// <summary>
        /// エラーメッセージ取得
        /// </summary>
        [Dependency]
        public DataIOErrorMessage IOMessage { get; set; }

        /// <summary>
        /// 引数で渡されたデリゲートを実行し、データ読み込みの例外をハンドリングする
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="action"></param>
        /// <returns></returns>
        public T Invoke<T>(Func<T> action)
        {
            try
            {
                return action();
            }
            catch (DataReadException)
            {
                // An existing DataReadException passes through unchanged, so nested Invoke calls
                // neither log it twice nor wrap it again.
                throw;
            }
            catch (XmlException xmlEx)
            {
                Logger.Error(xmlEx, "ファイルが読み込めませんでした。{0}", xmlEx.Message);
                throw new DataReadException("ファイルの形式が正しくありません。", xmlEx);
            }
            catch (XmlSchemaValidationException schemaEx)
            {
                Logger.Error(schemaEx, "ファイルが読み込めませんでした。{0}", schemaEx.Message);
                throw new DataReadException("ファイルの形式が正しくありません。", schemaEx);
            }
            catch (IOException ioex)
            {
                // The same text goes into the log and becomes the wrapper's message.
                string ioMessage = IOMessage.GetMessage(ioex);
                Logger.Error(ioex, "ファイルが読み込めませんでした。{0}{1}", ioex.Message , ioMessage);
                throw new DataReadException(ioMessage, ioex);
            }
            catch(Exception ex)
            {
                Logger.Error(ex, "ファイルが読み込めませんでした。{0}", ex.Message);
                // Callers get an empty message here; the details stay in the log and in
                // InnerException.
                throw new DataReadException(string.Empty, ex);
            }
        }
    }
}
