/*
 * Runs a write delegate and converts any exception it throws into a logged DataWriteException, the
 * same way the read handler does. XML errors map to a fixed format message, IOExceptions to
 * DataIOErrorMessage text, and anything else to an empty message, with the original kept as the
 * inner exception.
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
    /// データ書き込みの例外をハンドリングする
    /// </summary>
    public class DataWriteErrorHandler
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
        /// 引数で渡されたデリゲートを実行し、データ書き込みの例外をハンドリングする
        /// </summary>
        /// <param name="action"></param>
        public void Invoke(Action action)
        {
            try
            {
                action();
            }
            catch (DataWriteException)
            {
                // Rethrown as is, so nested Invoke calls do not log or wrap it a second time.
                throw;
            }
            catch (XmlException xmlEx)
            {
                Logger.Error(xmlEx, "ファイルが書き込めませんでした。{0}", xmlEx.Message);
                throw new DataWriteException("ファイルの形式が正しくありません。", xmlEx);
            }
            catch (XmlSchemaValidationException schemaEx)
            {
                Logger.Error(schemaEx, "ファイルが書き込めませんでした。{0}", schemaEx.Message);
                throw new DataWriteException("ファイルの形式が正しくありません。", schemaEx);
            }
            catch (IOException ioex)
            {
                // For example, a disk-full IOException yields the free-space message, which is
                // logged after the exception's own text.
                string ioMessage = IOMessage.GetMessage(ioex);
                Logger.Error(ioex, "ファイルが書き込めませんでした。{0}{1}", ioex.Message, ioMessage);
                throw new DataWriteException(ioMessage, ioex);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "ファイルが書き込めませんでした。{0}", ex.Message);
                // No specific text applies, so the message is empty; the cause stays in
                // InnerException.
                throw new DataWriteException(string.Empty, ex);
            }
        }
    }
}
