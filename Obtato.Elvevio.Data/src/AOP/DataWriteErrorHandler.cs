/*
 * Runs a write action, logs any exception it throws, and rethrows it as a DataWriteException. The
 * message comes from the XML branch, from the I/O branch by error code, or is empty for any other
 * exception. Nothing is returned, so success is simply the absence of an exception.
 */
using Slf;
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using Unity;

namespace Obtato.Elvevio.Data.AOP
{
    public class DataWriteErrorHandler
    {
        [Dependency]
        public ILogger Logger { get; set; }

        [Dependency]
        public DataIOErrorMessage IOMessage { get; set; }

        public void Invoke(Action action)
        {
            try
            {
                action();
            }
            catch (DataWriteException)
            {
                // An existing DataWriteException passes through untouched. Otherwise the catch-all
                // below would wrap it a second time.
                throw;
            }
            catch (XmlException e) // 腐ったXML
            {
                Logger.Error(e, "ファイルが書き込めませんでした。{0}", e.Message);
                throw new DataWriteException("ファイルの形式が正しくありません。", e);
            }
            catch (XmlSchemaValidationException e) // XMLスキーマバリデーションエラー
            {
                Logger.Error(e, "ファイルが書き込めませんでした。{0}", e.Message);
                throw new DataWriteException("ファイルの形式が正しくありません。", e);
            }
            catch (IOException e) // ファイルI/O処理中に発生した致命的な I/O エラーが発生しました。
            {
                string msg = IOMessage.GetMessage(e);
                Logger.Error(e, "ファイルが書き込めませんでした。{0}{1}", e.Message, msg);
                // For IOException the low word of the HRESULT picks the text, so a sharing
                // violation reports that another process is using the file.
                throw new DataWriteException(msg, e);
            }
            catch (Exception e)
            {
                Logger.Error(e, "ファイルが書き込めませんでした。{0}", e.Message);
                // Any other exception gets an empty message, so callers must read the inner
                // exception for detail.
                throw new DataWriteException("", e);
            }
        }
    }
}
