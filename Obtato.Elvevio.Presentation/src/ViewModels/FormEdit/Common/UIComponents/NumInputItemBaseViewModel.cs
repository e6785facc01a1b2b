/*
 * Holds the numeric value and number-format settings shared by numeric form items, and turns them
 * into the text shown on the design surface. UpdateDisplayString builds that text. It runs when a
 * new Data wrapper is assigned and, through the ValueChanged subscription made in the Data setter,
 * whenever that wrapper's Value changes. Visibility and tax settings come from ParentContent, so
 * the parent must be set before the text is computed. Save writes the format into an IFormTextBox
 * model but never creates one, so subclasses create their model before calling it.
 */
using System;
using System.ComponentModel;
using Obtato.Elvevio.Domain.Helpers;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.DataEditor;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{

	/// <summary>
	/// 数値入力アイテム基盤 ViewModel。
	/// </summary>
	public class NumInputItemBaseViewModel : InputFormItemViewModel, INumFormat, IData, IDisplayString
	{

		#region フィールド

		/// <summary>
		/// Cached once per type and reused for every change notification.
		/// </summary>
		private static PropertyChangedEventArgs _dataChangeArgs = ObservableHelper.CreateArgs<NumInputItemBaseViewModel>(x => x.Data);
		private static PropertyChangedEventArgs _isDisplayCommaChangeArgs = ObservableHelper.CreateArgs<NumInputItemBaseViewModel>(x => x.IsDisplayComma);
		private static PropertyChangedEventArgs _isDisplayZeroChangeArgs = ObservableHelper.CreateArgs<NumInputItemBaseViewModel>(x => x.IsDisplayZero);
		private static PropertyChangedEventArgs _numberPrefixChangeArgs = ObservableHelper.CreateArgs<NumInputItemBaseViewModel>(x => x.NumberPrefix);
		private static PropertyChangedEventArgs _numberSuffixChangeArgs = ObservableHelper.CreateArgs<NumInputItemBaseViewModel>(x => x.NumberSuffix);
		private static PropertyChangedEventArgs _numberNegateChangeArgs = ObservableHelper.CreateArgs<NumInputItemBaseViewModel>(x => x.NumberNegate);

		/// <summary>
		/// Fixed text shown in place of a number for GensenZeigaku and ConsumptionTax items when
		/// the parent FormViewModel's tax counting is Excluded.
		/// </summary>
		private const string ExcludedDetailedString = "請求時に合算";

		/// <summary>
		/// Starts as an empty wrapper, so Initialize can set Data.Value without assigning a wrapper
		/// first.
		/// </summary>
		private ValueWrapper<decimal?> _data = new ValueWrapper<decimal?>();
		private bool _isDisplayComma;
		private bool _isDisplayZero;
		private NumberPrefix _numberPrefix;
		private NumberSuffix _numberSuffix;
		private NegateFormat _numberNegate;

		#endregion


		#region プロパティ

		/// <summary>
		/// データを取得/設定する。
		/// </summary>
		public ValueWrapper<decimal?> Data
		{
			get
			{
				return _data;
			}
			set
			{
				if (_data != value)
				{
					_data = value;
					NotifyPropertyChanged(_dataChangeArgs);

					// Subscribing here makes later changes to the wrapper's Value refresh the
					// display string through DataValueChanged, without passing through this setter
					// again.
					_data.ValueChanged += DataValueChanged;

					// Refreshes at once so the text matches a wrapper that already holds a value.
					UpdateDisplayString();
				}
			}
		}

		/// <summary>
		/// 位取りを表示するかを取得/設定する。
		/// </summary>
		public bool IsDisplayComma
		{
			get
			{
				return _isDisplayComma;
			}
			set
			{
				if (_isDisplayComma != value)
				{
					_isDisplayComma = value;
					NotifyPropertyChanged(_isDisplayCommaChangeArgs);
				}
			}
		}

		/// <summary>
		/// 0を表示するかを取得/設定する。
		/// </summary>
		public bool IsDisplayZero
		{
			get
			{
				return _isDisplayZero;
			}
			set
			{
				if (_isDisplayZero != value)
				{
					_isDisplayZero = value;
					NotifyPropertyChanged(_isDisplayZeroChangeArgs);
				}
			}
		}

		/// <summary>
		/// 標示単位を取得/設定する。
		/// </summary>
		public NumberPrefix NumberPrefix
		{
			get
			{
				return _numberPrefix;
			}
			set
			{
				if (_numberPrefix != value)
				{
					_numberPrefix = value;
					NotifyPropertyChanged(_numberPrefixChangeArgs);
				}
			}
		}

		/// <summary>
		/// 標示記号を取得/設定する。
		/// </summary>
		public NumberSuffix NumberSuffix
		{
			get
			{
				return _numberSuffix;
			}
			set
			{
				if (_numberSuffix != value)
				{
					_numberSuffix = value;
					NotifyPropertyChanged(_numberSuffixChangeArgs);
				}
			}
		}

		/// <summary>
		/// 負表記を取得/設定する。
		/// </summary>
		public NegateFormat NumberNegate
		{
			get
			{
				return _numberNegate;
			}
			set
			{
				if (_numberNegate != value)
				{
					_numberNegate = value;
					NotifyPropertyChanged(_numberNegateChangeArgs);
				}
			}
		}

		#endregion


		#region メソッド

		/// <summary>
		/// インスタンスを初期化する。
		/// </summary>
		/// <param name="controlType">コントロールタイプ。</param>
		public override void Initialize(LayoutControlType controlType)
		{
			base.Initialize(controlType);

			// Numeric items default to bottom-right alignment, with commas shown, zero hidden, no
			// prefix or suffix, and a minus sign for negatives.
			HorizontalAlignment = HorizontalAlignment.Right;
			VerticalAlignment = VerticalAlignment.Bottom;

			// Sets the value on the existing wrapper rather than replacing it, so the Data setter
			// and its subscription are not involved.
			Data.Value = null;
			IsDisplayComma = true;
			IsDisplayZero = false;
			NumberPrefix = NumberPrefix.None;
			NumberSuffix = NumberSuffix.None;
			NumberNegate = NegateFormat.Minus;
		}

		/// <summary>
		/// インスタンスの内容を保存する。
		/// </summary>
		public override void Save()
		{
			// This base never creates a model, so with Model null the whole save, including
			// base.Save, is skipped.
			if (Model == null)
			{
				return;
			}

			base.Save();

			var m = Model as IFormTextBox;
			if (m == null)
			{
				return;
			}

			// Marks the box data as numeric before copying the five format settings onto it.
			m.Data.FormatType = BoxFormatType.Number;
			m.Data.NumberDisplayComma = IsDisplayComma;
			m.Data.NumberDisplayZero = IsDisplayZero;
			m.Data.NumberPrefix = NumberPrefix;
			m.Data.NumberSuffix = NumberSuffix;
			m.Data.NumberNegate = NumberNegate;
		}

		/// <summary>
		/// インスタンスの内容を読み込む。
		/// </summary>
		protected override void Load()
		{
			base.Load();
		}

		/// <summary>
		/// 表示文字列が変化したときの処理を実行する。
		/// </summary>
		protected override void OnDisplayStringChanged()
		{
			// A numeric item inside a LeftAlignPanelViewModel makes the panel rebuild its own
			// display string; other parents are not told.
			var ldVm = Parent as LeftAlignPanelViewModel;
			if (ldVm != null)
			{
				ldVm.UpdateDisplayString();
			}
		}

		/// <summary>
		/// データが変更された後の処理を実行する。
		/// </summary>
		protected virtual void OnDataChanged()
		{
			UpdateDisplayString();
		}

		/// <summary>
		/// 位取り表示値が変更された後の処理を実行する。
		/// </summary>
		protected virtual void OnIsDisplayCommaChanged()
		{
			UpdateDisplayString();
		}

		/// <summary>
		/// 0表示値が変更された後の処理を実行する。
		/// </summary>
		protected virtual void OnIsDisplayZeroChanged()
		{
			UpdateDisplayString();
		}

		/// <summary>
		/// 標示単位値が変更された後の処理を実行する。
		/// </summary>
		protected virtual void OnNumberPrefixChanged()
		{
			UpdateDisplayString();
		}

		/// <summary>
		/// 標示記号値が変更された後の処理を実行する。
		/// </summary>
		protected virtual void OnNumberSuffixChanged()
		{
			UpdateDisplayString();
		}

		/// <summary>
		/// 負数形式表示値が変更された後の処理を実行する。
		/// </summary>
		protected virtual void OnNumberNegateChanged()
		{
			UpdateDisplayString();
		}

		/// <summary>
		/// 表示文字列を設定する。
		/// </summary>
		public void UpdateDisplayString()
		{
			// Limit of one trillion. For Total and ThisBuy, 1,000,000,000,000 or
			// -1,000,000,000,000 and beyond show asterisks, while 999,999,999,999 is formatted
			// normally.
			long warningBorder = 1000000000000;
			long warningBorderMinus = -1000000000000;
			// Checked first, so a hidden item shows nothing even when one of the later cases would
			// apply.
			if (IsInvisible())
			{
				DisplayString = string.Empty;
				return;
			}

			if (LayoutControlType == LayoutControlType.GensenZeigaku
				|| LayoutControlType == LayoutControlType.ConsumptionTax)
			{
				var parentContent = ParentContent as FormViewModel;
				// The Excluded text is used only when the parent content is a FormViewModel; other
				// parents fall through to normal formatting.
				if (parentContent != null
					&& parentContent.TaxCounting.Value == TaxCounting.Excluded)
				{
					DisplayString = ExcludedDetailedString;
					return;
				}
			}

			if (LayoutControlType == LayoutControlType.Total
				|| LayoutControlType == LayoutControlType.ThisBuy)
			{
				// Comparing a decimal? with a long lifts the comparison. A null Value is false on
				// both sides and reaches the empty-string branch below.
				if (this.Data.Value >= warningBorder
					|| this.Data.Value <= warningBorderMinus)
				{
					DisplayString = "************";
					return;
				}
			}

			// A missing wrapper or a null value shows as empty text rather than zero.
			if (this.Data == null || this.Data.Value == null)
			{
				DisplayString = string.Empty;
			}
			else
			{
				// Every format setting is passed at once, so the text reflects the values held at
				// the time of this call.
				DisplayString = FormatHelper.NumFormatToDisplayString((decimal)this.Data.Value, IsDisplayComma, NumberPrefix, NumberSuffix, NumberNegate, IsDisplayZero);
			}

		}

		/// <summary>
		///  このコントロールが非表示扱いかどうか
		/// </summary>
		private bool IsInvisible()
		{
			// Each listed type maps to its visibility flag on ParentContent, inverted.
			// GensenZeigaku is always treated as visible.
			switch (LayoutControlType)
			{
				case LayoutControlType.Total:
					return !ParentContent.IsTotalVisible;
				case LayoutControlType.ConsumptionTax:
					return !ParentContent.IsConsumptionTaxVisible;
				case LayoutControlType.TotalWithoutTax:
					return !ParentContent.IsTotalWithoutTaxVisible;
				case LayoutControlType.PrevTotal:
					return !ParentContent.IsPrevTotalVisible;
				case LayoutControlType.PaidMoney:
					return !ParentContent.IsPaidMoneyVisible;
				case LayoutControlType.CarryOver:
					return !ParentContent.IsCarryOverVisible;
				case LayoutControlType.ThisBuy:
					return !ParentContent.IsThisBuyVisible;
				case LayoutControlType.ThisTotal:
					return !ParentContent.IsThisTotalVisible;
				case LayoutControlType.Quantity:
					return !ParentContent.IsQuantityVisible;
				case LayoutControlType.Each:
					return !ParentContent.IsEachVisible;
				case LayoutControlType.Price:
					return !ParentContent.IsPriceVisible;
				case LayoutControlType.DetailSaleMoney:
					return !ParentContent.IsDetailSaleMoneyVisible;
				case LayoutControlType.DetailPaidMoney:
					return !ParentContent.IsDetailPaidMoneyVisible;
				case LayoutControlType.DetailNumberOfCase:
					return !ParentContent.IsDetailNumberOfCaseVisible;
				case LayoutControlType.DetailCase:
					return !ParentContent.IsDetailCaseVisible;
				case LayoutControlType.DetailTotalWithoutTax:
					return !ParentContent.IsDetailTotalWithoutTaxVisible;
				case LayoutControlType.DetailConsumptionTax:
					return !ParentContent.IsDetailConsumptionTaxVisible;
				case LayoutControlType.DetailQuotePrice:
					return !ParentContent.IsDetailQuotePriceVisible;
				case LayoutControlType.TotalAmountByTax1:
					return !ParentContent.IsTotalAmountByTax1Visible;
				case LayoutControlType.TotalAmountByTax2:
					return !ParentContent.IsTotalAmountByTax2Visible;
				case LayoutControlType.ConsumptionTax1:
					return !ParentContent.IsConsumptionTax1Visible;
				case LayoutControlType.ConsumptionTax2:
					return !ParentContent.IsConsumptionTax2Visible;
				case LayoutControlType.GensenZeigaku:
					return false;
				// Any LayoutControlType not listed makes this throw, and UpdateDisplayString with
				// it, so a new numeric item type needs its own case here.
				default:
					throw new NotSupportedException();
			}
		}

		#endregion


		#region データイベント ハンドラ

		/// <summary>
		/// データの値が変更されたときの処理を実行する。
		/// </summary>
		/// <param name="sender">イベントの送信元。</param>
		/// <param name="e">イベント引数。</param>
		private void DataValueChanged(object sender, ValueChangedEventArgs<decimal?> e)
		{
			// Raised by the wrapper when its Value changes after the wrapper was assigned through
			// Data.
			UpdateDisplayString();
		}

		#endregion
	}

}
