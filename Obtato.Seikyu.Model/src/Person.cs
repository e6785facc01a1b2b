/*
 * Holds one customer record as a flat set of string properties. Each setter stores a new value
 * only when it differs from the current one, then raises PropertyChanged with that property's
 * name, so a listener can react field by field. The fields fall into identity, memos, three
 * parallel contact blocks (home, office, other), organisation details and two product slots. Every
 * field starts as an empty string, and no setter checks, trims or parses its input, so values are
 * kept exactly as assigned. The handler list is excluded from serialization.
 */
using System;
using System.ComponentModel;
using Obtato.Seikyu.Model.Helpers;

namespace Obtato.Seikyu.Model
{
    [Serializable]
    public class Person:INotifyPropertyChanged
    {

        /// <summary>
        /// String comparison in the setter is ordinal, so "a001" and "A001" count as different
        /// codes and the change is reported.
        /// </summary>
        private string _code = string.Empty;

        /// <summary>
        /// 得意先コードを表すプロパティ
        /// </summary>
        public string Code
        {
            get { return _code; }
            set
            {
                // Assigning null is allowed: null differs from the empty start value, so it is
                // stored, the event fires, and later reads return null rather than an empty
                // string.
                if (_code != value)
                {
                    _code = value;
                    OnPropertyChanged("Code");
                }
            }
        }

        /// <summary>
        /// Name and NameHurigana are independent. Changing one does not clear or update the other.
        /// </summary>
        private string _name = string.Empty;

        /// <summary>
        /// 得意先名を表すプロパティ
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// The reading is stored as given; nothing here derives it from Name or checks its script.
        /// </summary>
        private string _nameHurigana = string.Empty;

        /// <summary>
        /// 得意先名フリガナを表すプロパティ
        /// </summary>
        public string NameHurigana
        {
            get { return _nameHurigana; }
            set
            {
                if (_nameHurigana != value)
                {
                    _nameHurigana = value;
                    OnPropertyChanged("NameHurigana");
                }
            }
        }

        /// <summary>
        /// Kept apart from Name, so any display that joins name and honorific has to combine the
        /// two itself.
        /// </summary>
        private string _suffix = string.Empty;

        /// <summary>
        /// 敬称を表すプロパティ
        /// </summary>
        public string Suffix
        {
            get { return _suffix; }
            set
            {
                if (_suffix != value)
                {
                    _suffix = value;
                    OnPropertyChanged("Suffix");
                }
            }
        }

        /// <summary>
        /// Free text rather than a fixed set of values, so any string is accepted.
        /// </summary>
        private string _gender = string.Empty;

        /// <summary>
        /// 性別を表すプロパティ
        /// </summary>
        public string Gender
        {
            get { return _gender; }
            set
            {
                if (_gender != value)
                {
                    _gender = value;
                    OnPropertyChanged("Gender");
                }
            }
        }

        /// <summary>
        /// Stored as text, not as a DateTime, so no date format is enforced and an empty string is
        /// a valid value.
        /// </summary>
        private string _birthday = string.Empty;

        /// <summary>
        /// 出生日を表すプロパティ
        /// </summary>
        public string Birthday
        {
            get { return _birthday; }
            set
            {
                if (_birthday != value)
                {
                    _birthday = value;
                    OnPropertyChanged("Birthday");
                }
            }
        }

        /// <summary>
        /// Independent of Birthday. Setting Birthday does not recompute Age, and the two can
        /// disagree.
        /// </summary>
        private string _age = string.Empty;

        /// <summary>
        /// 年齢を表すプロパティ
        /// </summary>
        public string Age
        {
            get { return _age; }
            set
            {
                if (_age != value)
                {
                    _age = value;
                    OnPropertyChanged("Age");
                }
            }
        }

        /// <summary>
        /// HomeMemo and OfficeMemo are separate free-text notes with no length limit in this class.
        /// </summary>
        private string _homeMemo = string.Empty;

        /// <summary>
        /// 自宅メモを表すプロパティ
        /// </summary>
        public string HomeMemo
        {
            get { return _homeMemo; }
            set
            {
                if (_homeMemo != value)
                {
                    _homeMemo = value;
                    OnPropertyChanged("HomeMemo");
                }
            }
        }

        private string _officeMemo = string.Empty;

        /// <summary>
        /// 会社メモを表すプロパティ
        /// </summary>
        public string OfficeMemo
        {
            get { return _officeMemo; }
            set
            {
                if (_officeMemo != value)
                {
                    _officeMemo = value;
                    OnPropertyChanged("OfficeMemo");
                }
            }
        }

