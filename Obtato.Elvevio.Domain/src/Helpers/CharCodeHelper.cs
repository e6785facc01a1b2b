/*
 * Guesses the text encoding of a byte array by trying rules in a fixed order: byte-order marks for
 * UTF-32 and UTF-16, JIS escape sequences, pure 7-bit ASCII, and finally three scanners that test
 * the array as Shift_JIS, EUC-JP and UTF-8. When exactly one scanner accepts, its encoding wins.
 * Otherwise the byte counts the scanners recorded for multibyte sequences decide, and a draw or no
 * match gives null. IsUTF8 and IsShiftJIS call GetCode and compare its result with Encoding.ASCII
 * and with the UTF-8 or code page 932 encoding. The class keeps no state, so calls can come in any
 * order.
 */
using System.Text;

namespace Obtato.Elvevio.Domain.Helpers
{
    /// <summary>
    /// 文字コードをチェックして文字コードEncodingを返すメソッドを持つクラス
    /// </summary>
    public static class CharCodeHelper
    {
        /// <summary>
        /// 引数バイト列がUTF8かどうかチェックし、結果をboolで返す
        /// </summary>
        public static bool IsUTF8(byte[] bytes)
        {
            // A null from GetCode fails both comparisons, so input that cannot be classified
            // yields false rather than an exception.
            Encoding code = GetCode(bytes);
            return (code == Encoding.ASCII || code == Encoding.UTF8);
        }

        /// <summary>
        /// 引数バイト列がシフトJISかどうかチェックし、結果をboolで返す
        /// </summary>
        public static bool IsShiftJIS(byte[] bytes)
        {
            Encoding code = GetCode(bytes);
            // Code page 932 is the encoding GetCode itself returns for Shift_JIS, so this
            // comparison matches its Shift_JIS outcomes.
            return (code == Encoding.ASCII || code == Encoding.GetEncoding(932));
        }

        /// <summary>
        /// 渡されたバイト列の文字コードを調べて返す
        /// </summary>
        /// <param name="bs">文字コードを調べたいバイト列</param>
        /// <returns>適合するEncoding、どれにも該当しない場合はnull</returns>
        public static Encoding GetCode(byte[] bs)
        {
            // BOM
            if (bs.Length >= 4 && bs[0] == 0xff && bs[1] == 0xfe && bs[2] == 0x00 && bs[3] == 0x00)
            {
                // UTF-32LE(符号付き)
                return Encoding.GetEncoding(12000);
            }
            if (bs.Length >= 4 && bs[0] == 0x00 && bs[1] == 0x00 && bs[2] == 0xfe && bs[3] == 0xff)
            {
                // UTF-32BE(符号付き)
                return Encoding.GetEncoding(12001);
            }
            // The UTF-32 checks must come first: FF FE 00 00 also begins with FF FE, so testing
            // UTF-16LE first would misreport a UTF-32LE mark.
            if (bs.Length >= 2 && bs[0] == 0xff && bs[1] == 0xfe)
            {
                // UTF-16LE(符号付き)
                return Encoding.GetEncoding(1200);
            }
            // A UTF-8 BOM is not caught among these marks; it is recognised later inside the UTF-8
            // scanner.
            if (bs.Length >= 2 && bs[0] == 0xfe && bs[1] == 0xff)
            {
                // UTF-16BE(符号付き)
                return Encoding.GetEncoding(1201);
            }


            // JIS
            if (IsJis(bs))
            {
                // JIS is tested before ASCII because JIS text is itself all 7-bit and would
                // otherwise be reported as plain ASCII.
                return Encoding.GetEncoding(50220);
            }

            // ASCII
            if (IsAscii(bs))
            {
                // US-ASCII
                return Encoding.GetEncoding(20127);
            }

            // These counters start at zero, and each scanner adds the bytes it consumed in
            // multibyte sequences, including bytes counted before that scan later fails.
            int sjisCount = 0;
            int eucCount = 0;
            int utf8Count = 0;
            bool bomFlag = false;
            // All three scanners run over the whole array independently, so the same bytes can be
            // valid in more than one encoding at once.
            bool is_utf8 = IsUTF8(bs, ref utf8Count, ref bomFlag);
            bool is_sjis = IsSJIS(bs, ref sjisCount);
            bool is_euc = IsEUC(bs, ref eucCount);


            // シフトJIS
            if (!is_utf8 && is_sjis && !is_euc)
            {
                // shift_jis
                return Encoding.GetEncoding(932);
            }
            // EUC
            else if (!is_utf8 && !is_sjis && is_euc)
            {
                // EUC-JP
                return Encoding.GetEncoding(51932);
            }
            // UTF-8
            else if (is_utf8 && !is_sjis && !is_euc)
            {
                // UTF-8
                return Encoding.UTF8;
            }

            // Reached when several scanners accept, or when none does; with none, this test fails
            // and null follows.
            if (is_utf8 || is_sjis || is_euc)
            {
                // Each branch needs a strict lead, so equal top counts fall through to null.
                // Example: A4 A2 passes the Shift_JIS scan as two single-byte characters with
                // count 0 and the EUC scan as one pair with count 2, while UTF-8 rejects it, so
                // EUC-JP wins 2 to 0.
                if (eucCount > sjisCount && eucCount > utf8Count)
                {
                    // EUC
                    return Encoding.GetEncoding(51932);
                }
                else if (sjisCount > eucCount && sjisCount > utf8Count)
                {
                    // シフトJIS
                    return Encoding.GetEncoding(932);
                }
                else if (utf8Count > eucCount && utf8Count > sjisCount)
                {
                    // UTF-8
                    return Encoding.UTF8;
                }
            }

            // Callers must handle this null, which means neither a marker nor a leading count
            // decided.
            return null;
        }

