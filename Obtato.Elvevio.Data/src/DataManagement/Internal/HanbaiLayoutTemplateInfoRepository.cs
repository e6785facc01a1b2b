/*
 * Reads layout template information from the sales-support SDK without caching. GetList joins new
 * templates, user layouts and, if asked, old layouts into one list, and lets SDK exceptions pass
 * through unchanged. The three single-source methods instead replace any SDK exception with
 * SdkException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataManagement.Internal
{
	/// <summary>
	/// テンプレート情報のリポジトリクラスです。
	/// </summary>
	internal class HanbaiLayoutTemplateInfoRepository : IHanbaiLayoutTemplateInfoRepository
	{
		/// <summary>
		/// 販売支援SDKマネージャを取得、または設定します。
		/// </summary>
		/// <value>販売支援SDKマネージャ</value>
		[Unity.Dependency]
		public IHanbaiSDKManager HanbaiSdk { get; set; }

		/// <summary>
		/// リストを取得します。
		/// </summary>
		/// <param name="isNeedOldLayout">旧レイアウタを含む場合はtrue、それ以外はfalse</param>
		/// <returns>テンプレート情報リスト</returns>
		public List<HanbaiLayoutTemplateInfo> GetList(bool isNeedOldLayout)
		{
			List<HanbaiLayoutTemplateInfo> templateInfoList = HanbaiSdk.SDKGetNewLayoutTemplateList();
			List<HanbaiLayoutTemplateInfo> userLayoutList = HanbaiSdk.SDKGetNewLayouterUserLayoutList(FormType.All);
			// When old layouts are not requested this empty list is joined in, so the
			// concatenation below stays the same in both cases.
			List<HanbaiLayoutTemplateInfo> oldLayoutList = new List<HanbaiLayoutTemplateInfo>();
			if (isNeedOldLayout)
			{
				oldLayoutList = HanbaiSdk.SDKGetOldLayoutList(isNeedOldLayout);
			}

			List<HanbaiLayoutTemplateInfo> resultList = new List<HanbaiLayoutTemplateInfo>();

			// 検索リストにすべてのレイアウトを結合
			resultList.AddRange(templateInfoList);
			resultList.AddRange(userLayoutList);
			resultList.AddRange(oldLayoutList);

			return resultList;
		}

		/// <summary>
		/// 新レイアウタのテンプレートリストを取得します。
		/// </summary>
		/// <returns>テンプレート情報リスト</returns>
		/// <exception cref="SdkException">SDKでエラーが発生した場合のエラー</exception>
		public List<HanbaiLayoutTemplateInfo> GetNewLayoutTemplateList()
		{
			try
			{
				return HanbaiSdk.SDKGetNewLayoutTemplateList();
			}
			catch (Exception)
			{
				// The new SdkException is built without arguments, so callers learn only that the
				// SDK call failed, not why.
				throw new SdkException();
			}
		}

		/// <summary>
		/// 旧レイアウタ出力レイアウト名一覧を取得します
		/// </summary>
		/// <param name="isNeedOldLayout">旧レイアウタを含む場合はtrue、それ以外はfalse</param>
		/// <returns>旧レイアウタ出力レイアウト名一覧</returns>
		public List<HanbaiLayoutTemplateInfo> GetOldLayoutList(bool isNeedOldLayout)
		{
			try
			{
				return HanbaiSdk.SDKGetOldLayoutList(isNeedOldLayout);
			}
			catch (Exception)
			{
				throw new SdkException();
			}
		}

		/// <summary>
		/// ユーザレイアウトリストを取得します。
		/// </summary>
		/// <returns>テンプレート情報リスト</returns>
		/// <exception cref="SdkException">SDKでエラーが発生した場合のエラー</exception>
		public List<HanbaiLayoutTemplateInfo> GetNewLayouterUserLayoutList()
		{
			try
			{
				// FormType.All is passed so user layouts of every form type are returned.
				return HanbaiSdk.SDKGetNewLayouterUserLayoutList(FormType.All);
			}
			catch (Exception)
			{
				throw new SdkException();
			}
		}
	}
}
