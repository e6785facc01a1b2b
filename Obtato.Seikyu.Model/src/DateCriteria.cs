/*
 * Describes one date search condition and turns it into concrete start and end dates.
 * DateCriteriaType picks the mode: None gives no bounds, Absolute returns the two stored dates
 * unchanged, and Relative counts RelativeValue units of RelativeUnit back from today for the start
 * and uses today as the end. Every property raises PropertyChanged only on an actual change, and
 * the handler field is skipped by serialization.
 */
using System;
using System.ComponentModel;

namespace Obtato.Seikyu.Model
{
	/// <summary>
	/// 日付検索条件を表します。
	/// </summary>
	[Serializable]
	public class DateCriteria : INotifyPropertyChanged
	{
		/// <summary>
		/// 指定した検索種別で検索する場合の開始日を取得します。
		/// </summary>
		/// <remarks>
		/// 開始日が定義されていない場合、nullを返します。
		/// </remarks>
		public DateTime? GetFromDate()
		{
			// Any enum value other than the three handled ones throws NotSupportedException rather
			// than returning null.
			switch (DateCriteriaType)
			{
				case DateCriteriaType.None:
					return null;

				case DateCriteriaType.Relative:
					return GetRelativeDateTime();

				case DateCriteriaType.Absolute:
					return AbsoluteFromDate;

				default: throw new NotSupportedException();
			}
		}

		/// <summary>
		/// 指定した検索種別で検索する場合の終了日を取得します。
		/// </summary>
		/// <returns>
		/// 終了日が定義されていない場合、nullを返します。
		/// </returns>
		public DateTime? GetToDate()
		{
			switch (DateCriteriaType)
			{
				case DateCriteriaType.None:
					return null;

				case DateCriteriaType.Relative:
					// A relative range always ends today, at midnight because Today has no time
					// part; RelativeValue and RelativeUnit affect only the start.
					return DateTime.Today;

				case DateCriteriaType.Absolute:
					return AbsoluteToDate;

				default: throw new NotSupportedException();
			}
		}

		/// <summary>
		/// A null RelativeValue gives a null start, while GetToDate still returns today. For
		/// example, a value of 7 with Day gives the date seven days before today; with Month,
		/// AddMonths clamps the day to the length of the target month.
		/// </summary>
		DateTime? GetRelativeDateTime()
		{
			if (RelativeValue == null)
				return null;

			// Negating the count makes it a backward offset, so a negative RelativeValue yields a
			// start date after today.
			int value = -RelativeValue.Value;

			switch (RelativeUnit)
			{
				case CalendarUnit.Day:
					return DateTime.Today.AddDays(value);

				case CalendarUnit.Month:
					return DateTime.Today.AddMonths(value);

				case CalendarUnit.Year:
					return DateTime.Today.AddYears(value);

				default: throw new NotSupportedException();
			}
		}

		#region プライベート変数

		private DateCriteriaType _DateCriteriaType;
		private int? _RelativeValue;
		private CalendarUnit _RelativeUnit;
		private DateTime? _AbsoluteFromDate;
		private DateTime? _AbsoluteToDate;

		#endregion

		#region プロパティ

		/// <summary>
		/// 検索の種類を取得または設定します。
		/// </summary>
		public DateCriteriaType DateCriteriaType
		{
			get { return _DateCriteriaType; }
			set
			{
				if (_DateCriteriaType != value)
				{
					_DateCriteriaType = value;
					OnPropertyChanged("DateCriteriaType");
				}
			}
		}

		/// <summary>
		/// 相対検索の間隔量を取得または設定します。
		/// </summary>
		/// <remarks>
		/// RelativeUnitとこのプロパティを組み合わせて、基準になる日付からのn日間(n月間、n年間)の動的な期間を指定できます。
		/// </remarks>
		public int? RelativeValue
		{
			get { return _RelativeValue; }
			set
			{
				if (_RelativeValue != value)
				{
					_RelativeValue = value;
					OnPropertyChanged("RelativeValue");
				}
			}
		}

		/// <summary>
		/// 相対検索の間隔の単位を取得または設定します。
		/// </summary>
		/// <remarks>
		/// RelativeValueとこのプロパティを組み合わせて、基準になる日付からのn日間(n月間、n年間)の動的な期間を指定できます。
		/// </remarks>
		public CalendarUnit RelativeUnit
		{
			get { return _RelativeUnit; }
			set
			{
				if (_RelativeUnit != value)
				{
					_RelativeUnit = value;
					OnPropertyChanged("RelativeUnit");
				}
			}
		}

		/// <summary>
		/// 絶対検索の場合の開始日を取得または設定します。
		/// </summary>
		/// <remarks>
		/// AbsoluteToDateとこのプロパティを組み合わせて、指定した期間を固定的に指定することができます。
		/// </remarks>
		public DateTime? AbsoluteFromDate
		{
			get { return _AbsoluteFromDate; }
			set
			{
				if (_AbsoluteFromDate != value)
				{
					_AbsoluteFromDate = value;
					OnPropertyChanged("AbsoluteFromDate");
				}
			}
		}

		/// <summary>
		/// 絶対検索の場合の終了日を取得または設定します。
		/// </summary>
		/// <remarks>
		/// AbsoluteFromDateとこのプロパティを組み合わせて、指定した期間を固定的に指定することができます。
		/// </remarks>
		public DateTime? AbsoluteToDate
		{
			get { return _AbsoluteToDate; }
			set
			{
				if (_AbsoluteToDate != value)
				{
					_AbsoluteToDate = value;
					OnPropertyChanged("AbsoluteToDate");
				}
			}
		}

		#endregion

		#region INotifyPropertyChanged メンバ

		/// <summary>
		/// Excluded from serialization, so it is null after deserialization until a handler is
		/// attached again.
		/// </summary>
		[NonSerialized]
		private PropertyChangedEventHandler _propertyChanged;

		public event PropertyChangedEventHandler PropertyChanged
		{
			add { this._propertyChanged += value; }
			remove { this._propertyChanged -= value; }
		}

		/// <summary>
		/// プロパティの変更を通知します。
		/// </summary>
		protected void OnPropertyChanged(string propertyName)
		{
			if (_propertyChanged != null)
				_propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
}
