/*
 * Stores the computer ID, a date plus a number, in an encrypted XML file. ComID holds the two
 * values and their text forms. ComIDFile writes and reads them as a computer_id element with
 * com_id_num in hexadecimal and com_id_date as yyyy/MM/dd, and relies on CryptFile for encryption,
 * padding to MinimumFileSize and file access. Open loads an existing file and returns null when it
 * does not exist; Save writes the current ComID to the path fixed by the directory constructor or
 * by Open.
 */
using System;
using Obtato.YmCommon.BizLogic.IO;
using System.Xml;
using System.Globalization;
using System.IO;

namespace Obtato.YmCommon.BizLogic.Client
{
    internal class ComID
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="date"></param>
        /// <param name="number"></param>
        public ComID(DateTime date, uint number)
        {
            Date   = date;
            Number = number;
        }

        /// <summary>
        /// 日付。
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// 区別付ID。
        /// </summary>
        public uint Number { get; set; }

        /// <summary>
        /// その日付をString型に変換します
        /// </summary>
        /// <returns></returns>
        public string DateToString()
        {
            // InvariantCulture keeps the slash separators and the Gregorian year whatever the
            // user's regional settings are, matching what GetComIDDate parses back.
            string _date = Date.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
            return _date;
        }

        /// <summary>
        /// その区別付IDをString型に変換する
        /// </summary>
        /// <returns></returns>
        public string NumberToString()
        {
            // x5 gives lowercase hexadecimal padded to at least five digits. For example, 255
            // becomes "000ff", and 0xFFFFF, the largest number ClientInfo generates, becomes
            // "fffff".
            string _number = Number.ToString("x5");
            return _number;
        }
    }


    /// <summary>
    /// コンピュータIDファイルのアクセス機能を提供します。
    /// </summary>
    internal class ComIDFile : CryptFile
    {
        private const string FileName = "Com.dat";
        /// <summary>
        /// Passed to CryptFile, so encrypted data shorter than this is prefixed with random filler
        /// until the file reaches this size.
        /// </summary>
        private const int MinimumFileSize = 1024;      //1k以上に指定する
        /// <summary>
        /// Open and Save use the same key and iv; a file can only be read back with the pair it was
        /// written with.
        /// </summary>
        private static readonly byte[] key = new byte[] {
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
        };
        private static readonly byte[] iv = new byte[] {
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
        };
        /// <summary>
        /// Set by the directory constructor or by Open; Save writes to this path, so it must be set
        /// before saving.
        /// </summary>
        private string path;

        /// <summary>
        /// <see cref="ComIDFile"/>クラスのインスタンスを初期化します。
        /// </summary>
        public ComIDFile()
            : base(MinimumFileSize)
        {
        }


        /// <summary>
        /// 保存先のディレクトリを指定して、<see cref="ComIDFile"/>クラスのインスタンスを作成します。
        /// </summary>
        /// <param name="directory">保存先のディレクトリ</param>
        public ComIDFile(string directory)
            : this()
        {
            path = Path.Combine(directory, FileName);
        }

        /// <summary>
        /// コンピュータID
        /// </summary>
        public ComID ComID { get; set; }

        /// <summary>
        /// コンピュータIDファイルを作成します。
        /// </summary>
        /// <param name="writer"></param>
        protected override void Serialize(XmlWriter writer)
        {
            // computer_id要素
            writer.WriteStartElement("computer_id");

            // com_id_num要素
            writer.WriteElementString("com_id_num", this.ComID.Number.ToString("x5"));

            // com_id_date要素  日時表記をInvariant形式で格納
            writer.WriteElementString("com_id_date", this.ComID.Date.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture));

            writer.WriteEndElement();
        }

        /// <summary>
        /// コンピュータIDファイルから読み込みを行います。
        /// </summary>
        /// <param name="reader"></param>
        protected override void Deserialize(XmlReader reader)
        {
            // Both values start unset so the check after the loop can tell whether each element
            // was seen.
            uint? num = null;
            DateTime? date = null;
            while (reader.Read())
            {
                // Stops at the closing computer_id tag, so nodes after the ID block are not read
                // into this object.
                if (reader.NodeType == XmlNodeType.EndElement && reader.LocalName == "computer_id")
                {
                    // computer要素の終了タグなら終了
                    break;
                }

                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "com_id_num")
                {
                    // com_id_num要素なら16進数で格納
                    string value = reader.ReadString();
                    // AllowHexSpecifier takes plain hex digits without a 0x prefix, so "000ff"
                    // parses to 255. Text that is not hex throws a FormatException out of
                    // Deserialize.
                    num = uint.Parse(value, NumberStyles.AllowHexSpecifier);
                }
                else if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "com_id_date")
                {
                    // com_id_date要素ならInvariant形式で格納
                    date = GetComIDDate(reader.ReadString());
                }
            }

            if (num != null && date != null)
            {
                this.ComID = new ComID(date.Value, num.Value);
            }
            else
            {
                // A computer_id element that lacks either child is treated as unreadable data.
                throw new XmlException();
            }
        }

        /// <summary>
        /// 逆シリアライズ用の述語。
        /// 指定の条件のxml要素を探す。
        /// </summary>
        /// <param name="reader"></param>
        /// <returns>引数のxml要素が、コンピュータIDファイルのルート要素ならtrue</returns>
        public static bool IsComIDElement(XmlReader reader)
        {
            // CryptFile's reader calls this on every node and starts Deserialize at each matching
            // start tag.
            return (reader.NodeType == XmlNodeType.Element && reader.LocalName == "computer_id");
        }

        /// <summary>
        /// 指定のフォルダからファイルを開きます。
        /// 暗号化したデータを復号化して読み込みます。
        /// </summary>
        /// <param name="directory">ファイルのある保存先のフォルダ</param>
        /// <returns>コンピュータIDファイルのインスタンス</returns>
        public static ComIDFile Open(string directory)
        {
            try
            {
                string path = System.IO.Path.Combine(directory, FileName);
                // OpenFile builds the object through the parameterless constructor, so path is not
                // set yet and is assigned below.
                ComIDFile file = CryptFile.OpenFile<ComIDFile>(path, IsComIDElement, key, iv);

                file.path = path;
                return file;
            }
            catch (FileNotFoundException)
            {
                // Only a missing file means "no ID yet". Decryption, XML and date errors propagate
                // to the caller, where ClientInfo logs them and rethrows.
                return null;
            }
        }

        /// <summary>
        /// コンピュータIDファイルを保存します。
        /// </summary>
        public void Save()
        {
            CryptFile.SaveFile(path, this, key, iv);
        }

        /// <summary>
        /// 日付の文字列から日付オブジェクトを取得します。
        /// </summary>
        /// <param name="dateStr">日付の文字列</param>
        /// <returns>日付オブジェクト</returns>
        private static DateTime GetComIDDate(string dateStr)
        {
            if (!string.IsNullOrEmpty(dateStr))
            {
                string[] values = dateStr.Split('/');
                // A year part shorter than four characters is read as a year of the current
                // Japanese era. Four or more characters go to DateTime.Parse.
                if (values[0].Length < 4)
                {
                    // 和暦の場合
                    int year = int.Parse(values[0]);
                    int month = int.Parse(values[1]);
                    int day = int.Parse(values[2]);
                    // With JapaneseCalendar, the year argument is an era year in the calendar's
                    // current era, not a Gregorian year. Text with fewer than three
                    // slash-separated parts fails earlier with an index error.
                    DateTime date = new DateTime(year, month, day, new JapaneseCalendar());
                    return date;

                }
                else
                {
                    // 現在の表記の場合
                    DateTime date = DateTime.Parse(dateStr, CultureInfo.InvariantCulture);
                    return date;
                }
            }

            // Null or empty date text lands here, so Deserialize fails with ArgumentException
            // instead of building a ComID.
            throw new ArgumentException();
        }
    }
}
