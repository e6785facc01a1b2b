/*
 * Base for small data files stored as encrypted XML. A derived type supplies Serialize and
 * Deserialize. SaveFile encrypts the XML with Rijndael into memory, optionally prefixes random
 * filler so the file reaches minimumFileSize, writes it to a hidden file and sets fixed
 * timestamps. OpenFile reverses this: ReadDummyBytes skips the filler, the rest is decrypted, and
 * each element accepted by the caller's predicate goes to a new instance's Deserialize. The
 * filler, a four-byte count followed by that many random bytes, is expected only when the file is
 * exactly minimumFileSize long.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using Obtato.YmCommon.Win32;

namespace Obtato.YmCommon.BizLogic.IO
{
    /// <summary>
    /// 暗号化したXMLファイルを扱う機能を提供します。
    /// </summary>
    internal abstract class CryptFile
    {
        /// <summary>
        /// Applied to the creation, access and write times after every save, so each saved file
        /// shows the same timestamps whenever it was written.
        /// </summary>
        private static readonly DateTime FixedFileDate = new DateTime(2009, 1, 1);
        /// <summary>
        /// Chunk size for file reads and writes and for the filler buffer; it does not limit the
        /// file size.
        /// </summary>
        private const int FileBufferSize = 1024;
        /// <summary>
        /// Zero, from the parameterless constructor, turns off filler on both write and read;
        /// ComIDFile sets it to 1024.
        /// </summary>
        private int minimumFileSize;

        /// <summary>
        /// シリアル化します。
        /// </summary>
        /// <param name="writer"></param>
        protected abstract void Serialize(XmlWriter writer);

        /// <summary>
        /// 逆シリアル化します。
        /// </summary>
        /// <param name="reader"></param>
        protected abstract void Deserialize(XmlReader reader);

        /// <summary>
        /// 最小サイズを指定せずに作成します。
        /// </summary>
        protected CryptFile()
        {
        }

        /// <summary>
        /// 最小サイズを指定して作成します。
        /// </summary>
        /// <param name="minimumFileSize">最小サイズ</param>
        protected CryptFile(int minimumFileSize)
        {
            this.minimumFileSize = minimumFileSize;
        }

        /// <summary>
        /// 指定のパスに、指定のファイルを保存します。
        /// 暗号化して保存します。
        /// </summary>
        /// <typeparam name="T">CryptFile型を継承している型</typeparam>
        /// <param name="path">ファイルを保存するパス</param>
        /// <param name="cryptFile">ファイルのデータ型</param>
        /// <param name="key">暗号化する鍵</param>
        /// <param name="iv">暗号化に利用する初期化ベクトル</param>
        protected static void SaveFile<T>(string path, T cryptFile, byte[] key, byte[] iv)
            where T : CryptFile
        {
            using (NativeFileStream file = NativeFileStream.Open(path, AccessMode.Read | AccessMode.Write, Win32.FileAttributes.Hidden))
            {
                using (MemoryStream memory = new MemoryStream())
                {
                    // メモリストリームを作成し、データを暗号化して書き込む
                    Serialize(memory, cryptFile, key, iv);

                    // ストリームからバイナリを取り出す
                    byte[] data = memory.ToArray();

                    // 暗号文が最低サイズと同じ長さの場合、1ブロック分長くして作り直す
                    if (cryptFile.minimumFileSize > 0 && data.Length == cryptFile.minimumFileSize)
                    {
                        // If the ciphertext alone were exactly minimumFileSize long, no filler
                        // would be written, yet the reader would still take the first four bytes
                        // as a filler count. One extra block of spaces makes the ciphertext a
                        // block longer, for example 1040 bytes instead of 1024 with a 16-byte
                        // block, so the reader skips filler handling.
                        using (MemoryStream extra = new MemoryStream())
                        {
                            Serialize(extra, cryptFile, key, iv, true);
                            data = extra.ToArray();
                        }
                    }

                    memory.Close();

                    // ファイルに書き込む
                    int size = 0;
                    // Any filler must come first, because ReadDummyBytes reads the count from the
                    // start of the file.
                    file.SetPosition(0, MoveMethod.Begin);

                    //ダミーを先頭に書き込む
                    cryptFile.WriteDummyBytes(file, data.Length);

                    for (int writedSize = 0; writedSize < data.Length; writedSize += size)
                    {
                        // Writes at most FileBufferSize bytes per step while advancing the source
                        // offset, so 1300 bytes go out as 1024 and then 276.
                        size = data.Length - writedSize > FileBufferSize ? FileBufferSize : data.Length - writedSize;
                        file.WriteBytes(data, writedSize, size);
                    }
                }
            }

            // ファイル作成日を仕様にあわせて変更しておく
            try
            {
                // Timestamp failures are ignored; the data has already been written and the file
                // closed.
                FileInfo file = new FileInfo(path);
                file.CreationTime = FixedFileDate;
                file.LastAccessTime = FixedFileDate;
                file.LastWriteTime = FixedFileDate;
            }
            catch
            { }
        }

        /// <summary>
        /// 指定のパス上のファイルを開きます。
        /// 復号化して読み込みます。
        /// </summary>
        /// <typeparam name="T">CryptFile型を継承している型</typeparam>
        /// <param name="path">ファイルのパス</param>
        /// <param name="elementCheckPredicate">読み込む要素の条件</param>
        /// <param name="key">復号化する鍵</param>
        /// <param name="iv">復号化に使用した初期化ベクトル</param>
        /// <returns>CryptFileを継承した型のインスタンス</returns>
        protected static T OpenFile<T>(string path, Func<XmlReader, bool> elementCheckPredicate, byte[] key, byte[] iv)
            where T : CryptFile, new()
        {
            // This first instance exists only so ReadDummyBytes can see the minimumFileSize that
            // T's constructor sets; the deserialised result replaces it.
            T result = new T();
            using (NativeFileStream file = NativeFileStream.Open(path, AccessMode.Read, Win32.FileAttributes.Hidden))
            {
                //ファイルからバイナリを読み込む

                using (MemoryStream memory = new MemoryStream())
                {
                    int dataInfoSize = result.ReadDummyBytes(file);

                    // The bytes after the filler are all ciphertext; a 1024-byte file with 224
                    // filler bytes leaves 800.
                    int fileSize = (int)file.GetFileSize() - dataInfoSize;
                    byte[] data = new byte[FileBufferSize];
                    int size = 0;
                    for (int readSize = 0; readSize < fileSize; readSize += size)
                    {
                        size = fileSize - readSize > FileBufferSize ? FileBufferSize : fileSize - readSize;
                        file.ReadBytes(data, 0, size);
                        memory.Write(data, 0, size);
                    }
                    // Rewinds so the CryptoStream reads the collected ciphertext from the start.
                    memory.Seek(0, SeekOrigin.Begin);

                    // 復号化してデータを読み込む

                    result = Deserialize<T>(memory, elementCheckPredicate, key, iv);

                    memory.Close();
                }
            }

            return result;
        }

        private static void Serialize<T>(Stream stream, T cryptFile, byte[] key, byte[] iv)
            where T : CryptFile
        {
            Serialize(stream, cryptFile, key, iv, false);
        }

        private static void Serialize<T>(Stream stream, T cryptFile, byte[] key, byte[] iv, bool extraBlock)
            where T : CryptFile
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.NewLineChars = Environment.NewLine;

            using (ICryptoTransform encryptor = (new RijndaelManaged()).CreateEncryptor(key, iv))
            {
                using (CryptoStream crstream = new CryptoStream(stream, encryptor, CryptoStreamMode.Write))
                {
                    // XmlWriterSettings.CloseOutput is left at false, so closing the writer keeps
                    // crstream open for the extra block below.
                    XmlWriter writer = XmlWriter.Create(crstream, settings);
                    writer.WriteStartDocument();
                    cryptFile.Serialize(writer);
                    writer.WriteEndDocument();
                    writer.Flush();
                    writer.Close();
                    if (extraBlock)
                    {
                        // InputBlockSize spaces add exactly one cipher block. They follow the end
                        // of the XML and are skipped as whitespace when read back.
                        byte[] spaces = Enumerable.Repeat((byte)' ', encryptor.InputBlockSize).ToArray();
                        crstream.Write(spaces, 0, spaces.Length);
                    }
                }
            }
        }

        private static T Deserialize<T>(Stream stream, Func<XmlReader, bool> elementCheckPredicate, byte[] key, byte[] iv)
            where T : CryptFile, new()
        {
            // Stays default, which is null, when no node satisfies the predicate, and OpenFile
            // then returns that.
            T result = default(T);

            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            settings.IgnoreWhitespace = true;

            using (ICryptoTransform decryptor = (new RijndaelManaged()).CreateDecryptor(key, iv))
            {
                using (CryptoStream crstream = new CryptoStream(stream, decryptor, CryptoStreamMode.Read))
                {
                    XmlReader reader = XmlReader.Create(crstream, settings);
                    while (reader.Read())
                    {
                        // Each match creates a new instance, so when several elements match, only
                        // the last one is returned.
                        if (elementCheckPredicate(reader))
                        {
                            result = new T();
                            result.Deserialize(reader);
                        }
                    }

                    reader.Close();
                }
            }

            return result;
        }


        //ファイルの頭に最低バイト数となるようにダミーを入れ、ファイルを作成
        private void WriteDummyBytes(NativeFileStream file, int dataSize)
        {
            //未設定であれば何もしない
            if (minimumFileSize <= 0) return;

            //ダミーのサイズ
            int dummySize = minimumFileSize - dataSize;

            //ダミーサイズを示すIntのByte列
            byte[] dummySizeBytes = BitConverter.GetBytes(dummySize);

            //最終的に、ダミーの中のサイズ情報分を除いた、詰めるランダムの量
            dummySizeBytes = BitConverter.GetBytes(dummySize - dummySizeBytes.Length);

            //サイズ情報を書き込めない場合、ダミーによる最小バイト化は行わない
            if (dummySize < dummySizeBytes.Length) return;

            // With minimumFileSize 1024 and 800 bytes of ciphertext, dummySize is 224 and the
            // stored count is 220. Four count bytes plus 220 random bytes give a 1024-byte file.
            // Ciphertext of 1021 to 1023 bytes leaves fewer than four bytes, and longer ciphertext
            // gives a negative dummySize; in both cases no filler is written.
            byte[] dummy = new byte[FileBufferSize];
            int size = 0;
            // The random bytes only take up space; the reader skips them by the stored count.
            Random rand    = new Random(DateTime.Now.Millisecond * DateTime.Now.Second);
            for (int writedSize = 0; writedSize < dummySize; writedSize += size)
            {
                rand.NextBytes(dummy);

                //先頭調整
                if (writedSize == 0)
                {
                    //先頭にダミーのサイズ情報をコピー
                    Buffer.BlockCopy(dummySizeBytes, 0, dummy, 0, dummySizeBytes.Length);
                }


                //最終回の場合、残りのサイズ分だけ書き込む
                size = dummySize - writedSize > FileBufferSize ? FileBufferSize : dummySize - writedSize;
                file.WriteBytes(dummy, 0, size);
            }
        }

        /// <summary>
        /// Returns how many leading bytes come before the ciphertext and leaves the file position
        /// just past them.
        /// </summary>
        private int ReadDummyBytes(NativeFileStream file)
        {
            //未設定であれば何もしない
            if (minimumFileSize <= 0) return 0;

            //ファイルサイズが最低サイズと異なる場合、何もしない
            if (file.GetFileSize() != minimumFileSize) return 0;

            int sizeInfo = 0;
            byte[] dummySizeBytes = BitConverter.GetBytes(sizeInfo);
            // Reads the four-byte count written by WriteDummyBytes, using the same BitConverter
            // byte order.
            file.ReadBytes(dummySizeBytes, 0, dummySizeBytes.Length);

            //byte配列からint型の変数sizeInfoに格納
            sizeInfo = BitConverter.ToInt32(dummySizeBytes, 0);
            // Skips the random part; with a stored count of 220 this moves 220 bytes forward, and
            // the method returns 224.
            file.SetPosition(sizeInfo, MoveMethod.Current);

            //ダミー全体のバイト数
            return sizeInfo + dummySizeBytes.Length;
        }
    }
}
