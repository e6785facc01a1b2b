/*
 * Classifies command-line arguments into a StartupReason and, for product launches, a product
 * code. Checks run in a fixed order: data-open arguments first, then the product argument, then
 * the support-service, logon, service and silent switches. The first result other than None wins,
 * and empty or null arguments give None. Each argument is upper-cased before it is compared with
 * the resource values. HasProductCode is true only for a product launch whose code was resolved.
 */
using System;
using System.Linq;
using System.Windows;
using Obtato.MessageCenter.Client;
using ccd = Obtato.CommonApp.CCProxy.Communication;

namespace Obtato.MessageCenter.Client
{
	/// <summary>
	/// システム起動状態を解析したクラス
	/// </summary>
	internal class StartupState
	{
		#region コンストラクタ
		/// <summary>
		/// システム起動状態を解析して初期化する
		/// </summary>
		/// <param name="args">起動パラメータ</param>
		public StartupState(string[] args)
		{
			// ProductCode is set as a side effect of GetProductReason only; for every other reason
			// it stays null.
			this.Reason = this.GetReason(args);
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// システム起動理由
		/// </summary>
		public StartupReason Reason { get; private set; }

		/// <summary>
		/// 起動プロダクトコード
		/// </summary>
		public int? ProductCode { get; private set; }
		#endregion

		#region 解析メソッド
		/// <summary>
		/// 引数からシステム起動理由を特定する
		/// </summary>
		/// <param name="args">引数</param>
		/// <returns>システム起動理由</returns>
		private StartupReason GetReason(string[] args)
		{
			if (args == null || args.Length == 0)
			{
				return StartupReason.None;
			}

			//引数からデータオープンかどうかを判断する
			StartupReason resultReason = this.GetDataOpenReason(args);
			// A data-open argument takes precedence even when a product argument is also present.
			if (resultReason != StartupReason.None)
			{
				return resultReason;
			}

			//起動製品が判断できれば即終了
			resultReason = this.GetProductReason(args);
			if (resultReason != StartupReason.None)
			{
				return resultReason;
			}

			return this.GetOtherReason(args);
		}

		/// <summary>
		/// データオープンかどうかを判断する
		/// </summary>
		/// <param name="args">引数</param>
		/// <returns>システム起動理由</returns>
        private StartupReason GetDataOpenReason(string[] args)
        {
            // データオープン指定が無ければ終了。
            string dopn = args.ToList().Find((a) => { return (a.ToUpper() == ccd.Properties.Resources.BootParam_DataOpen); });
            if (string.IsNullOrEmpty(dopn) == true)
            {
                return StartupReason.None; // データオープンではない。
            }

            // データオープン指定 + 空白
            string root = string.Format(
                "{0} ",
                ccd.Properties.Resources.BootParam_DataOpen);

            // データオープンの派生を定義（派生パラメーターに一致したら、データオープンの各理由で返す）
            var container = new[]{
                // オンライン連携
                new{
                    // The derived resource is expected to begin with the data-open value plus a
                    // space; the remainder is matched as a separate argument. For example, a value
                    // "D SUB" with root "D " yields "SUB".
                    p=ccd.Properties.Resources.BootParam_DataOpen_OLRenkei.Substring(root.Length),
                    r=StartupReason.DataOpen_OLRenkei,
                },
                // ローカルデータ
                new {
                    p=ccd.Properties.Resources.BootParam_DataOpen_Local.Substring(root.Length),
                    r=StartupReason.DataOpen_Local,
                },
            };

            // The online variant is checked before the local one, so it wins if both are present.
            foreach (var kvp in container)
            {
                // 派生コードが見つからなかったら、次の派生へ。
                if (string.IsNullOrEmpty(args.ToList().Find((a) => { return a.ToUpper() == kvp.p; })) == true)
                {
                    continue;
                }
                // 派生コードが見つかったらその派生値を返す。
                return kvp.r;
            }

            // 派生理由のいずれにも該当しなければ、通常のデータオープン。
            return StartupReason.DataOpen;
        }

		/// <summary>
		/// 起動製品を識別する
		/// </summary>
		/// <param name="args">引数</param>
		/// <returns>システム起動理由</returns>
		private StartupReason GetProductReason(string[] args)
		{
			//Product構文以外で起動されれば抜ける
            string product_id_text = args.ToList().Find((a) => { return a.ToUpper().StartsWith(ccd.Properties.Resources.BootParam_Product_Root); });
            // The prefix test runs against the upper-cased argument, and Find returns the first
            // argument that has the prefix.
            if (string.IsNullOrEmpty(product_id_text))
            {
                return StartupReason.None;
            }

            // Resolves a parsed code against CodeTable. An exact entry is returned as is.
            // Otherwise the first entry that shares every digit but the last is returned;
            // otherwise null. Example: 1209 is not listed, 1209/10 is 120, and the first entry
            // with c/10 == 120 is 1206. For 3171 the result is 3172, because it is listed before
            // 3170, and 9999 gives null.
            Func<int, int?> ChooseProductId = (code) =>
            {
                if (CodeTable.ToList().Exists(c => c == code) == true)
                {
                    return CodeTable.ToList().Find(c => c == code);		//該当商品の商品IDがあればその値を返す
                }

                int id = CodeTable.ToList().FirstOrDefault(c => c / 10 == code / 10);
                // FirstOrDefault returns 0 when nothing matches, and CodeTable holds no 0, so 0
                // means no match.
                if (id != 0)
                {
                    return id;		//前方一致してたらその値を返す
                }

                return null;		//両方見つからなかったらnullを返す
            };

			//--product-コード -> コード
            product_id_text = product_id_text.Substring(ccd.Properties.Resources.BootParam_Product_Root.Length);

			int parsed;
			// A non-numeric suffix leaves ProductCode null, but the reason is still Product, so
			// HasProductCode returns false.
			this.ProductCode = !int.TryParse(product_id_text, out parsed) ? 
                null : 
                ChooseProductId(parsed);

			return StartupReason.Product;
		}

		/// <summary>
		/// それ以外の起動理由を識別する
		/// </summary>
		/// <param name="args">引数</param>
		/// <returns>システム起動理由</returns>
		private StartupReason GetOtherReason(string[] args)
		{
			// Precedence when several switches are present: support service, then logon, then
			// service, then silent.
			var container = new[]{
				new{
					p=ccd.Properties.Resources.BoorParam_SupportService,
					r=StartupReason.SupportService,
				},
				new{
					p=ccd.Properties.Resources.BootParam_Logon,
					r=StartupReason.Logon,
				},
				new{
					p=ccd.Properties.Resources.BoorParam_Service,
					r=StartupReason.Service,
				},
                new{
                    p=ccd.Properties.Resources.BootParam_Silent,
					r=StartupReason.Hidden,
                },
			};

			foreach (var kvp in container)
			{
                if (string.IsNullOrEmpty(args.ToList().Find((a) => { return a.ToUpper() == kvp.p; })) == true)
				{
					continue;
				}
				return kvp.r;
			}

			return StartupReason.None;
		}
		#endregion

		#region 定数定義
		/// <summary>
		/// Order matters for the prefix fallback in GetProductReason, which takes the first entry
		/// sharing all digits but the last, so the entries ending in 6 and 2 win over their
		/// siblings ending in 0.
		/// </summary>
		internal static int[] CodeTable = new int[]{
			1206,1200,
			3172,3170,
			2175,
			5140,
			4081,

			1216,1210,
			3182,3180,
			2185,
			5150,
			4091,

			1226,1220,
			3192,3190,
			2195,
			5160,
			4101,

			1236,1230,
			3202,3200,
			2205,
			5170,
			4111,

			1246,1240,
			3212,3210,
			2215,
			5180,
			4121,

			1256,1250,
			3222,3220,
			2225,
			5190,
			4131,

			1266,1260,
			3232,3230,
			2235,
			5200,
			4141,

			1276,1270,
			3242,3240,
			2245,
			5210,
			4151,

			1286,1280,
			3252,3250,
			2255,
			5220,
			4161,

			1296,1290,
			3262,3260,
			2265,
			5230,
			4171,

			1306,1300,
			3272,3270,
			2275,
			5240,
			4181,

			1316,1310,
			3282,3280,
			2285,
			5250,
			4191,

			1326,1320,
			3292,3290,
			2295,
			5260,

			1336,1330,
			3302,3300,
			2305,
			5270,
		};
		#endregion
	}

	/// <summary>
	/// システム起動状態の拡張メソッド
	/// </summary>
	internal static class StartupStateExt
	{
		/// <summary>
		/// プロダクトがオープンされており、プロダクトコードが適切であるか
		/// </summary>
		/// <param name="s">システム起動状態</param>
		/// <returns>適切ならtrue、そうでなければfalse</returns>
		public static bool HasProductCode(this StartupState s)
		{
			if (s.Reason == StartupReason.Product)
			{
				// A product launch whose code could not be parsed or resolved returns false.
				return s.ProductCode.HasValue;
			}

			return false;
		}
	}
}
