/*
 * Computes a from/to date range for a search: no range, a relative span ending today, or explicit
 * from and to dates. GetFromDate and GetToDate pick their result by DateCriteriaType, with the
 * relative start computed from RelativeValue and RelativeUnit by counting back from
 * DateTime.Today. Every setter raises PropertyChanged and then ValueChanged only when the value
 * actually changes, and the two enums are stored in XML as strings.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model {
    /// <summary>
    /// 帳票を出力するときの検索条件を表します。
    /// </summary>
    [Serializable]
    public class DateCriteria : INotifyPropertyChanged,INotifyValueChanged
    {
        /// <summary>
        /// 日付検索種別を保持します。
        /// </summary>
        private DateCriteriaType _dateCriteriaType;
        /// <summary>
        /// 相対日付検索日数を保持します。
        /// </summary>
        private int? _relativeValue;
        /// <summary>
        /// 相対日付検索単位を保持します。
        /// </summary>
        private CalendarUnit _relativeUnit;
        /// <summary>
        /// From日付を保持します。
        /// </summary>
        private DateTime? _absoluteFromDate;
        /// <summary>
        /// To日付を保持します。
        /// </summary>
        private DateTime? _absoluteToDate;

        /// <summary>
        /// All fields keep their defaults: RelativeValue and both absolute dates are null, and both
        /// enums hold their zero value.
        /// </summary>
        public DateCriteria()
        {
        }

        #region Methods

        /// <summary>
        /// 検索日付From を取得します。
        /// </summary>
        public DateTime? GetFromDate()
        {
            // Undefined enum values, such as an integer cast to DateCriteriaType, fall to the
            // default branch and throw NotSupportedException; GetToDate shares this rule.
            switch (DateCriteriaType)
            {
                case DateCriteriaType.None:
                    return null;

                case DateCriteriaType.Relative:
                    // May be null when RelativeValue has not been set, so a relative criterion can
                    // still yield no lower bound.
                    return GetRelativeDateTime();

                case DateCriteriaType.Absolute:
                    // Returned as stored; nothing checks that it falls before AbsoluteToDate.
                    return AbsoluteFromDate;

                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// 検索日付To を取得します。
        /// </summary>
        public DateTime? GetToDate()
        {
            switch (DateCriteriaType)
            {
                case DateCriteriaType.None:
                    return null;

                case DateCriteriaType.Relative:
                    // A relative range always ends at DateTime.Today, the current local date at
                    // 00:00, regardless of RelativeValue; it is never null even when the from date
                    // is.
                    return DateTime.Today;

                case DateCriteriaType.Absolute:
                    return AbsoluteToDate;

                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// 相対日付を取得します。
        /// </summary>
        private DateTime? GetRelativeDateTime()
        {
            if (!RelativeValue.HasValue) return null;
            // The count is negated so that a positive RelativeValue reaches back into the past,
            // e.g. 7 with Day gives today minus seven days; a negative value moves the start after
            // today.
            var value = -RelativeValue.Value;
            switch (RelativeUnit)
            {
                case CalendarUnit.Day:
                    return DateTime.Today.AddDays(value);

                case CalendarUnit.Month:
                    // AddMonths keeps the day of month when it exists and otherwise clamps to the
                    // last day, so going back 3 months from day 31 into a 30-day month lands on
                    // day 30.
                    return DateTime.Today.AddMonths(value);

                case CalendarUnit.Year:
                    // AddYears likewise turns a leap day into day 28 of February when the target
                    // year is not a leap year.
                    return DateTime.Today.AddYears(value);

                default:
                    // Reached only for a RelativeUnit value that is not Day, Month or Year; a
                    // result outside the DateTime range throws ArgumentOutOfRangeException from
                    // the Add call instead.
                    throw new NotSupportedException();
            }
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// 日付検索種別を取得または設定します。
        /// </summary>
        [XmlIgnore]
        public DateCriteriaType DateCriteriaType
        {
            get { return _dateCriteriaType; }
            set
            {
                if (_dateCriteriaType != value)
                {
                    _dateCriteriaType = value;
                    OnPropertyChanged("DateCriteriaType");
                    OnValueChanged("DateCriteriaType");
                }
            }
        }

        /// <summary>
        /// 日付検索種別の文字列を取得または設定します。serialize用
        /// </summary>
        [XmlElement("DateCriteriaType")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string DateCriteriaTypeForStore
        {
            get
            {
                return DateCriteriaType.ToString();
            }
            set
            {
                // Parses the XML text through the typed setter, so events fire; an unknown or null
                // name throws from Enum.Parse and aborts deserialization.
                DateCriteriaType = (DateCriteriaType)Enum.Parse(typeof(DateCriteriaType), value);
            }
        }

        /// <summary>
        /// 相対日付検索日数を取得または設定します。
        /// </summary>
        public int? RelativeValue
        {
            get { return _relativeValue; }
            set
            {
                // Lifted int? comparison: null to null is no change, while null to 0 or 0 to null
                // is one.
                if (_relativeValue != value)
                {
                    _relativeValue = value;
                    OnPropertyChanged("RelativeValue");
                    OnValueChanged("RelativeValue");
                }
            }
        }

        /// <summary>
        /// 相対日付検索単位を取得または設定します。
        /// </summary>
        [XmlIgnore]
        public CalendarUnit RelativeUnit
        {
            get { return _relativeUnit; }
            set
            {
                if (_relativeUnit != value)
                {
                    _relativeUnit = value;
                    OnPropertyChanged("RelativeUnit");
                    OnValueChanged("RelativeUnit");
                }
            }
        }

        /// <summary>
        /// 相対日付検索単位の文字列を取得または設定します。serialize用
        /// </summary>
        [XmlElement("RelativeUnit")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string RelativeUnitForStore
        {
            get
            {
                return RelativeUnit.ToString();
            }
            set
            {
                RelativeUnit = (CalendarUnit)Enum.Parse(typeof(CalendarUnit), value);
            }
        }

        /// <summary>
        /// From日付を取得または設定します。
        /// </summary>
        public DateTime? AbsoluteFromDate
        {
            get { return _absoluteFromDate; }
            set
            {
                // DateTime equality compares ticks only, so assigning the same instant with a
                // different DateTimeKind raises no event and keeps the old Kind.
                if (_absoluteFromDate != value)
                {
                    _absoluteFromDate = value;
                    OnPropertyChanged("AbsoluteFromDate");
                    OnValueChanged("AbsoluteFromDate");
                }
            }
        }

        /// <summary>
        /// To日付を取得または設定します。
        /// </summary>
        public DateTime? AbsoluteToDate
        {
            get { return _absoluteToDate; }
            set
            {
                if (_absoluteToDate != value)
                {
                    _absoluteToDate = value;
                    OnPropertyChanged("AbsoluteToDate");
                    OnValueChanged("AbsoluteToDate");
                }
            }
        }

        #endregion Properties

        #region INotifyPropertyChanged メンバ

        /// <summary>
        /// PropertyChanged は、プロパティ値の変更時に発生します。
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティー値の変更を通知します。
        /// </summary>
        /// <param name="propertyName">変更されたプロパティ名</param>
        private void OnPropertyChanged(string propertyName)
        {
            // Both notifications are skipped when nobody is subscribed, as after binary
            // deserialization because the event fields are NonSerialized.
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion INotifyPropertyChanged メンバ

        #region IValueChanged

        /// <summary>
        /// プロパティの値が変更されたときに発生します。
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        /// <summary>
        /// プロパティ値の変更を通知します。
        /// </summary>
        /// <param name="propertyName">プロパティ値が変更を受けたプロパティ名</param>
        private void OnValueChanged(string propertyName)
        {
            if (ValueChanged != null)
            {
                this.ValueChanged(this, new ValueChangedEventArgs(propertyName));
            }
        }

        #endregion IValueChanged
    }
}