        /// <summary>
        /// Only stored. Nothing in this class uses it to pick among the home, office and other
        /// blocks.
        /// </summary>
        private string _contactType = string.Empty;

        /// <summary>
        /// 使用連絡先を表すプロパティ
        /// </summary>
        public string ContactType
        {
            get { return _contactType; }
            set
            {
                if (_contactType != value)
                {
                    _contactType = value;
                    OnPropertyChanged("ContactType");
                }
            }
        }

        /// <summary>
        /// Begins the home contact block. Keeping the postal code as a string preserves leading
        /// zeros and hyphens that a numeric type would drop.
        /// </summary>
        private string _homeAddressCode = string.Empty;
        /// <summary>
        /// 自宅郵便番号を表すプロパティ
        /// </summary>
        public string HomeAddressCode
        {
            get { return _homeAddressCode; }
            set
            {
                if (_homeAddressCode != value)
                {
                    _homeAddressCode = value;
                    OnPropertyChanged("HomeAddressCode");
                }
            }
        }

        /// <summary>
        /// The address is split over two lines. Nothing splits or joins text between them, so
        /// callers decide which part goes where.
        /// </summary>
        private string _homeAddress1 = string.Empty;

        /// <summary>
        /// 自宅住所1を表すプロパティ
        /// </summary>
        public string HomeAddress1
        {
            get { return _homeAddress1; }
            set
            {
                if (_homeAddress1 != value)
                {
                    _homeAddress1 = value;
                    OnPropertyChanged("HomeAddress1");
                }
            }
        }

        /// <summary>
        /// Second address line; it may stay empty when the first line holds the whole address.
        /// </summary>
        private string _homeAddress2 = string.Empty;

        /// <summary>
        /// 自宅住所2を表すプロパティ
        /// </summary>
        public string HomeAddress2
        {
            get { return _homeAddress2; }
            set
            {
                if (_homeAddress2 != value)
                {
                    _homeAddress2 = value;
                    OnPropertyChanged("HomeAddress2");
                }
            }
        }

        /// <summary>
        /// Phone, fax and mobile numbers are strings, so separators and leading zeros stay as
        /// entered.
        /// </summary>
        private string _homePhone = string.Empty;

        /// <summary>
        /// 自宅電話番号を表すプロパティ
        /// </summary>
        public string HomePhone
        {
            get { return _homePhone; }
            set
            {
                if (_homePhone != value)
                {
                    _homePhone = value;
                    OnPropertyChanged("HomePhone");
                }
            }
        }

        /// <summary>
        /// Home fax number. Like the phone fields, it is never normalised.
        /// </summary>
        private string _homeFAX = string.Empty;

        /// <summary>
        /// 自宅FAX番号を表すプロパティ
        /// </summary>
        public string HomeFAX
        {
            get { return _homeFAX; }
            set
            {
                if (_homeFAX != value)
                {
                    _homeFAX = value;
                    OnPropertyChanged("HomeFAX");
                }
            }
        }

        /// <summary>
        /// Home mobile number, stored as text in the same way.
        /// </summary>
        private string _homeCellPhone = string.Empty;

        /// <summary>
        /// 自宅携帯電話番号を表すプロパティ
        /// </summary>
        public string HomeCellPhone
        {
            get { return _homeCellPhone; }
            set
            {
                if (_homeCellPhone != value)
                {
                    _homeCellPhone = value;
                    OnPropertyChanged("HomeCellPhone");
                }
            }
        }

        /// <summary>
        /// Home email address, stored without any format check.
        /// </summary>
        private string _homeEmail = string.Empty;

        /// <summary>
        /// 自宅Eメールアドレスを表すプロパティ
        /// </summary>
        public string HomeEmail
        {
            get { return _homeEmail; }
            set
            {
                if (_homeEmail != value)
                {
                    _homeEmail = value;
                    OnPropertyChanged("HomeEmail");
                }
            }
        }

        /// <summary>
        /// Home web address, stored as entered.
        /// </summary>
        private string _homeWeb = string.Empty;

        /// <summary>
        /// 自宅HPアドレスを表すプロパティ
        /// </summary>
        public string HomeWeb
        {
            get { return _homeWeb; }
            set
            {
                if (_homeWeb != value)
                {
                    _homeWeb = value;
                    OnPropertyChanged("HomeWeb");
                }
            }
        }

        /// <summary>
        /// The office block mirrors the home block field for field, each with its own event name,
        /// so a change in one block never reports a change in the other.
        /// </summary>
        private string _officeAddressCode = string.Empty;

