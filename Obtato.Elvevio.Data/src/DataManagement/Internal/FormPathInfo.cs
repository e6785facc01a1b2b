/*
 * Builds, for one form, the path of its data file and a list of shortcut (.lnk) paths, one per
 * attribute value. Each shortcut sits in a folder that FormPathHelper derives from that value and
 * is named after the form's ID. The repository uses this list to create, compare and delete
 * shortcuts when forms are added, updated or removed. The type, updated-date, created-date and
 * printed shortcuts are always added. Optional attributes that are null or empty add nothing, and
 * the paid shortcut exists only for billing forms.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Helpers;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataManagement.Internal
{
	/// <summary>
	/// 書式のパスをあらわすクラスです。
	/// </summary>
	internal class FormPathInfo
	{
		/// <summary>
		/// ファイルパスを取得、または設定します。
		/// </summary>
		public string FilePath
		{
			get;
			set;
		}

		/// <summary>
		/// リンクファイルパスを取得、または設定します。
		/// </summary>
		public List<string> LinkFilePathes
		{
			get;
			private set;
		}

		/// <summary>
		/// 指定した書式を使用してインスタンスを初期化します。
		/// </summary>
		/// <param name="form">書式</param>
		public FormPathInfo(IForm form) : this(FormPathHelper.GenerateFilePath(form), form)
		{
		}

		/// <summary>
		/// 指定した書式とファイルパスを使用してインスタンスを初期化します。
		/// </summary>
		/// <param name="filePath">ファイルパス</param>
		/// <param name="form">書式</param>
		public FormPathInfo(string filePath, IForm form)
		{
			FilePath = filePath;
			// The list reflects the form's values at construction only, because later changes to
			// the form do not touch it. A fresh instance must be built to see new values.
			LinkFilePathes = new List<string>();
			// 書式種類
			LinkFilePathes.Add(Path.Combine(FormPathHelper.GetFormTypeLinkPath(form.FormType).FullPath, form.ID + ".lnk"));
			// レイアウト名
			if (!string.IsNullOrEmpty(form.Layout.LayoutName))
			{
				LinkFilePathes.Add(Path.Combine(FormPathHelper.GetLayoutNameLinkPath(form.Layout.LayoutName).FullPath, form.ID + ".lnk"));
			}
			// 読取番号
			if (form.FormNo.HasValue)
			{
				// The form number is zero-padded to eight digits before being mapped to a folder,
				// so 42 becomes "00000042".
				LinkFilePathes.Add(Path.Combine(FormPathHelper.GetFormNoLinkPath(form.FormNo.Value.ToString("00000000")).FullPath, form.ID + ".lnk"));
			}
			// 得意先
			if (!string.IsNullOrEmpty(form.CustomerName))
			{
				LinkFilePathes.Add(Path.Combine(FormPathHelper.GetCustomerNameLinkPath(form.CustomerName).FullPath, form.ID + ".lnk"));
			}
			// 商品
			if (form is IFormBilling)
			{
				// Each normal item with a product name adds one shortcut. Nothing removes
				// duplicates, so two items with the same product name put the same path in the
				// list twice.
				foreach (var item in (form as IFormBilling).GetBaseItems().Where(item => item.ItemType == ItemType.Normal && !string.IsNullOrEmpty(item.ProductName)))
				{
					LinkFilePathes.Add(Path.Combine(FormPathHelper.GetProductNameLinkPath(item.ProductName).FullPath, form.ID + ".lnk"));
				}
			}
			// 伝票日付
			if (form.FormDate.HasValue)
			{
				LinkFilePathes.Add(Path.Combine(FormPathHelper.GetFormDateLinkPath(form.FormDate.Value).FullPath, form.ID + ".lnk"));
			}
			// 更新日
			LinkFilePathes.Add(Path.Combine(FormPathHelper.GetDateUpdatedLinkPath(form.DateUpdated).FullPath, form.ID + ".lnk"));
			// 作成日
			LinkFilePathes.Add(Path.Combine(FormPathHelper.GetDateCreatedLinkPath(form.DateCreated).FullPath, form.ID + ".lnk"));
			// 入金済み
			if (form is IFormBilling)
			{
				var billing = form as IFormBilling;
				// Unlike the other always-present entries, the paid shortcut is added only for
				// billing forms, because only IFormBilling exposes Paid.
				LinkFilePathes.Add(Path.Combine(FormPathHelper.GetPaidLinkPath(billing.Paid).FullPath, form.ID + ".lnk"));
			}
			// 印刷済み
			LinkFilePathes.Add(Path.Combine(FormPathHelper.GetPrintedLinkPath(form.Printed).FullPath, form.ID + ".lnk"));
			// メモ
			if (!string.IsNullOrEmpty(form.Memo))
			{
				LinkFilePathes.Add(Path.Combine(FormPathHelper.GetMemoLinkPath(form.Memo).FullPath, form.ID + ".lnk"));
			}
			// 先方担当者名
			if (!string.IsNullOrEmpty(form.CustomerContactPerson))
			{
				LinkFilePathes.Add(Path.Combine(FormPathHelper.GetCustomerContactPerson(form.CustomerContactPerson).FullPath, form.ID + ".lnk"));
			}
		}
	}
}
