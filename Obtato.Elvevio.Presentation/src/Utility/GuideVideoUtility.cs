/*
 * Starts the guide video for a GuideVideoType by looking up its file name in a fixed dictionary
 * and passing that name to an IProcessProxy resolved from the DI container. Values not defined in
 * the enum raise ArgumentException before anything is started, while any failure during lookup or
 * start is swallowed so the caller never sees it.
 */
using System;
using System.Collections.Generic;
using Unity;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Data.ServiceAgent;
using Obtato.Elvevio.Presentation.Properties;

namespace Obtato.Elvevio.Presentation.Utility
{
	/// <summary>
	/// ガイド情報の表示に関するユーティリティクラスです。
	/// </summary>
	public class GuideVideoUtility : IGuideVideoUtility
	{
        /// <summary>
        /// プロセスプロキシを取得します
        /// </summary>
        private static IProcessProxy processProxy
        {
            // Resolved from UnitySingleton.Container on every access, so the container
            // registration decides which instance is used.
            get { return UnitySingleton.Container.Resolve<IProcessProxy>(); }
        }

       /// <summary>
		/// 指定したガイドビデオコードに対応する使い方ガイドを表示します
		/// </summary>
		/// <param name="type">ガイドビデオコード</param>
		public void ShowGuide(GuideVideoType type)
		{
			// Rejects integers cast to the enum that match no member, so such values fail loudly
			// instead of being ignored.
			if (!Enum.IsDefined(typeof(GuideVideoType), type))
			{
				throw new ArgumentException();
			}

			// A defined value missing from guideVideoDic throws KeyNotFoundException inside this
			// try and is swallowed together with start failures.
			try
			{
                // Only the bare file name is passed; how it is located is left to
                // IProcessProxy.Start.
                processProxy.Start(guideVideoDic[type]);
			}
			catch (Exception)
			{
				//起動に失敗した場合の例外は無視する
			}

		}

		/// <summary>
		/// ガイドビデオコードとガイドビデオのファイル名のペアを保持するディクショナリ
		/// </summary>
		IDictionary<GuideVideoType, string> guideVideoDic = new Dictionary<GuideVideoType, string>()
		{
			{ GuideVideoType.GuideData, "YSeikyu_Guide_Data.wmv" },
			{ GuideVideoType.GuideLayout, "YSeikyu_Guide_Layout.wmv" },
			{ GuideVideoType.GuideLayoutItem, "YSeikyu_Guide_Layout_item.wmv" },
			{ GuideVideoType.GuideLayoutRow, "YSeikyu_Guide_Layout_gyo.wmv" },
			{ GuideVideoType.GuideLayoutColumn, "YSeikyu_Guide_Layout_retsu.wmv" },
			{ GuideVideoType.GuideLayoutTable, "YSeikyu_Guide_Layout_table.wmv" }
		};

	}
}