        /// <summary>
        /// JISかどうか確認し、bool値で返す
        /// </summary>
        private static bool IsJis(byte[] bs)
        {
            int len = bs.Length;

            for (int i = 0; i < len; i++)
            {
                byte b1 = bs[i];
                // JISはASCIIコードしか使わないので、ASCII範囲外のコードがあった場合JISではない
                if (b1 > 0x7F)
                {
                    // A byte above 0x7F ends the scan with false, but only when no escape sequence
                    // was found earlier, because a match returns true at once.
                    return false;
                }

                // JIS漢字
                if (i < len - 2)
                {
                    // The bound i < len - 2 guarantees bs[i + 2] exists; a three-byte escape
                    // ending on the last byte is still seen.
                    byte b2 = bs[i + 1];
                    byte b3 = bs[i + 2];

                    if (b1 == 0x1B && b2 == 0x28 && b3 == 0x42)
                    {
                        // ESC ( B
                        return true;
                    }
                    else if (b1 == 0x1B && b2 == 0x28 && b3 == 0x4A)
                    {
                        // ESC ( J
                        return true;
                    }
                    else if (b1 == 0x1B && b2 == 0x28 && b3 == 0x49)
                    {
                        // ESC ( I
                        return true;
                    }
                    else if (b1 == 0x1B && b2 == 0x24 && b3 == 0x40)
                    {
                        // ESC $ @
                        return true;
                    }
                    else if (b1 == 0x1B && b2 == 0x24 && b3 == 0x42)
                    {
                        // ESC $ B
                        return true;
                    }
                }
                // Each longer pattern has its own bound, so near the end of the array only the
                // shorter patterns are tested.
                if (i < len - 3)
                {
                    byte b2 = bs[i + 1];
                    byte b3 = bs[i + 2];
                    byte b4 = bs[i + 3];

                    if (b1 == 0x1B && b2 == 0x24 && b3 == 0x28 && b4 == 0x44)
                    {
                        // ESC $ ( D
                        return true;
                    }
                }
                if (i < len - 5)
                {
                    byte b2 = bs[i + 1];
                    byte b3 = bs[i + 2];
                    byte b4 = bs[i + 3];
                    byte b5 = bs[i + 4];
                    byte b6 = bs[i + 5];

                    if (b1 == 0x1B && b2 == 0x26 && b3 == 0x40 && b4 == 0x1B && b5 == 0x24 && b6 == 0x42)
                    {
                        // ESC & @ ESC $ B
                        return true;
                    }
                }
            }

            // An all-7-bit array with none of the listed escape sequences is not JIS and falls
            // through to the ASCII check.
            return false;
        }

