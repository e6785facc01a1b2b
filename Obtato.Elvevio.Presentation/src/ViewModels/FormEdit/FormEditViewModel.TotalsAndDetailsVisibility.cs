/*
 * Holds the nullable on/off visibility flags for a form editor's customer postcode, delivery
 * customer, totals, detail row, page and tax title items as bindable properties of the partial
 * FormEditViewModel. Every setter follows one pattern. It ignores a value equal to the stored one,
 * stores the new value, runs its own On…Changed hook, and then raises a property-change
 * notification using a cached event-args field. Because the hook runs before the notification,
 * listeners reacting to the notification see whatever state the hook has already updated. The two
 * handlers at the end copy the parent's title and form-date flags down to each child
 * MainContentViewModel in FormViewModels, but do nothing while IsLoading is set.
 */
using System.Windows.Controls;
using Infragistics.Windows.DataPresenter;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit
{
	/// <summary>
	///  帳票編集のViewModelクラスです。
	/// </summary>
	public partial class FormEditViewModel : WorkspaceViewModelBase
	{

		/// <summary>
		/// 得意先郵便番号2表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 製品名称4に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsCustomerZip2Visible
		{
			// The getter has no side effects and no fallback, so reading the flag never triggers a
			// hook or a notification.
			get
			{
				// Returns the backing field directly, so a null flag reaches callers unchanged
				// rather than being read as false.
				return this._isCustomerZip2Visible;
			}
			// Each write runs three steps in a fixed order: store, hook, notify. It returns early
			// when nothing changed.
			set
			{
				// Uses lifted nullable equality, where null == null is true and null == false is
				// false. With the field at null, assigning null does nothing, while assigning
				// false stores false, runs the hook and notifies.
				if (this._isCustomerZip2Visible == value)
				{
					// Stopping here means a listener that writes the same value back during
					// notification cannot start a second hook call or a second notification.
					return;
				}

				// The value is stored before the hook so that OnIsCustomerZip2VisibleChanged, if
				// it reads IsCustomerZip2Visible, sees the new value and not the old one.
				this._isCustomerZip2Visible = value;
				// If this hook throws, the new value is already stored but the notification below
				// is skipped, so bound views keep reflecting the previous state.
				this.OnIsCustomerZip2VisibleChanged();
				// Raised last, after the hook has returned, using a cached args field instead of
				// allocating a new object on every change.
				this.NotifyPropertyChanged(_isCustomerZip2VisibleChangeArgs);
			}
		}

		/// <summary>
		/// 得意先郵便番号3表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 製品名称5に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsCustomerZip3Visible
		{
			get
			{
				return this._isCustomerZip3Visible;
			}
			set
			{
				// Same guard as the other flags: an equal value, including null over null, leaves
				// the field, the hook and the notification untouched.
				if (this._isCustomerZip3Visible == value)
				{
					return;
				}

				this._isCustomerZip3Visible = value;
				// Reached only when the value actually differs, so this hook runs at most once per
				// distinct assignment.
				this.OnIsCustomerZip3VisibleChanged();
				this.NotifyPropertyChanged(_isCustomerZip3VisibleChangeArgs);
			}
		}

		/// <summary>
		/// 得意先郵便番号4表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 製品名称6に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsCustomerZip4Visible
		{
			get
			{
				return this._isCustomerZip4Visible;
			}
			set
			{
				// Assigning true when the field holds true is a no-op. Assigning true when it
				// holds null or false proceeds, since both differ from true under nullable
				// equality.
				if (this._isCustomerZip4Visible == value)
				{
					return;
				}

				this._isCustomerZip4Visible = value;
				// Swapping this call with the notification below would let listeners act before
				// the hook has done its work for the new value.
				this.OnIsCustomerZip4VisibleChanged();
				this.NotifyPropertyChanged(_isCustomerZip4VisibleChangeArgs);
			}
		}

		/// <summary>
		/// 得意先郵便番号5表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 製品名称7に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsCustomerZip5Visible
		{
			get
			{
				return this._isCustomerZip5Visible;
			}
			set
			{
				// Redundant writes return before the hook. For example, two consecutive sets of
				// false run OnIsCustomerZip5VisibleChanged only for the first.
				if (this._isCustomerZip5Visible == value)
				{
					return;
				}

				this._isCustomerZip5Visible = value;
				this.OnIsCustomerZip5VisibleChanged();
				this.NotifyPropertyChanged(_isCustomerZip5VisibleChangeArgs);
			}
		}

		/// <summary>
		/// 得意先郵便番号6表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 製品名称8に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsCustomerZip6Visible
		{
			get
			{
				return this._isCustomerZip6Visible;
			}
			set
			{
				if (this._isCustomerZip6Visible == value)
				{
					return;
				}

				// The field must be updated before both the hook and the notification, because
				// either of them may read the property.
				this._isCustomerZip6Visible = value;
				this.OnIsCustomerZip6VisibleChanged();
				this.NotifyPropertyChanged(_isCustomerZip6VisibleChangeArgs);
			}
		}

		/// <summary>
		/// 得意先郵便番号7表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 製品名称9に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsCustomerZip7Visible
		{
			get
			{
				return this._isCustomerZip7Visible;
			}
			set
			{
				if (this._isCustomerZip7Visible == value)
				{
					return;
				}

				// Once this assignment runs, the getter returns the new value even if the hook
				// that follows fails.
				this._isCustomerZip7Visible = value;
				this.OnIsCustomerZip7VisibleChanged();
				this.NotifyPropertyChanged(_isCustomerZip7VisibleChangeArgs);
			}
		}

		/// <summary>
		/// 納品先得意先コード表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 税区分に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsDeliveryCustomerCodeVisible
		{
			get
			{
				return this._isDeliveryCustomerCodeVisible;
			}
			set
			{
				// The incoming value is compared with the stored one before anything else, so an
				// unchanged value costs only this comparison.
				if (this._isDeliveryCustomerCodeVisible == value)
				{
					return;
				}

				this._isDeliveryCustomerCodeVisible = value;
				// Runs with _isDeliveryCustomerCodeVisible already holding the new value; the
				// notification for the property follows only after this returns.
				this.OnIsDeliveryCustomerCodeVisibleChanged();
				this.NotifyPropertyChanged(_isDeliveryCustomerCodeVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 納品先得意先情報 郵便番号表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 製品名称2に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsDeliveryCustomerZipVisible
		{
			get
			{
				return this._isDeliveryCustomerZipVisible;
			}
			set
			{
				if (this._isDeliveryCustomerZipVisible == value)
				{
					return;
				}

				// Null is stored like any other value. It is a third state, distinct from both
				// true and false, and later comparisons treat it that way.
				this._isDeliveryCustomerZipVisible = value;
				this.OnIsDeliveryCustomerZipVisibleChanged();
				this.NotifyPropertyChanged(_isDeliveryCustomerZipVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 納品先得意先情報 住所１表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 製品名称3に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsDeliveryCustomerAddress1Visible
		{
			get
			{
				return this._isDeliveryCustomerAddress1Visible;
			}
			set
			{
				// This equality treats null and false as different values, so clearing the flag to
				// null from false still counts as a change and notifies.
				if (this._isDeliveryCustomerAddress1Visible == value)
				{
					return;
				}

				this._isDeliveryCustomerAddress1Visible = value;
				this.OnIsDeliveryCustomerAddress1VisibleChanged();
				this.NotifyPropertyChanged(_isDeliveryCustomerAddress1VisibleChangeArgs);
			}
		}

		/// <summary>
		/// 納品先得意先情報 住所２表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 製品名称5に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsDeliveryCustomerAddress2Visible
		{
			get
			{
				return this._isDeliveryCustomerAddress2Visible;
			}
			set
			{
				if (this._isDeliveryCustomerAddress2Visible == value)
				{
					return;
				}

				this._isDeliveryCustomerAddress2Visible = value;
				this.OnIsDeliveryCustomerAddress2VisibleChanged();
				// The notification comes only after the hook returns, the same order used by every
				// setter in this file.
				this.NotifyPropertyChanged(_isDeliveryCustomerAddress2VisibleChangeArgs);
			}
		}

		/// <summary>
		/// 納品先得意先情報 名称表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 製品名称7に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsDeliveryCustomerNameVisible
		{
			get
			{
				return this._isDeliveryCustomerNameVisible;
			}
			set
			{
				// The early exit keeps repeated writes of the same name-visibility flag from
				// notifying bound controls again.
				if (this._isDeliveryCustomerNameVisible == value)
				{
					return;
				}

				this._isDeliveryCustomerNameVisible = value;
				this.OnIsDeliveryCustomerNameVisibleChanged();
				this.NotifyPropertyChanged(_isDeliveryCustomerNameVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 納品先得意先情報 ご担当者表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 製品名称8に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsDeliveryCustomerContactPersonVisible
		{
			get
			{
				return this._isDeliveryCustomerContactPersonVisible;
			}
			set
			{
				if (this._isDeliveryCustomerContactPersonVisible == value)
				{
					return;
				}

				this._isDeliveryCustomerContactPersonVisible = value;
				// The hook call sits between storing and notifying. Keep that order when editing,
				// so listeners always observe the hook's effects.
				this.OnIsDeliveryCustomerContactPersonVisibleChanged();
				this.NotifyPropertyChanged(_isDeliveryCustomerContactPersonVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 納品先得意先情報 TEL表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 製品名称9に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsDeliveryCustomerTelVisible
		{
			get
			{
				return this._isDeliveryCustomerTelVisible;
			}
			set
			{
				if (this._isDeliveryCustomerTelVisible == value)
				{
					return;
				}

				// The TEL flag has its own field, hook and args. Setting it does not write any of
				// the other delivery customer flags.
				this._isDeliveryCustomerTelVisible = value;
				this.OnIsDeliveryCustomerTelVisibleChanged();
				this.NotifyPropertyChanged(_isDeliveryCustomerTelVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 納品先得意先情報 FAX表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 製品名称10に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsDeliveryCustomerFaxVisible
		{
			get
			{
				return this._isDeliveryCustomerFaxVisible;
			}
			set
			{
				if (this._isDeliveryCustomerFaxVisible == value)
				{
					return;
				}

				// The FAX flag's stored value changes here, before its hook and notification, just
				// as in the TEL setter above.
				this._isDeliveryCustomerFaxVisible = value;
				this.OnIsDeliveryCustomerFaxVisibleChanged();
				this.NotifyPropertyChanged(_isDeliveryCustomerFaxVisibleChangeArgs);
			}
		}


		/// <summary>
		/// 合計表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 特記1～3および「外税額」に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsTotalVisible
		{
			get
			{
				return this._isTotalVisible;
			}
			set
			{
				// Totals-area flags use the same change guard: only a value that differs under
				// nullable equality reaches the hook.
				if (this._isTotalVisible == value)
				{
					return;
				}

				this._isTotalVisible = value;
				// OnIsTotalVisibleChanged runs synchronously before the notification, so any state
				// it updates is already in place when listeners hear about the change.
				this.OnIsTotalVisibleChanged();
				this.NotifyPropertyChanged(_isTotalVisibleChangeArgs);
			}
		}
		/// <summary>
		/// 消費税表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 特記1～3および「外税額」の下にある無地の細いレーンに対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsConsumptionTaxVisible
		{
			get
			{
				return this._isConsumptionTaxVisible;
			}
			set
			{
				// For example, with the field at false, setting false returns here, while setting
				// true stores true, calls OnIsConsumptionTaxVisibleChanged and then notifies.
				if (this._isConsumptionTaxVisible == value)
				{
					return;
				}

				this._isConsumptionTaxVisible = value;
				this.OnIsConsumptionTaxVisibleChanged();
				this.NotifyPropertyChanged(_isConsumptionTaxVisibleChangeArgs);
			}
		}
		/// <summary>
		/// 合計（本体をする）表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 特記1～3および「本体」の下にある無地の細いレーンに対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsTotalWithoutTaxVisible
		{
			get
			{
				return this._isTotalWithoutTaxVisible;
			}
			set
			{
				if (this._isTotalWithoutTaxVisible == value)
				{
					return;
				}

				// This flag is stored separately from the detail-row flag
				// IsDetailTotalWithoutTaxVisible, and this setter writes only
				// _isTotalWithoutTaxVisible.
				this._isTotalWithoutTaxVisible = value;
				this.OnIsTotalWithoutTaxVisibleChanged();
				this.NotifyPropertyChanged(_isTotalWithoutTaxVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 繰越額（合計）表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 特記1～3および「繰越額」の下にある無地の太いレーン（繰越と今回請求額の間のレーン）に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsPrevTotalVisible
		{
			get
			{
				return this._isPrevTotalVisible;
			}
			set
			{
				// With the field at true and a new value of null, true == null is false, so null
				// is stored and both the hook and the notification run.
				if (this._isPrevTotalVisible == value)
				{
					return;
				}

				this._isPrevTotalVisible = value;
				this.OnIsPrevTotalVisibleChanged();
				this.NotifyPropertyChanged(_isPrevTotalVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 入金額表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 特記1～3および「入金額」に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsPaidMoneyVisible
		{
			get
			{
				return this._isPaidMoneyVisible;
			}
			set
			{
				if (this._isPaidMoneyVisible == value)
				{
					return;
				}

				this._isPaidMoneyVisible = value;
				// This setter writes only _isPaidMoneyVisible. The detail-row paid-money flag
				// further down has its own field and hook and is left unchanged here.
				this.OnIsPaidMoneyVisibleChanged();
				this.NotifyPropertyChanged(_isPaidMoneyVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 繰越額表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 特記1～3および「繰越額」に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsCarryOverVisible
		{
			get
			{
				return this._isCarryOverVisible;
			}
			set
			{
				if (this._isCarryOverVisible == value)
				{
					return;
				}

				// The carry-over flag is updated before OnIsCarryOverVisibleChanged so the hook
				// can rely on reading the new state.
				this._isCarryOverVisible = value;
				this.OnIsCarryOverVisibleChanged();
				this.NotifyPropertyChanged(_isCarryOverVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 今回お買上額表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 特記1～3および「今回お買上額」に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsThisBuyVisible
		{
			get
			{
				return this._isThisBuyVisible;
			}
			set
			{
				if (this._isThisBuyVisible == value)
				{
					return;
				}

				// A failing OnIsThisBuyVisibleChanged leaves the field changed but skips the
				// notification below.
				this._isThisBuyVisible = value;
				this.OnIsThisBuyVisibleChanged();
				this.NotifyPropertyChanged(_isThisBuyVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 今回ご請求額表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 特記1～3および「今回のご請求額」に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsThisTotalVisible
		{
			get
			{
				return this._isThisTotalVisible;
			}
			set
			{
				if (this._isThisTotalVisible == value)
				{
					return;
				}

				// Notification for the current-total flag is raised only after its hook completes,
				// never before.
				this._isThisTotalVisible = value;
				this.OnIsThisTotalVisibleChanged();
				this.NotifyPropertyChanged(_isThisTotalVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 伝票日付表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 伝票日付に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsDetailFormDateVisible
		{
			get
			{
				return this._isDetailFormDateVisible;
			}
			set
			{
				// This detail-row form date flag is separate from IsFormDateVisible, which the
				// OnIsFormDateVisibleChanged handler at the end copies to child view models. This
				// setter calls a different hook.
				if (this._isDetailFormDateVisible == value)
				{
					return;
				}

				this._isDetailFormDateVisible = value;
				this.OnIsDetailFormDateVisibleChanged();
				this.NotifyPropertyChanged(_isDetailFormDateVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 伝票No表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 伝票Noに対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsDetailFormNoVisible
		{
			get
			{
				return this._isDetailFormNoVisible;
			}
			set
			{
				if (this._isDetailFormNoVisible == value)
				{
					return;
				}

				// The form number flag is stored first, so a read of IsDetailFormNoVisible inside
				// the hook returns the new value.
				this._isDetailFormNoVisible = value;
				this.OnIsDetailFormNoVisibleChanged();
				this.NotifyPropertyChanged(_isDetailFormNoVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 製品コード表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 製品コードに対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsProductCodeVisible
		{
			get
			{
				return this._isProductCodeVisible;
			}
			set
			{
				if (this._isProductCodeVisible == value)
				{
					// An unchanged product code flag exits here, so neither
					// OnIsProductCodeVisibleChanged nor the notification run.
					return;
				}

				this._isProductCodeVisible = value;
				this.OnIsProductCodeVisibleChanged();
				this.NotifyPropertyChanged(_isProductCodeVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 製品名称表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 製品名称に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsProductNameVisible
		{
			get
			{
				return this._isProductNameVisible;
			}
			set
			{
				if (this._isProductNameVisible == value)
				{
					return;
				}

				this._isProductNameVisible = value;
				// The product name hook runs once per real change; a binding that writes the same
				// value back stops at the guard.
				this.OnIsProductNameVisibleChanged();
				this.NotifyPropertyChanged(_isProductNameVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 単位表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 単位に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsUnitVisible
		{
			get
			{
				return this._isUnitVisible;
			}
			set
			{
				if (this._isUnitVisible == value)
				{
					return;
				}

				// Store, hook, notify: the unit flag follows the same sequence as every other flag
				// here.
				this._isUnitVisible = value;
				this.OnIsUnitVisibleChanged();
				this.NotifyPropertyChanged(_isUnitVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 数量表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 数量に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsQuantityVisible
		{
			get
			{
				return this._isQuantityVisible;
			}
			set
			{
				if (this._isQuantityVisible == value)
				{
					// Null, true and false are three distinct states here; moving from any one of
					// them to another passes the guard.
					return;
				}

				this._isQuantityVisible = value;
				this.OnIsQuantityVisibleChanged();
				this.NotifyPropertyChanged(_isQuantityVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 単価表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 単価に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsEachVisible
		{
			get
			{
				return this._isEachVisible;
			}
			set
			{
				if (this._isEachVisible == value)
				{
					return;
				}

				this._isEachVisible = value;
				// The hook sees _isEachVisible already updated; listeners notified next see both
				// the new value and the hook's effects.
				this.OnIsEachVisibleChanged();
				this.NotifyPropertyChanged(_isEachVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 価格表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 価格に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsPriceVisible
		{
			get
			{
				return this._isPriceVisible;
			}
			set
			{
				if (this._isPriceVisible == value)
				{
					return;
				}

				this._isPriceVisible = value;
				// This setter changes only the price flag's field before calling its own hook.
				this.OnIsPriceVisibleChanged();
				this.NotifyPropertyChanged(_isPriceVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 売上額表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 売上額に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsDetailSaleMoneyVisible
		{
			get
			{
				return this._isDetailSaleMoneyVisible;
			}
			set
			{
				if (this._isDetailSaleMoneyVisible == value)
				{
					return;
				}

				this._isDetailSaleMoneyVisible = value;
				// The detail sale-money flag is independent of the totals flags above; this setter
				// touches no other field.
				this.OnIsDetailSaleMoneyVisibleChanged();
				this.NotifyPropertyChanged(_isDetailSaleMoneyVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 入金額表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 入金額に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsDetailPaidMoneyVisible
		{
			get
			{
				return this._isDetailPaidMoneyVisible;
			}
			set
			{
				if (this._isDetailPaidMoneyVisible == value)
				{
					return;
				}

				this._isDetailPaidMoneyVisible = value;
				// This is the detail-row paid-money flag. It is stored in
				// _isDetailPaidMoneyVisible, apart from _isPaidMoneyVisible, and runs a different
				// hook.
				this.OnIsDetailPaidMoneyVisibleChanged();
				this.NotifyPropertyChanged(_isDetailPaidMoneyVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 詳細行「税区分」表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 詳細行の税区分に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsDetailTaxClassVisible
		{
			get
			{
				return this._isDetailTaxClassVisible;
			}
			set
			{
				if (this._isDetailTaxClassVisible == value)
				{
					return;
				}

				this._isDetailTaxClassVisible = value;
				// The tax class flag and the tax class symbol flag below are separate properties
				// with separate fields. Changing one does not change the other.
				this.OnIsDetailTaxClassVisibleChanged();
				this.NotifyPropertyChanged(_isDetailTaxClassVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 詳細行「税区分（記号）」表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 詳細行の「税区分（記号）」に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsDetailTaxClassSimbolVisible
		{
			get
			{
				return this._isDetailTaxClassSimbolVisible;
			}
			set
			{
				if (this._isDetailTaxClassSimbolVisible == value)
				{
					return;
				}

				this._isDetailTaxClassSimbolVisible = value;
				// The symbol flag reaches its hook only when the new value differs from the stored
				// one.
				this.OnIsDetailTaxClassSimbolVisibleChanged();
				this.NotifyPropertyChanged(_isDetailTaxClassSimbolVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 詳細行「ケース」入数表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 詳細行の「ケース」入数に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsDetailNumberOfCaseVisible
		{
			get
			{
				return this._isDetailNumberOfCaseVisible;
			}
			set
			{
				if (this._isDetailNumberOfCaseVisible == value)
				{
					return;
				}

				this._isDetailNumberOfCaseVisible = value;
				// The case-quantity flag and the case flag below are stored separately, and each
				// setter calls only its own hook.
				this.OnIsDetailNumberOfCaseVisibleChanged();
				this.NotifyPropertyChanged(_isDetailNumberOfCaseVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 詳細行「ケース」表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 詳細行の「ケース」に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsDetailCaseVisible
		{
			get
			{
				return this._isDetailCaseVisible;
			}
			set
			{
				if (this._isDetailCaseVisible == value)
				{
					return;
				}

				this._isDetailCaseVisible = value;
				// The case flag is stored before its hook runs, consistent with the case-quantity
				// setter above.
				this.OnIsDetailCaseVisibleChanged();
				this.NotifyPropertyChanged(_isDetailCaseVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 詳細行「品番（型番）」表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 詳細行の「品番（型番）」に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsDetailModelNumberVisible
		{
			get
			{
				return this._isDetailModelNumberVisible;
			}
			set
			{
				if (this._isDetailModelNumberVisible == value)
				{
					return;
				}

				this._isDetailModelNumberVisible = value;
				// A repeated value for the model-number flag returns before any side effect.
				this.OnIsDetailModelNumberVisibleChanged();
				this.NotifyPropertyChanged(_isDetailModelNumberVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 詳細行「色」表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 詳細行の「色」に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsDetailColorVisible
		{
			get
			{
				return this._isDetailColorVisible;
			}
			set
			{
				if (this._isDetailColorVisible == value)
				{
					return;
				}

				this._isDetailColorVisible = value;
				// The color flag hook runs after the store and before the notification.
				this.OnIsDetailColorVisibleChanged();
				this.NotifyPropertyChanged(_isDetailColorVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 詳細行「サイズ」表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 詳細行の「サイズ」に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsDetailSizeVisible
		{
			get
			{
				return this._isDetailSizeVisible;
			}
			set
			{
				if (this._isDetailSizeVisible == value)
				{
					return;
				}

				this._isDetailSizeVisible = value;
				// After this line the getter already reports the new size flag, even if the hook
				// that follows throws.
				this.OnIsDetailSizeVisibleChanged();
				this.NotifyPropertyChanged(_isDetailSizeVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 摘要表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 摘要に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsNoteVisible
		{
			get
			{
				return this._isNoteVisible;
			}
			set
			{
				if (this._isNoteVisible == value)
				{
					return;
				}

				this._isNoteVisible = value;
				// The note flag and the detail subject flag below use separate fields and hooks,
				// so one can change while the other stays put.
				this.OnIsNoteVisibleChanged();
				this.NotifyPropertyChanged(_isNoteVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 詳細行「摘要」表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 詳細行の「摘要」に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsDetailSubjectVisible
		{
			get
			{
				return this._isDetailSubjectVisible;
			}
			set
			{
				if (this._isDetailSubjectVisible == value)
				{
					return;
				}

				this._isDetailSubjectVisible = value;
				// Notification for the detail subject flag is raised only once the hook has
				// returned without throwing.
				this.OnIsDetailSubjectVisibleChanged();
				this.NotifyPropertyChanged(_isDetailSubjectVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 詳細行「本体（非課税）」表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 詳細行の「本体（非課税）」に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsDetailTotalWithoutTaxVisible
		{
			get
			{
				return this._isDetailTotalWithoutTaxVisible;
			}
			set
			{
				if (this._isDetailTotalWithoutTaxVisible == value)
				{
					return;
				}

				this._isDetailTotalWithoutTaxVisible = value;
				// The detail-row flag is stored here, independent of the totals-area
				// IsTotalWithoutTaxVisible.
				this.OnIsDetailTotalWithoutTaxVisibleChanged();
				this.NotifyPropertyChanged(_isDetailTotalWithoutTaxVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 詳細行「消費税」表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 詳細行の「消費税」に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsDetailConsumptionTaxVisible
		{
			get
			{
				return this._isDetailConsumptionTaxVisible;
			}
			set
			{
				if (this._isDetailConsumptionTaxVisible == value)
				{
					return;
				}

				this._isDetailConsumptionTaxVisible = value;
				// The detail consumption tax flag is separate from IsConsumptionTaxVisible in the
				// totals area and calls a different hook.
				this.OnIsDetailConsumptionTaxVisibleChanged();
				this.NotifyPropertyChanged(_isDetailConsumptionTaxVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 詳細行「定価」表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: コードと名称に分かれている項目に対する表示・非表示を設定します。\n
		///		false: 詳細行の「定価」に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsDetailQuotePriceVisible
		{
			get
			{
				return this._isDetailQuotePriceVisible;
			}
			set
			{
				if (this._isDetailQuotePriceVisible == value)
				{
					return;
				}

				this._isDetailQuotePriceVisible = value;
				// An unchanged list-price flag exits early; the hook and notification run only on
				// a real change.
				this.OnIsDetailQuotePriceVisibleChanged();
				this.NotifyPropertyChanged(_isDetailQuotePriceVisibleChangeArgs);
			}
		}

		/// <summary>
		/// ページNo表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: ページNo項目に対する表示・非表示を設定します。\n
		///		false: ページNoに対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsPageIndexLabelVisible
		{
			get
			{
				return this._isPageIndexLabelVisible;
			}
			set
			{
				// The page number label flag follows the same nullable guard: null over null is
				// ignored, while null over true counts as a change.
				if (this._isPageIndexLabelVisible == value)
				{
					return;
				}

				this._isPageIndexLabelVisible = value;
				this.OnIsPageIndexLabelVisibleChanged();
				this.NotifyPropertyChanged(_isPageIndexLabelVisibleChangeArgs);
			}
		}

		/// <summary>
		/// 返品・値引き表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: 返品・値引き項目に対する表示・非表示を設定します。\n
		///		false: 返品・値引きに対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsDetailCategoryOnlyReturnedOrDiscountVisible
		{
			get
			{
				return this._isDetailCategoryOnlyReturnedOrDiscountVisible;
			}
			set
			{
				// For the returned-or-discount flag, the guard and the store/hook/notify order
				// match the other setters. Its cached args field ends in ChangedArgs.
				if (this._isDetailCategoryOnlyReturnedOrDiscountVisible == value)
				{
					return;
				}

				this._isDetailCategoryOnlyReturnedOrDiscountVisible = value;
				this.OnIsDetailCategoryOnlyReturnedOrDiscountVisibleChanged();
				this.NotifyPropertyChanged(_isDetailCategoryOnlyReturnedOrDiscountVisibleChangedArgs);
			}
		}

		/// <summary>
		/// ページ数表示・非表示を有効とするかを取得または設定します。
		/// </summary>
		/// <remarks>
		///		true: ページ数項目に対する表示・非表示を設定します。\n
		///		false: ページ数に対する表示・非表示を設定します。
		/// </remarks>
		public bool? IsPageNumVisible
		{
			get
			{
				return this._isPageNumVisible;
			}
			set
			{
				if (this._isPageNumVisible == value)
				{
					return;
				}

				this._isPageNumVisible = value;
				this.OnIsPageNumVisibleChanged();
				// The page count notification is raised after OnIsPageNumVisibleChanged has run.
				this.NotifyPropertyChanged(_isPageNumVisibleChangedArgs);
			}
		}

        /// <summary>
        /// 合計表示・非表示を有効とするかを取得または設定します。
        /// </summary>
        /// <remarks>
        ///		true: 合計金額タイトルに対する表示・非表示を設定します。\n
        /// </remarks>
        public bool? IsTotalTitleByTax1Visible
        {
            get
            {
                return this._isTotalTitleByTax1Visible;
            }
            set
            {
                // The tax title flags below each have their own backing field and hook, and each
                // is guarded by the same equality check.
                if (this._isTotalTitleByTax1Visible == value)
                {
                    return;
                }

                this._isTotalTitleByTax1Visible = value;
                // Runs after _isTotalTitleByTax1Visible is updated, so the hook can read the new
                // title flag.
                this.OnIsTotalTitleByTax1VisibleChanged();
                this.NotifyPropertyChanged(_isPageIndexLabelVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 合計表示・非表示を有効とするかを取得または設定します。
        /// </summary>
        /// <remarks>
        ///		true: 合計金額内税タイトルに対する表示・非表示を設定します。\n
        /// </remarks>
        public bool? IsTotalTitleByTax2Visible
        {
            get
            {
                return this._isTotalTitleByTax2Visible;
            }
            set
            {
                if (this._isTotalTitleByTax2Visible == value)
                {
                    return;
                }

                this._isTotalTitleByTax2Visible = value;
                // The second total title flag calls only its own hook; the first title flag is
                // left as it was.
                this.OnIsTotalTitleByTax2VisibleChanged();
                this.NotifyPropertyChanged(_isPageIndexLabelVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 合計表示・非表示を有効とするかを取得または設定します。
        /// </summary>
        /// <remarks>
        ///		true: 消費税タイトルです。\n
        /// </remarks>
        public bool? IsConsumptionTaxTitle1Visible
        {
            get
            {
                return this._isConsumptionTaxTitle1Visible;
            }
            set
            {
                if (this._isConsumptionTaxTitle1Visible == value)
                {
                    return;
                }

                this._isConsumptionTaxTitle1Visible = value;
                // Called only when the consumption tax title 1 flag actually changed value.
                this.OnIsConsumptionTaxTitle1VisibleChanged();
                this.NotifyPropertyChanged(_isPageIndexLabelVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 合計表示・非表示を有効とするかを取得または設定します。
        /// </summary>
        /// <remarks>
        ///		true: 消費税Xタイトルです。\n
        /// </remarks>
        public bool? IsConsumptionTaxTitle2Visible
        {
            get
            {
                return this._isConsumptionTaxTitle2Visible;
            }
            set
            {
                if (this._isConsumptionTaxTitle2Visible == value)
                {
                    return;
                }

                this._isConsumptionTaxTitle2Visible = value;
                // The consumption tax title 2 flag is updated before this hook, as with title 1.
                this.OnIsConsumptionTaxTitle2VisibleChanged();
                this.NotifyPropertyChanged(_isPageIndexLabelVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 合計表示・非表示を有効とするかを取得または設定します。
        /// </summary>
        /// <remarks>
        ///		true: 合計金額、内消費税(全体)に対する表示・非表示を設定します。\n
        ///		false: 内税金額（消費税欄の合計）に対する表示・非表示を設定します。
        /// </remarks>
        public bool? IsTotalAmountByTax1Visible
        {
            get
            {
                return this._isTotalAmountByTax1Visible;
            }
            set
            {
                if (this._isTotalAmountByTax1Visible == value)
                {
                    return;
                }

                this._isTotalAmountByTax1Visible = value;
                // The total amount 1 flag is stored before this call. If the hook fails, the
                // notification after it is not raised.
                this.OnIsTotalAmountByTax1VisibleChanged();
                this.NotifyPropertyChanged(_isPageIndexLabelVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 合計表示・非表示を有効とするかを取得または設定します。
        /// </summary>
        /// <remarks>
        ///		true: 合計金額、内消費税(全体)に対する表示・非表示を設定します。\n
        ///		false: 内税金額（消費税欄の合計）に対する表示・非表示を設定します。
        /// </remarks>
        public bool? IsTotalAmountByTax2Visible
        {
            get
            {
                return this._isTotalAmountByTax2Visible;
            }
            set
            {
                if (this._isTotalAmountByTax2Visible == value)
                {
                    return;
                }

                this._isTotalAmountByTax2Visible = value;
                // The total amount 2 flag is separate from total amount 1, and this setter writes
                // only _isTotalAmountByTax2Visible.
                this.OnIsTotalAmountByTax2VisibleChanged();
                this.NotifyPropertyChanged(_isPageIndexLabelVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 合計表示・非表示を有効とするかを取得または設定します。
        /// </summary>
        /// <remarks>
        ///		true: 消費者金額、消費税に対する表示・非表示を設定します。\n
        ///		false: 消費税額（消費税欄の計）に対する表示・非表示を設定します。
        /// </remarks>
        public bool? IsConsumptionTax1Visible
        {
            get
            {
                return this._isConsumptionTax1Visible;
            }
            set
            {
                if (this._isConsumptionTax1Visible == value)
                {
                    return;
                }

                this._isConsumptionTax1Visible = value;
                // Called only after _isConsumptionTax1Visible has been set to a value that differs
                // from the previous one.
                this.OnIsConsumptionTax1VisibleChanged();
                this.NotifyPropertyChanged(_isPageIndexLabelVisibleChangeArgs);
            }
        }

        /// <summary>
        /// 合計表示・非表示を有効とするかを取得または設定します。
        /// </summary>
        /// <remarks>
        ///		true: 消費者金額、消費税に対する表示・非表示を設定します。\n
        ///		false: 消費税額（消費税欄の計）に対する表示・非表示を設定します。
        /// </remarks>
        public bool? IsConsumptionTax2Visible
        {
            get
            {
                return this._isConsumptionTax2Visible;
            }
            set
            {
                if (this._isConsumptionTax2Visible == value)
                {
                    return;
                }

                this._isConsumptionTax2Visible = value;
                // The last flag setter keeps the same order: store, then hook, then notification.
                this.OnIsConsumptionTax2VisibleChanged();
                this.NotifyPropertyChanged(_isPageIndexLabelVisibleChangeArgs);
            }
        }

        /// <summary>
        /// タイトル・ヘッダー項目の表示・非表示が変更されたときに呼び出されます。
        /// </summary>
        protected virtual void OnIsTitleVisibleChanged()
        {
            // While IsLoading is true the handler returns at once, so title visibility changes
            // made during loading are not copied to children by this method.
            if (this.IsLoading)
            {
                return;
            }

            //子ViewModelにプロパティの変更を通知
            foreach (MainContentViewModel formViewModel in this.FormViewModels)
            {
                // The value is read per child. If IsTitleVisible is null, .Value throws
                // InvalidOperationException on the first iteration before any child is updated. If
                // FormViewModels is empty, nothing is read and nothing throws.
                formViewModel.IsTitleVisible = this.IsTitleVisible.Value;
            }
        }

        /// <summary>
        /// 伝票日付の表示・非表示が変更されたときに呼び出されます。
        /// </summary>
        protected virtual void OnIsFormDateVisibleChanged()
        {
            // The same loading guard as the title handler: during loading the form date flag stays
            // only on the parent.
            if (this.IsLoading)
            {
                return;
            }

            //子ViewModelにプロパティの変更を通知
            foreach (MainContentViewModel formViewModel in this.FormViewModels)
            {
                // Each child receives the unwrapped bool. A null IsFormDateVisible throws
                // InvalidOperationException here, as in the title handler.
                formViewModel.IsFormDateVisible = this.IsFormDateVisible.Value;
            }
        }
    }
}
