/*
 * Runs a read operation, logs any exception it throws, and rethrows it as a DataReadException with
 * a user-facing message. XML parse and schema errors share one format message. I/O errors get a
 * message chosen from their error code, and anything else gets an empty message.
 */
using Slf;
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using Unity;

namespace Obtato.Elvevio.Data.AOP
{
    public class DataReadErrorHandler
    {
        [Dependency]
        public ILogger Logger { get; set; }

        [Dependency]
        public DataIOErrorMessage IOMessage { get; set; }

        public T Invoke<T>(Func<T> action)
        {
            try
            {
                return action();
            }
            catch (DataReadException)
            {
                // An existing DataReadException, including a MultiException, is rethrown with its
                // stack intact. Without this clause the catch-all below would nest it inside a
                // second DataReadException.
                throw;
            }
            catch (XmlException e) // 腐ったXML
            {
                Logger.Error(e, "ファイルが読み込めませんでした。{0}", e.Message);
                throw new DataReadException("ファイルの形式が正しくありません。", e);
            }
            catch (XmlSchemaValidationException e) // XMLスキーマバリデーションエラー
            {
                Logger.Error(e, "ファイルが読み込めませんでした。{0}", e.Message);
                throw new DataReadException("ファイルの形式が正しくありません。", e);
            }
            catch (IOException e) // ファイルI/O処理中に発生した致命的な I/O エラーが発生しました。
            {
                string msg = IOMessage.GetMessage(e);
                Logger.Error(e, "ファイルが読み込めませんでした。{0}{1}", e.Message, msg);
                // The code-based text goes both into the log line after e.Message and into the new
                // exception, so a full disk shows the disk-space message to the caller.
                throw new DataReadException(msg, e);
            }
            catch (Exception e)
            {
                Logger.Error(e, "ファイルが読み込めませんでした。{0}", e.Message);
                // Only the inner exception carries detail here, because the wrapper's message is
                // empty.
                throw new DataReadException("", e);
            }
        }
    }
}