        /// <summary>
        /// 会社郵便番号を表すプロパティ
        /// </summary>
        public string OfficeAddressCode
        {
            get { return _officeAddressCode; }
            set
            {
                if (_officeAddressCode != value)
                {
                    _officeAddressCode = value;
                    OnPropertyChanged("OfficeAddressCode");
                }
            }
        }

        /// <summary>
        /// Office address, split over two lines in the same way as the home address.
        /// </summary>
        private string _officeAddress1 = string.Empty;

        /// <summary>
        /// 会社住所1を表すプロパティ
        /// </summary>
        public string OfficeAddress1
        {
            get { return _officeAddress1; }
            set
            {
                if (_officeAddress1 != value)
                {
                    _officeAddress1 = value;
                    OnPropertyChanged("OfficeAddress1");
                }
            }
        }

        private string _officeAddress2 = string.Empty;

        /// <summary>
        /// 会社住所2を表すプロパティ
        /// </summary>
        public string OfficeAddress2
        {
            get { return _officeAddress2; }
            set
            {
                if (_officeAddress2 != value)
                {
                    _officeAddress2 = value;
                    OnPropertyChanged("OfficeAddress2");
                }
            }
        }

        /// <summary>
        /// Office phone, fax and mobile numbers follow the same text-only rule as the home ones.
        /// </summary>
        private string _officePhone = string.Empty;

        /// <summary>
        /// 会社電話番号を表すプロパティ
        /// </summary>
        public string OfficePhone
        {
            get { return _officePhone; }
            set
            {
                if (_officePhone != value)
                {
                    _officePhone = value;
                    OnPropertyChanged("OfficePhone");
                }
            }
        }

        private string _officeFAX = string.Empty;

        /// <summary>
        /// 会社FAX番号を表すプロパティ
        /// </summary>
        public string OfficeFAX
        {
            get { return _officeFAX; }
            set
            {
                if (_officeFAX != value)
                {
                    _officeFAX = value;
                    OnPropertyChanged("OfficeFAX");
                }
            }
        }

        private string _officeCellPhone = string.Empty;

        /// <summary>
        /// 会社携帯電話番号を表すプロパティ
        /// </summary>
        public string OfficeCellPhone
        {
            get { return _officeCellPhone; }
            set
            {
                if (_officeCellPhone != value)
                {
                    _officeCellPhone = value;
                    OnPropertyChanged("OfficeCellPhone");
                }
            }
        }

        /// <summary>
        /// Office email and web address are stored as entered.
        /// </summary>
        private string _officeEmail = string.Empty;

        /// <summary>
        /// 会社Eメールアドレスを表すプロパティ
        /// </summary>
        public string OfficeEmail
        {
            get { return _officeEmail; }
            set
            {
                if (_officeEmail != value)
                {
                    _officeEmail = value;
                    OnPropertyChanged("OfficeEmail");
                }
            }
        }

        private string _officeWeb = string.Empty;

        /// <summary>
        /// 会社HPアドレスを表すプロパティ
        /// </summary>
        public string OfficeWeb
        {
            get { return _officeWeb; }
            set
            {
                if (_officeWeb != value)
                {
                    _officeWeb = value;
                    OnPropertyChanged("OfficeWeb");
                }
            }
        }

        /// <summary>
        /// The third contact block has the same seven fields as home and office.
        /// </summary>
        private string _otherAddressCode = string.Empty;

        /// <summary>
        /// その他郵便番号を表すプロパティ
        /// </summary>
        public string OtherAddressCode
        {
            get { return _otherAddressCode; }
            set
            {
                if (_otherAddressCode != value)
                {
                    _otherAddressCode = value;
                    OnPropertyChanged("OtherAddressCode");
                }
            }
        }

        /// <summary>
        /// Other address, again split over two lines.
        /// </summary>
        private string _otherAddress1 = string.Empty;

        /// <summary>
        /// その他住所1を表すプロパティ
        /// </summary>
        public string OtherAddress1
        {
            get { return _otherAddress1; }
            set
            {
                if (_otherAddress1 != value)
                {
                    _otherAddress1 = value;
                    OnPropertyChanged("OtherAddress1");
                }
            }
        }

        private string _otherAddress2 = string.Empty;

        /// <summary>
        /// その他住所2を表すプロパティ
        /// </summary>
        public string OtherAddress2
        {
            get { return _otherAddress2; }
            set
            {
                if (_otherAddress2 != value)
                {
                    _otherAddress2 = value;
                    OnPropertyChanged("OtherAddress2");
                }
            }
        }

        /// <summary>
        /// Other phone, fax and mobile numbers, stored as text.
        /// </summary>
        private string _otherPhone = string.Empty;

