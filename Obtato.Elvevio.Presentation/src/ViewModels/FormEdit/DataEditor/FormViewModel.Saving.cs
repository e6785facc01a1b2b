/*
 * Part of the form entry screen's view model that turns screen values into saved data. It computes
 * the carry-over and this-period total, fills a recently created form record from the screen, and
 * rebuilds a model item collection from the non-empty rows. UpdateFormatTabState, called from the
 * detail rows, decides from the form type and tax settings whether to show the tax-related founder
 * columns.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;

#nullable enable

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.DataEditor
{
	/// <summary>
	/// 帳票入力画面のViewModel
	/// </summary>
	public partial class FormViewModel : MainContentViewModel
	{
		#region メソッド

		void SetCarryOverAndThisTotal()
		{
			// Missing values count as 0, for example a previous total of 1000 and 300 paid give a
			// carry-over of 700.
			CarryOver.Value = PrevTotal.Value.GetValueOrDefault() - PaidMoney.Value.GetValueOrDefault();
			// This reads the carry-over just computed, so the order matters; with a carry-over of
			// 700, purchases of 500 and a withholding tax of 50, the total is 1150.
			ThisTotal.Value = CarryOver.Value.GetValueOrDefault() + ThisBuy.Value.GetValueOrDefault() - GensenZeigaku.Value.GetValueOrDefault();
		}

		void FillRecentlyCreatedForm(RecentlyCreatedForm recently, IForm form)
		{
			recently.CustomerName = this.CustomerName.Value;
			recently.FormID = form.ID;
			// An empty number becomes null; any other text must parse as an integer or int.Parse
			// throws.
			recently.FormNo = !string.IsNullOrEmpty(this.FormNo.Value)
				? int.Parse(this.FormNo.Value)
				: null;
			recently.FormType = this.Layout.FormType;
			recently.DateCreated = form.DateCreated;
		}

		private static void SaveFormModel(IForm form)
		{
		}

		void SaveFormItems<T>(ObservableCollection<T> items) where T : class, FormItemBase
		{
			// The target collection is emptied first, so it ends up holding exactly the saved rows
			// in screen order.
			items.Clear();
			foreach (FormItemRowDataViewModel row in this.FormItems.Where(r => r.ItemType != ItemType.Empty))
			{
				// SaveFormItemModel creates or fills the row's model, so it must run before Model
				// is read on the next line.
				row.SaveFormItemModel();
				items.Add(row.Model as T);
			}
		}

		/// <summary>
		/// 書式直接変更タブの状態を更新します。
		/// </summary>
		public void UpdateFormatTabState()
		{
			bool tabVisible = false;
			switch (this.Layout.FormType)
			{
				case FormType.Invoice:
					// Invoice, delivery and sales ticket forms need the tab when the form-level
					// tax is not included; detailed forms need it when any discount row has tax
					// included.
					tabVisible = TaxCounting.Value != Domain.Model.TaxCounting.Included;
					break;
				case FormType.Detailed:
					tabVisible = this.FormItems
						.OfType<FormDetailedItemRowDataViewModel>()
						.Any(item => 
							item.ItemType == ItemType.Discount && 
							item.TaxCounting == Domain.Model.TaxCounting.Included);
					break;
				case FormType.Delivery:
				case FormType.SalesTicket:
					tabVisible = TaxCounting.Value != Domain.Model.TaxCounting.Included;
					break;
			}
			// The flags are only ever switched on here; a false result leaves whatever the founder
			// already shows.
			if (tabVisible)
			{
				// BeginInvoke queues the change on the UI dispatcher, so the flags are set later
				// and not before this method returns.
				Application.Current.Dispatcher.BeginInvoke(new Action(() =>
				{
					Founder.IsConsumptionTaxVisible = true;
					Founder.IsTotalWithoutTaxVisible = true;
				}));
			}
		}
		#endregion

		#region PropertyChangedEventArgs

		private static PropertyChangedEventArgs _isNotifiedItemRowTypeChangedChangeArgs = ObservableHelper.CreateArgs<FormViewModel>(x => x.IsNotifiedItemRowTypeChanged);
		private static PropertyChangedEventArgs _isRowCopyingChangeArgs = ObservableHelper.CreateArgs<FormViewModel>(x => x.IsRowCopying);
		private static PropertyChangedEventArgs _isRowCuttingChangeArgs = ObservableHelper.CreateArgs<FormViewModel>(x => x.IsRowCutting);
		private static PropertyChangedEventArgs _customerInputSupportedChangeArgs = ObservableHelper.CreateArgs<FormViewModel>(x => x.CustomerInputSupported);
		private static PropertyChangedEventArgs _isSaveFormButtonFocusChangeArgs = ObservableHelper.CreateArgs<FormViewModel>(x => x.IsSaveFormButtonFocus);

		#endregion

	}
}
