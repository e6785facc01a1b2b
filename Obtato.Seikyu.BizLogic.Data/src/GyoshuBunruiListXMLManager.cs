/*
 * Loads the Gyoshu XML into memory through GyoshuBunruiListXMLSerializer, then answers list and
 * name lookups from it. LoadXML must run first; until a load succeeds every lookup returns an
 * empty list or string.Empty instead of throwing.
 */
using System.Collections.Generic;

namespace Obtato.Seikyu.BizLogic.Data
{
    public class GyoshuBunruiListXMLManager
    {
        private Gyoshu _gyoshu;

        public void LoadXML(string xmlFilePath = null)
        {
            // Cleared first so a failed load leaves no earlier data behind; the exception
            // propagates and later lookups see null.
            _gyoshu = null;
            _gyoshu = GyoshuBunruiListXMLSerializer.Load(xmlFilePath);
        }

        /// <summary>
        /// 業種設定の大分類一覧を取得する（産業分類が選択不可のデータは除外される）
        /// </summary>
        /// <returns></returns>
        public List<GyoshuItem> GetGyoshuDaiBunruiList()
        {
            var result = new List<GyoshuItem>();
            result.Clear();

            if (_gyoshu == null)
            {
                return result;
            }

            // Items keep the order of the elements in the XML file.
            foreach (var daiBunrui in _gyoshu.DaiBunrui)
            {
                // visibleを使わない為、ここでフィルター
                if (daiBunrui.code != null)
                {
                    var gyoshuItem = new GyoshuItem()
                    {
                        Name = daiBunrui.name,
                        Code = daiBunrui.code
                    };

                    result.Add(gyoshuItem);
                }
            }

            return result;
        }

        /// <summary>
        /// 業種設定の中分類一覧を取得する（産業分類が選択不可のデータは除外される）
        /// </summary>
        /// <returns></returns>
        public List<GyoshuItem> GetGyoshuChuBunruiList(string daiBunruiCode)
        {
            var result = new List<GyoshuItem>();
            result.Clear();

            if (_gyoshu == null)
            {
                return result;
            }

            // Array.Find returns the first DaiBunrui whose code equals the argument, so with
            // duplicate codes only the first one's ChuBunrui entries are listed.
            var target = System.Array.Find(_gyoshu.DaiBunrui, x => x.code == daiBunruiCode);

            if (target == null)
            {
                return result;
            }

            // Unlike the DaiBunrui list, nothing is filtered here; a ChuBunrui without a code
            // yields an item whose Code is null.
            foreach (var chuBunrui in target.ChuBunrui)
            {
                var gyoshuItem = new GyoshuItem()
                {
                    Name = chuBunrui.name,
                    Code = chuBunrui.code
                };

                result.Add(gyoshuItem);
            }

            return result;
        }

        /// <summary>
        /// 大分類番号から、大分類の文字列を取得する
        /// </summary>
        /// <param name="daiBunruiCode"></param>
        /// <returns></returns>
        public string GetDaiBunruiName(string daiBunruiCode)
        {
            if (_gyoshu == null)
            {
                return string.Empty;
            }

            // Not-loaded data and unknown codes both give string.Empty, so callers cannot tell
            // them apart; a null argument matches the first entry that has no code attribute.
            var target = System.Array.Find(_gyoshu.DaiBunrui, x => x.code == daiBunruiCode);

            if (target == null)
            {
                return string.Empty;
            }

            return target.name;
        }

        /// <summary>
        ///  中分類番号から、中分類の文字列を取得する
        /// </summary>
        /// <param name="daiBunruiCode"></param>
        /// <param name="chuBunruiCode"></param>
        /// <returns></returns>
        public string GetChuBunruiName(string daiBunruiCode, string chuBunruiCode)
        {
            if (_gyoshu == null)
            {
                return string.Empty;
            }

            var target = System.Array.Find(_gyoshu.DaiBunrui, x => x.code == daiBunruiCode);

            if (target == null)
            {
                return string.Empty;
            }

            // Both levels must match: the ChuBunrui code is searched only inside the first
            // DaiBunrui with the given code.
            var target2 = System.Array.Find(target.ChuBunrui, x => x.code == chuBunruiCode);
            if (target2 == null)
            {
                return string.Empty;
            }

            return target2.name;
        }
    }
}