        /// <summary>
        /// アスキーかどうか確認し、bool値で返す
        /// </summary>
        private static bool IsAscii(byte[] bs)
        {
            int len = bs.Length;

            for (int i = 0; i < len; i++)
            {
                byte b = bs[i];

                // Only a byte above 0x7F can fail this test; an empty array passes, so GetCode
                // reports US-ASCII for zero bytes.
                if (b < 0x00 || b > 0x7F)
                {
                    return false;
                }
            }

            // ASCII
            return true;
        }

        /// <summary>
        /// シフトJISかどうか確認し、bool値で返す
        /// </summary>
        private static bool IsSJIS(byte[] bs, ref int sjis)
        {
            int len = bs.Length;

            for (int i = 0; i < len; i++)
            {
                // Shift_JISの1バイト目は 0x00～0x7F、0xA1～0xDF 以外あり得ない。
                byte b1 = bs[i];
                // Bytes up to 0x7F pass as single-byte characters and add nothing to the count.
                if (b1 < 0x00 || b1 > 0x7F)
                {
                    // Bytes 0xA1-0xDF are also single-byte and pass uncounted; any other high byte
                    // must start a two-byte pair.
                    if (b1 < 0xA1 || b1 > 0xDF)
                    {
                        // 1～3バイト文字
                        if (i < len - 1)
                        {
                            // Shift_JISの2バイト目は 0x40～0x7E、0x80～0xFC 以外あり得ない。
                            byte b2 = bs[i + 1];
                            // A lead in 0x81-0x9F or 0xE0-0xFC followed by a trail in 0x40-0x7E or
                            // 0x80-0xFC is one pair: the index skips the trail and the count grows
                            // by 2. Example: 82 A0 is accepted as one pair.
                            if ((b1 >= 0x81 && b1 <= 0x9F) || (b1 >= 0xE0 && b1 <= 0xFC))
                            {
                                if ((b2 >= 0x40 && b2 <= 0x7E) || (b2 >= 0x80 && b2 <= 0xFC))
                                {
                                    i++;
                                    sjis = sjis + 2;
                                    continue;
                                }
                            }
                        }
                        // Any other high byte, or a lead byte in the last position with no trail,
                        // rejects the whole array, while the count keeps what was added before.
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// EUCかどうか確認し、bool値で返す
        /// </summary>
        private static bool IsEUC(byte[] bs, ref int euc)
        {
            int len = bs.Length;

            for (int i = 0; i < len;i++)
            {
                // 1バイト目のObyte以下は1バイト文字
                byte b1 = bs[i];
                if (b1 < 0x00 || b1 > 0x7F)
                {
                    // 2～3バイト文字
                    if (i < len - 1)
                    {
                        // 2バイト文字のとき 1バイト目 0xA1～0xFE 、2バイト目 0xA1 ～ 0xFE
                        byte b2 = bs[i + 1];
                        // A pair with both bytes in 0xA1-0xFE, or 0x8E followed by 0xA1-0xDF,
                        // counts 2 and skips the second byte.
                        if (b1 >= 0xA1 && b1 <= 0xFE && b2 >= 0xA1 && b2 <= 0xFE)
                        {
                            i++;
                            euc = euc + 2;
                            continue;
                        }
                        else if (b1 == 0x8E && b2 >= 0xA1 && b2 <= 0xDF)
                        {
                            i++;
                            euc = euc + 2;
                            continue;
                        }
                    }
                    // 3バイト文字のとき 1バイト目 0x8F 、2バイト目 0xA1 ～ 0xFE、3バイト目 0xA1 ～ 0xFE
                    if (i < len - 2)
                    {
                        byte b2 = bs[i + 1];
                        byte b3 = bs[i + 2];
                        // 0x8F followed by two bytes in 0xA1-0xFE is a three-byte character,
                        // counting 3 and skipping two bytes.
                        if (b1 == 0x8F && b2 >= 0xA1 && b2 <= 0xFE && b3 >= 0xA1 && b3 <= 0xFE)
                        {
                            i += 2;
                            euc = euc + 3;
                            continue;
                        }
                    }
                    // A high byte that starts none of these forms, including one too close to the
                    // end, rejects the array.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// UTF-8かどうか確認し、bool値で返す
        /// </summary>
        private static bool IsUTF8(byte[] bs,ref int utf8, ref bool bomFlag)
        {
            int len = bs.Length;

            for (int i = 0; i < len; i++)
            {
                // 1バイトは00-7F
                byte b = bs[i];
                if (b < 0x00 || b > 0x7F)
                {
                    if (i < len - 1)
                    {
                        // 2バイト文字は、1byte目が11000000-11011111、2byte目が10000000-10111111
                        byte waitsBytes = bs[i + 1];
                        // A lead in 0xC0-0xDF followed by one continuation byte in 0x80-0xBF is a
                        // two-byte character counting 2.
                        if (b >= 0xC0 && b <= 0xDF && waitsBytes >= 0x80 && waitsBytes <= 0xBF)
                        {
                            i++;
                            utf8 = utf8 + 2;
                            continue;
                        }
                    }
                    if (i < len - 2)
                    {
                        byte waitsBytes = bs[i + 1];
                        byte nextBytes = bs[i + 2];
                        // ヘッダにBOMが入っている場合のチェック
                        if (b == 0xEF && waitsBytes == 0xBB && nextBytes == 0xBF)
                        {
                            // EF BB BF would also match the three-byte rule below, so it is tested
                            // first to raise bomFlag; it still counts 3.
                            bomFlag = true;
                            i = i + 2;
                            utf8 = utf8 + 3;
                            continue;
                        }

                        // 3バイト文字は、1byte目が11100000-11101111、2byte目と3byte目が10000000-10111111
                        if (b >= 0xE0 && b <= 0xEF && waitsBytes >= 0x80 && waitsBytes <= 0xBF && nextBytes >= 0x80 && nextBytes <= 0xBF)
                        {
                            // A lead in 0xE0-0xEF with two continuation bytes is a three-byte
                            // character, skipping two bytes and counting 3.
                            i = i + 2;
                            utf8 = utf8 + 3;
                            continue;
                        }
                    }
                    if (i < len - 3)
                    {
                        byte waitsBytes = bs[i + 1];
                        byte nextBytes = bs[i + 2];
                        byte last = bs[i + 3];
                        // 4バイト文字は、1byte目が11110000-11110111、2byte目から4byte目が10000000-10111111
                        if (b >= 0xF0 && b <= 0xF7 && waitsBytes >= 0x80 && waitsBytes <= 0xBF && nextBytes >= 0x80 && nextBytes <= 0xBF && last >= 0x80 && last <= 0xBF)
                        {
                            // A lead in 0xF0-0xF7 with three continuation bytes is a four-byte
                            // character, skipping three bytes and counting 4.
                            i = i + 3;
                            utf8 = utf8 + 4;
                            continue;
                        }
                    }
                    // A high byte that matches no form, or a sequence cut short by the end of the
                    // array, rejects the array.
                    return false;
                }
            }
            return true;
        }
    }
}