        /// <summary>
        /// その他電話番号を表すプロパティ
        /// </summary>
        public string OtherPhone
        {
            get { return _otherPhone; }
            set
            {
                if (_otherPhone != value)
                {
                    _otherPhone = value;
                    OnPropertyChanged("OtherPhone");
                }
            }
        }

        private string _otherFAX = string.Empty;

        /// <summary>
        /// その他FAX番号を表すプロパティ
        /// </summary>
        public string OtherFAX
        {
            get { return _otherFAX; }
            set
            {
                if (_otherFAX != value)
                {
                    _otherFAX = value;
                    OnPropertyChanged("OtherFAX");
                }
            }
        }

        private string _otherCellPhone = string.Empty;

        /// <summary>
        /// その他携帯電話番号を表すプロパティ
        /// </summary>
        public string OtherCellPhone
        {
            get { return _otherCellPhone; }
            set
            {
                if (_otherCellPhone != value)
                {
                    _otherCellPhone = value;
                    OnPropertyChanged("OtherCellPhone");
                }
            }
        }

        /// <summary>
        /// Other email and web address, stored as entered.
        /// </summary>
        private string _otherEmail = string.Empty;

        /// <summary>
        /// その他Eメールアドレスを表すプロパティ
        /// </summary>
        public string OtherEmail
        {
            get { return _otherEmail; }
            set
            {
                if (_otherEmail != value)
                {
                    _otherEmail = value;
                    OnPropertyChanged("OtherEmail");
                }
            }
        }

        private string _otherWeb = string.Empty;

        /// <summary>
        /// その他HPアドレスを表すプロパティ
        /// </summary>
        public string OtherWeb
        {
            get { return _otherWeb; }
            set
            {
                if (_otherWeb != value)
                {
                    _otherWeb = value;
                    OnPropertyChanged("OtherWeb");
                }
            }
        }

        /// <summary>
        /// The property is spelled Oranization and the event name uses the same spelling, so
        /// bindings and listeners must use it as it stands.
        /// </summary>
        private string _oranization = string.Empty;

        /// <summary>
        /// 団体名を表すプロパティ
        /// </summary>
        public string Oranization
        {
            get { return _oranization; }
            set
            {
                if (_oranization != value)
                {
                    _oranization = value;
                    OnPropertyChanged("Oranization");
                }
            }
        }

        /// <summary>
        /// Reading of the organisation name. Like NameHurigana, it is not tied to the name it goes
        /// with.
        /// </summary>
        private string _oranizationHurigana = string.Empty;

        /// <summary>
        /// 団体フリガナを表すプロパティ
        /// </summary>
        public string OranizationHurigana
        {
            get { return _oranizationHurigana; }
            set
            {
                if (_oranizationHurigana != value)
                {
                    _oranizationHurigana = value;
                    OnPropertyChanged("OranizationHurigana");
                }
            }
        }

        /// <summary>
        /// Department and JobTitle are plain text with no list of allowed values.
        /// </summary>
        private string _department = string.Empty;

        /// <summary>
        /// 所属部署を表すプロパティ
        /// </summary>
        public string Department
        {
            get { return _department; }
            set
            {
                if (_department != value)
                {
                    _department = value;
                    OnPropertyChanged("Department");
                }
            }
        }

        private string _jobTitle = string.Empty;

        /// <summary>
        /// 役職を表すプロパティ
        /// </summary>
        public string JobTitle
        {
            get { return _jobTitle; }
            set
            {
                if (_jobTitle != value)
                {
                    _jobTitle = value;
                    OnPropertyChanged("JobTitle");
                }
            }
        }

        /// <summary>
        /// Product1 and Product2 are plain strings, not references to Product objects, so renaming
        /// a product elsewhere does not change them.
        /// </summary>
        private string _product1 = string.Empty;

        /// <summary>
        /// 商品1を表すプロパティ
        /// </summary>
        public string Product1
        {
            get { return _product1; }
            set
            {
                if (_product1 != value)
                {
                    _product1 = value;
                    OnPropertyChanged("Product1");
                }
            }
        }

        private string _product2 = string.Empty;

        /// <summary>
        /// 商品2を表すプロパティ
        /// </summary>
        public string Product2
        {
            get { return _product2; }
            set
            {
                if (_product2 != value)
                {
                    _product2 = value;
                    OnPropertyChanged("Product2");
                }
            }
        }



        /// <summary>
        /// Excluded from serialization, so subscribers are not written out with the customer data
        /// and a deserialized record starts with none.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Explicit accessors place subscriptions in the non-serialized field above.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        /// <summary>
        /// Private here, unlike in the other model classes, so only Person's own setters can raise
        /// the event.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
