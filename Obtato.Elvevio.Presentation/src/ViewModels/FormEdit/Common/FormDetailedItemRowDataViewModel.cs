/*
 * Backs one detail row of the form entry screen, adding a tax calculation method, a date and a
 * number (kept as text) to the common row data of FormItemRowDataViewModel. OnModelChanged copies
 * a FormDetailedItem model into the properties, and SaveFormItemModel writes them back, turning
 * the number text into an int. Changing the row type sets the tax calculation method and asks the
 * parent FormViewModel to refresh its format tab. The IsLoading flag is raised around programmatic
 * assignments so that OnItemTypeChanging and OnTaxCountingChanging return early instead of
 * recalculating totals.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.DataEditor;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common
{
	/// <summary>
	/// 帳票入力画面の内、行内より細かい入力情報を有する行のViewModel
	/// </summary>
	public class FormDetailedItemRowDataViewModel : FormItemRowDataViewModel
	{
		/// <summary>
		/// 税計算方式
		/// </summary>
		public TaxCounting TaxCounting
		{
			get
			{
				return _taxCounting;
			}
			set
			{
				if(_taxCounting != value)
				{
					// In this class every path of OnTaxCountingChanging returns true, so this
					// early return only happens if an override returns false; in that case the
					// value and notification are both skipped.
					if(!OnTaxCountingChanging(_taxCounting, value))
					{
						return;
					}
					_taxCounting = value;
					NotifyPropertyChanged(_taxCountingChangeArgs);
				}
			}
		}

		/// <summary>
		/// 日付
		/// </summary>
		public DateTime? FormDate
		{
			get
			{
				return _formDate;
			}
			set
			{
				var oldValue = _formDate;
				var newValue = value;
				// Nullable comparison, for example null to 1 April counts as a change, while 1
				// April to 1 April or null to null does not, so OnFormDateChanged and the
				// notification fire only on a real change.
				if(oldValue.HasValue != newValue.HasValue
					|| oldValue.HasValue && newValue.HasValue && oldValue.Value != newValue.Value)
				{
					_formDate = value;
					OnFormDateChanged();
					NotifyPropertyChanged(_formDateChangeArgs);
				}
			}
		}

		/// <summary>
		/// 出力番号
		/// </summary>
		public string FormNo
		{
			get
			{
				return _formNo;
			}
			set
			{
				if(_formNo != value)
				{
					_formNo = value;
					OnFormNoChanged();
					NotifyPropertyChanged(_formNoChangeArgs);
				}
			}
		}

		/// <summary>
		/// モデルにデータを保存する
		/// </summary>
		public override void SaveFormItemModel()
		{
			// A missing model is created before the base call so the common fields saved by
			// base.SaveFormItemModel land in a FormDetailedItem.
			if(Model == null)
			{
				this._model = new FormDetailedItem();
			}
			base.SaveFormItemModel();
			// If Model holds some other item type, the cast yields null and only the common fields
			// are saved.
			FormDetailedItem model = Model as FormDetailedItem;
			if(model == null)
			{
				return;
			}

			model.TaxCounting = TaxCounting;
			model.FormDate = FormDate;
			// Empty or null text is stored as no number; any other text must parse as an integer,
			// because int.Parse throws on text such as "12a".
			if(string.IsNullOrEmpty(FormNo))
			{
				model.FormNo = null;
			}
			else
			{
				model.FormNo = int.Parse(FormNo);
			}
		}

		/// <summary>
		/// モデルにデータを設定する
		/// </summary>
		protected override void OnModelChanged()
		{
			base.OnModelChanged();

			// modelから項目の内容を設定する
			this.IsLoading = true;
			// IsLoading stays raised while the model is copied, so the TaxCounting assignment does
			// not recalculate totals through OnTaxCountingChanging.
			LoadFormItemModel(Model as FormDetailedItem);
			this.IsLoading = false;
		}

		/// <summary>
		/// 行項目種別を変更する
		/// </summary>
		/// <param name="oldValue">変更前</param>
		/// <param name="newValue">変更後</param>
		/// <returns></returns>
		protected override bool OnItemTypeChanging(ItemType oldValue, ItemType newValue)
		{
			//  TaxCounting を変更と通知するために項目画面読み込み中かを確認する
			if (IsLoading) return true;

			// The flag makes the TaxCounting assignment below skip the recalculation in
			// OnTaxCountingChanging, since the row type change itself drives the refresh.
			IsLoading = true;
			// 品目、値引かどうかをチェック。
			if(newValue == ItemType.Normal || newValue == ItemType.Discount)
			{
				// Item and discount rows default to tax included; every other row type gets tax
				// excluded.
				TaxCounting = Domain.Model.TaxCounting.Included;
			}
			else
			{
				TaxCounting = Domain.Model.TaxCounting.Excluded;
			}
			IsLoading = false;
			base.OnItemTypeChanging(oldValue, newValue);
			// The format tab's visibility depends on discount rows with tax included, so it is
			// refreshed after the type and tax method have changed.
			if(ParentContent is FormViewModel viewModel)
			{
				viewModel.UpdateFormatTabState();
			}
			return true;
		}

		// _taxCountingが変更されるのは、OnItemTypeChanging()か、OnTaxCountingChanging() （明細行削除）
		protected virtual bool OnTaxCountingChanging(TaxCounting oldValue, TaxCounting newValue)
		{
			// _model に値が取りこまれている時点では、行項目データが変更として扱われないのでUI表示はされない
			// 明細行削除による _model 書き込みは行項目データの変更とみなしてUIへの反映を行うべき
			if (IsLoading) return true;


			// 明細削除により TaxCounting が変更され、viewModelのTaxCounting変数も更新するが、
			// 外税->非課税以外は未更新になり、Totalの合計isは算出されない不具合のため、更新を行う
			if(this.ItemType != ItemType.Discount) return true;

			// IsNotifiedItemRowTypeChanged は falseの時は表示するだけで FormItems に値の追加や inputItems等にも更新を行わない
			FormViewModel viewModel = this.ParentContent as FormViewModel;
			// Outside a FormViewModel, or when row type changes are not being notified, the new
			// value is accepted with no total recalculation.
			if(viewModel == null) return true;
			if(!viewModel.IsNotifiedItemRowTypeChanged) return true;
			// IsNotifiedItemRowTypeChanged が true (表示してるだけは実行しない)　は、
			//　明細行の削除による TaxCounting の変更なので、明細行削除の値引き＆課税が発生した場合の確認
			// 値引き変更したら書式タブの活性を確認する

			_taxCounting = newValue;
			// The field is written before CalculateTotalPrice so the total reads the new method;
			// the setter then assigns it again and sends the notification.
			viewModel.CalculateTotalPrice();
			viewModel.UpdateFormatTabState();

			return true;
		}

		/// <summary>
		/// 日付の変更時に行項目種別を更新します。
		/// </summary>
		protected virtual void OnFormDateChanged()
		{
			UpdateItemType();
		}

		/// <summary>
		/// 番号の変更時に行項目種別を更新します。
		/// </summary>
		protected virtual void OnFormNoChanged()
		{
			UpdateItemType();
		}

		/// <summary>
		/// 税計算方式を取得する
		/// </summary>
		/// <returns>税計算方式</returns>
		protected override TaxCounting GetTaxCounting()
		{
			return this.TaxCounting;
		}

		/// <summary>
		///  変更される行項目種別の書式に合わせてデータの初期化を行います。
		/// </summary>
		/// <param name="itemType">行項目種別</param>
		protected override void ResetData(ItemType itemType)
		{
			base.ResetData(itemType);

			// 書式をリセット
			this.IsLoading = true;
			// Clearing the date and number still runs OnFormDateChanged and OnFormNoChanged, but
			// under IsLoading, so loading-aware handlers such as OnItemTypeChanging return early.
			this.FormDate = null;
			this.FormNo = null;
			this.IsLoading = false;
		}

		private void LoadFormItemModel(FormDetailedItem formItem)
		{
			// A null model, or one that is not a FormDetailedItem, leaves the current values
			// unchanged.
			if(formItem == null)
			{
				return;
			}

			this.TaxCounting = formItem.TaxCounting;
			this.FormDate = formItem.FormDate;
			// A stored number of 42 becomes the text "42"; no number becomes null.
			this.FormNo = !formItem.FormNo.HasValue ? null : formItem.FormNo.ToString();
		}

		/// <inheritdoc/>
		public override object Clone()
		{
			// Object initializers assign in written order, so IsLoading is already true when
			// ItemType and TaxCounting are copied and their change handlers return early.
			var result = new FormDetailedItemRowDataViewModel()
			{
				Parent = this.Parent,
				ParentContent = this.ParentContent,
				Founder = this.Founder,
				IsLoading = true,
				ProductCode = this.ProductCode,
				ProductName = this.ProductName,
				Unit = this.Unit,
				Each = this.Each,
				Quantity = this.Quantity,
				Price = this.Price,
				Note = this.Note,
				TaxClass = this.TaxClass,
				ItemType = this.ItemType,
				TaxCounting = this.TaxCounting,
				FormDate = this.FormDate,
				FormNo = this.FormNo
			};
			result.IsLoading = false;

			return result;
		}

		/// <summary>
		/// New rows start as tax included, matching what OnItemTypeChanging assigns to item and
		/// discount rows.
		/// </summary>
		private TaxCounting _taxCounting = TaxCounting.Included;
		private DateTime? _formDate = null;
		private string _formNo;

		#region プロパティ変更通知

		private static PropertyChangedEventArgs _taxCountingChangeArgs = ObservableHelper.CreateArgs<FormDetailedItemRowDataViewModel>(x => x.TaxCounting);
		private static PropertyChangedEventArgs _formDateChangeArgs = ObservableHelper.CreateArgs<FormDetailedItemRowDataViewModel>(x => x.FormDate);
		private static PropertyChangedEventArgs _formNoChangeArgs = ObservableHelper.CreateArgs<FormDetailedItemRowDataViewModel>(x => x.FormNo);
		#endregion
	}
}
