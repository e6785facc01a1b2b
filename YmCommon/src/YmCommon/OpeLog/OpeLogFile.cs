/*
 * Keeps a per-user terminal GUID in an XML file under the roaming application-data folder.
 * ReadGuid returns the stored GUID and creates the file first when it is absent. ReadOpeLogGuid
 * parses the file and falls back to CreateFile when the file cannot be read or holds no valid
 * GUID. CreateFile deletes any old file, writes a new OpeLog document with a fresh GUID, and reads
 * it back. The thread-static isReadingBack flag stops that read-back from calling CreateFile
 * again.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml;
using System.Text.RegularExpressions;

using Obtato.YmCommon.Win32;


namespace Obtato.YmCommon.OpeLog
{
    /// <summary>
    /// 製品操作ログ保存フォルダのフォルダ名、ファイル名。
    /// </summary>
    public static class OpeLogFile
    {
        /// <summary>
        /// 製品操作ログ保存フォルダのフォルダ名。
        /// </summary>
        private const string FolderName = @"Obtato\MessageCenter";

        /// <summary>
        /// 製品操作ログ保存フォルダのファイル名。
        /// </summary>
        private const string FileName = @"OpeLog.xml";

        /// <summary>
        /// 書き込み時のバッファサイズ
        /// </summary>
        private const int FileBufferSize = 1024;

        /// <summary>
        /// CreateFile内での読み戻し中かどうか
        /// </summary>
        [ThreadStatic]
        private static bool isReadingBack;

        /// <summary>
        /// Guidの読み込みメソッド（製品操作ログ）
        /// </summary>
        /// <returns></returns>
        public static string ReadGuid()
        {

            //ファイルパスを作成
            string filePath =
                Path.Combine                     //パスを結合
                    (Path.Combine                //パスを結合
                        (Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), FolderName), FileName);

            // Only existence is checked here; ReadOpeLogGuid parses the contents and rebuilds the
            // file by itself if they are bad.
            if (File.Exists(filePath))
            {
                // 製品操作ログ保存フォルダにファイルが存在する場合はファイルを読み込む。
                return ReadOpeLogGuid();
            }
            else
            {
                // 製品操作ログ保存フォルダにファイルが存在しない場合はファイルを新規作成し、ファイルを読み込む。
                string returnValue = CreateFile();
                return returnValue;
            }
        }

        /// <summary>
        /// 操作ログファイルから、GUIDを取得する
        /// </summary>
        /// <returns>操作ログファイルから取得したGUID</returns>
        public static string ReadOpeLogGuid()
        {
            XmlDocument xmlDocument = new XmlDocument();

            //ファイルパスを作成
            string directory =
                Path.Combine            //パスを結合
                    (Path.Combine       //パスを結合
                        (Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), FolderName), FileName);
            // Stays empty when no TerminalInfo element is found, which leads to the rebuild path
            // below.
            string getGuidValue = string.Empty;

            // Any load or parse error, including a missing file or malformed XML, is handled by
            // the catch below in the same way as an invalid GUID.
            try
            {
                // 製品操作ログ保存フォルダのファイルパスを読み込んでXmlDocumentを生成
                xmlDocument.Load(directory);

                // OpeLogファイルのTagを取得し、GUIDを取得する
                foreach (XmlElement element in xmlDocument.DocumentElement)
                {
                    // Only the document element's direct children are scanned; if there are
                    // several TerminalInfo elements, the last one wins.
                    if (element.Name == "TerminalInfo")
                    {
                        // InnerText joins all text below TerminalInfo. For the layout that
                        // Serialize writes, this is only the Guid value, because XmlDocument drops
                        // whitespace-only nodes under its default settings.
                        getGuidValue = element.InnerText;
                    }
                }

                // GUIDがない、またはGUIDの形式でない場合はファイルを新規作成する
                if (getGuidValue == string.Empty ||
                    !Regex.IsMatch(getGuidValue, @"\A[a-fA-F0-9]{8}-[a-fA-F0-9]{4}-[a-fA-F0-9]{4}-[a-fA-F0-9]{4}-[a-fA-F0-9]{12}\Z"))
                {
                    // Reached when the text is empty or is not exactly the 8-4-4-4-12 hex form. Unless
                    // called back from CreateFile, a new GUID then replaces the stored one.
                    return isReadingBack ? string.Empty : CreateFile();
                }
            }
            catch 
            {
                // ファイルの読み込みに失敗したとき
                return isReadingBack ? string.Empty : CreateFile();
            }

            // OpeLogファイルから取得したGUID
            return getGuidValue;
        }

        /// <summary>
        /// 製品操作ログファイルの作成。
        /// </summary>
        /// <returns></returns>
        public static string CreateFile()
        {
            string getApplicationDataPath
                = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            string tempFolderPath = System.IO.Path.Combine(getApplicationDataPath, FolderName);
            string tempFilePath
                = System.IO.Path.Combine(System.IO.Path.Combine(getApplicationDataPath, FolderName), FileName);

            // Either creates the folder or, when the folder exists, deletes the old file so the
            // new document is not written over old contents.
            if (!System.IO.Directory.Exists(tempFolderPath))
            {
                // フォルダが存在しない場合はフォルダを作成
                System.IO.Directory.CreateDirectory(tempFolderPath);
            }
            else
            {
                // フォルダが存在する場合 → ファイルの読み込みに失敗しているケース
                if (System.IO.File.Exists(tempFilePath))
                {
                    System.IO.File.Delete(tempFilePath);
                }
            }

            // 新規にXmlを作成する（xmlにはversion='1.0'、encoding='UTF-8'が記述される。
            using (NativeFileStream file = NativeFileStream.Open(tempFilePath, AccessMode.Read | AccessMode.Write, Win32.FileAttributes.Normal))
            {
                // メモリストリームを作成し、データを書き込む
                using (MemoryStream memory = new MemoryStream())
                {
                    // Serialize swallows its own errors, so data may be empty or incomplete. The
                    // read-back then fails to load and yields an empty string.
                    Serialize(memory);

                    // ストリームからバイナリを取り出す
                    byte[] data = memory.ToArray();
                    memory.Close();

                    // ファイルに書き込む
                    int size = 0;		// 1回にファイルに書き込むサイズ
                    file.SetPosition(0, MoveMethod.Begin);		// ファイルポジションを先頭に

                    //データの長さ分書き込む
                    for (int writedSize = 0; writedSize < data.Length; writedSize += size)
                    {
                        /*残りのデータがバッファサイズより大きい場合は、書き込み量をバッファサイズに調整する */
                        size = data.Length - writedSize > FileBufferSize ? FileBufferSize : data.Length - writedSize;

                        //0 byteから、sizeバイト分書き込む
                        file.WriteBytes(data, 0, size);
                    }
                }
            }

            // 作成したファイルからGUIDを読み込む
            string useGuidValue;
            // Set so that a read failure in ReadOpeLogGuid returns an empty string instead of
            // calling CreateFile again, which would make the two methods call each other in turn.
            isReadingBack = true;
            try
            {
                useGuidValue = ReadOpeLogGuid();
            }
            finally
            {
                // Reset in finally so that a throw during the read-back does not leave later calls
                // on this thread unable to rebuild the file.
                isReadingBack = false;
            }
            // Either the new GUID or an empty string when the newly written file could not be
            // read.
            return useGuidValue;
        }

        /// <summary>
        ///  シリアライズ。
        /// </summary>
        /// <param name="stream"></param>
        private static void Serialize(System.IO.Stream stream)
        {
            // Exceptions are swallowed, leaving whatever was written so far; CreateFile only sees
            // the result through the read-back.
            try
            {
                // Xmlの設定ファイルを作成する
                XmlWriterSettings writerSettings = new XmlWriterSettings();
                writerSettings.Indent = true;
                writerSettings.NewLineChars = Environment.NewLine;

                // XmlWriterを生成する
                System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(stream, writerSettings);

                // XMLの属性として（vresion='1.0'、encoding='UTF-8'　が記述される。
                writer.WriteStartDocument();

                // 要素を書き込む
                Serialize(writer);

                // XMLファイルを書き出す。
                writer.WriteEndDocument();

                // Flush pushes the buffered XML into the MemoryStream before CreateFile copies it
                // with ToArray.
                writer.Flush();
                writer.Close();
            }
            catch
            {
                // 握りつぶす。
            }
        }

        /// <summary>
        /// シリアライズ。
        /// </summary>
        /// <param name="writer"></param>
        private static void Serialize(System.Xml.XmlWriter writer)
        {
            // OpeLog要素を書き込む
            writer.WriteStartElement("OpeLog");

            //TerminalInfo要素を作る
            writer.WriteStartElement("TerminalInfo");

            //UUID要素を作る
            writer.WriteStartElement("UUID");

            //Guidを作る
            writer.WriteElementString("Guid", Guid.NewGuid().ToString());
            // Three end calls close UUID, TerminalInfo and OpeLog, because WriteElementString
            // already closed Guid. Guid.ToString gives the lowercase hyphenated 8-4-4-4-12 form
            // that ReadOpeLogGuid accepts.
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }

}
