/*
 * Looks up an address for a postal code through the zip-search wrapper. Initialize reads the
 * dictionary folder from the "ZipDic" registry service and passes it to the wrapper's Initialize.
 * TryGetAddress then runs a search on the same wrapper and reads its current result set. When the
 * search returns a single result, its prefecture, city and town are joined. When it returns
 * several, all of them are collected and sorted in AddressInfo order, and the first one is used.
 */
using System;
using System.Collections.Generic;
using Slf;
using Unity;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// 郵便番号辞書検索のサービスクラス
    /// </summary>
    public class ZipService : IZipService
    {
        /// <summary>
        /// 郵便番号辞書検索ラッパー
        /// </summary>
        [Dependency]
        public IZipSearchControllerClassWrapper ZipSearchControllerClassWrapper { get; set; }

        /// <summary>
        /// レジストリサービス
        /// </summary>
        [Dependency("ZipDic")]
        public IRegistoryService ZipRegistoryService { get; set; }

        /// <summary>
        /// ロガー
        /// </summary>
        [Dependency]
        public ILogger Logger { get; set; }

        /// <summary>
        /// 検索開始処理
        /// </summary>
        public void Initialize()
        {
            // The path is read outside the try, so a registry failure propagates. Only errors from
            // the wrapper's Initialize are logged and swallowed, and Initialize then returns
            // normally.
            string zipDicPath = ReadZipDicPath();

            try
            {
                ZipSearchControllerClassWrapper.Initialize(zipDicPath);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "郵便番号辞書がありません。");
            }
        }

        /// <summary>
        /// 住所の取得
        /// </summary>
        /// <param name="zipCode">検索したい郵便番号</param>
        /// <param name="address">検索結果の住所</param>
        /// <returns></returns>
        public bool TryGetAddress(string zipCode, out string address)
        {
            // The wrapper skips an empty code and keeps the previous results, so none are read.
            if (string.IsNullOrEmpty(zipCode))
            {
                address = string.Empty;
                return false;
            }

            try
            {
                ZipSearchControllerClassWrapper.Execute(zipCode);
            }
            catch(Exception ex)
            {
                // A search error is logged and reported as no address, the same as an empty
                // result.
                Logger.Error(ex, "郵便番号辞書の検索ができませんでした。");
                address = string.Empty;
                return false;
            }

            if (ZipSearchControllerClassWrapper.ResultsetCount == 0)
            {
                address = string.Empty;
                return false;
            }

            if (ZipSearchControllerClassWrapper.ResultsetCount == 1)
            {
                // Moving to result set 0 before reading makes the properties reflect that single
                // result.
                ZipSearchControllerClassWrapper.MoveResultset(0);
                address = ZipSearchControllerClassWrapper.State +                        ZipSearchControllerClassWrapper.City + ZipSearchControllerClassWrapper.Town;

                return true;
            }

            // With several results, the one that sorts first wins; for example, for codes 1000002
            // and 1000001 the address of 1000001 is returned.
            address = GetFirstAddress();
            return true;
        }

        /// <summary>
        /// 郵便番号辞書が保存されているフォルダパスを読み込む
        /// </summary>
        /// <returns></returns>
        private string  ReadZipDicPath()
        {
            var dicPath = string.Empty;
            // The initial empty string is overwritten through the out argument, so the path is
            // whatever TryReadString assigns, success or not; its bool result is discarded.
            ZipRegistoryService.TryReadString(RegistoryKey.ObtatoZip3DicPath, out dicPath);
            return dicPath;
        }

        /// <summary>
        /// 対象になった郵便番号の中から最初の１つの住所を返却
        /// </summary>
        /// <returns></returns>
        private string GetFirstAddress()
        {
            var addressInfoList = new List<AddressInfo>();

            // Each pass moves to set i before reading, because the four properties read whichever
            // set is current.
            for (int i = 0; i < ZipSearchControllerClassWrapper.ResultsetCount; i++)
            {
                ZipSearchControllerClassWrapper.MoveResultset(i);
                var addressInfo = new AddressInfo
                {
                    ZipCode = ZipSearchControllerClassWrapper.ZipCode,
                    State = ZipSearchControllerClassWrapper.State,
                    City = ZipSearchControllerClassWrapper.City,
                    Town = ZipSearchControllerClassWrapper.Town
                };
                addressInfoList.Add(addressInfo);
            }

            addressInfoList.Sort();
            
            return addressInfoList[0].State + addressInfoList[0].City + addressInfoList[0].Town;
        }
    }

    /// <summary>
    /// 郵便番号住所情報
    /// </summary>
    internal class AddressInfo : IComparable
    {
        public string ZipCode { get; set; }

        public string State { get; set; }

        public string City { get; set; }

        public string Town { get; set; }

        public int CompareTo(object obj)
        {
            // Comparing with anything that is not an AddressInfo, including null, throws
            // ArgumentException.
            if (!(obj is AddressInfo other))
                throw new ArgumentException(null, nameof(obj));

            // The first field that differs decides the order, checked as ZipCode, State, City and
            // then Town; for example, with equal codes and states, cities "A" and "B" put "A"
            // first.
            int c = ZipCode.CompareTo(other.ZipCode);
            if (c != 0)
                return c;

            c = State.CompareTo(other.State);
            if (c != 0)
                return c;

            c = City.CompareTo(other.City);
            if (c != 0)
                return c;

            return Town.CompareTo(other.Town);
        }
    }
}
