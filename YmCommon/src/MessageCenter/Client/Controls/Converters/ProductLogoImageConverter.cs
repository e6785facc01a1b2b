/*
 * Maps an integer code to a logo Canvas for a WPF binding. The Canvas objects are supplied from
 * outside through dependency properties on the converter instance and are read each time Convert
 * runs, so a property that was never set yields null for its codes. Convert first compares the
 * whole code against fixed negative values, one for each multiple of ten from -8190 to -8000, and
 * each of these selects one property. If none matches, Convert splits the code into value / 1000
 * and value % 10 and chooses among the grouped logos for groups 1 to 5. All other input gives
 * null, and ConvertBack also gives null.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Controls;

namespace Obtato.MessageCenter.Client.Controls.Converters
{
    #region 製品ロゴ用のコンバータ
    /// <summary>
    /// Derives from DependencyObject so each logo property can be set or bound from XAML.
    /// ValueConversion declares the int-to-Canvas direction for tools only and adds no runtime
    /// check.
    /// </summary>
    [ValueConversion(typeof(int), typeof(Canvas))]
    internal class ProductLogoImageConverter : DependencyObject, IValueConverter
    {
        #region 財務会計
        /// <summary>
        /// Registered with no metadata, so the default is null. This holds for every logo property
        /// in this class, and Convert hands that null to the binding when the matching property was
        /// never set.
        /// </summary>
        public static readonly DependencyProperty KaikeiLogoCanvasProperty = DependencyProperty.Register("KaikeiLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));

        public Canvas KaikeiLogoCanvas
        {
            // Returned for group 1 codes whose last digit is not zero, for example 1231 (1231 /
            // 1000 = 1, 1231 % 10 = 1).
            get
            {
                // GetValue returns the effective value, so a binding, resource reference or style
                // setter on this property is seen here, not only a direct assignment.
                return (Canvas)GetValue(KaikeiLogoCanvasProperty);
            }
            set
            {
                // A new value affects only later Convert calls. Targets that have already
                // converted a code keep their earlier Canvas until their binding re-evaluates,
                // because the converter does not signal the change to them.
                SetValue(KaikeiLogoCanvasProperty, value);
            }
        }
        #endregion
        #region 給与奉行
        /// <summary>給与ボタン用Canvas </summary>
        public static readonly DependencyProperty KyuyoLogoCanvasProperty = DependencyProperty.Register("KyuyoLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>給与ボタン用Canvas </summary>
        public Canvas KyuyoLogoCanvas
        {
            get
            {
                return (Canvas)GetValue(KyuyoLogoCanvasProperty);
            }
            set
            {
                SetValue(KyuyoLogoCanvasProperty, value);
            }
        }
        #endregion
        #region 販売奉行
        /// <summary>販売ボタン用Canvas </summary>
        public static readonly DependencyProperty HanbaiLogoCanvasProperty = DependencyProperty.Register("HanbaiLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>販売ボタン用Canvas </summary>
        public Canvas HanbaiLogoCanvas
        {
            // Read for any code from 2000 to 2999; the last digit is not checked for this group.
            get
            {
                return (Canvas)GetValue(HanbaiLogoCanvasProperty);
            }
            set
            {
                SetValue(HanbaiLogoCanvasProperty, value);
            }
        }
        #endregion
        #region 青色申告奉行
        /// <summary>青色ボタン用Canvas </summary>
        public static readonly DependencyProperty AoiroLogoCanvasProperty = DependencyProperty.Register("AoiroLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>青色ボタン用Canvas </summary>
        public Canvas AoiroLogoCanvas
        {
            // Read for group 1 codes ending in zero, such as 1000 or 1230.
            get
            {
                return (Canvas)GetValue(AoiroLogoCanvasProperty);
            }
            set
            {
                SetValue(AoiroLogoCanvasProperty, value);
            }
        }
        #endregion
        #region 計算奉行
        /// <summary>計算奉行用Canvas </summary>
        public static readonly DependencyProperty KeisanLogoCanvasProperty = DependencyProperty.Register("KeisanLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>計算奉行用Canvas </summary>
        public Canvas KeisanLogoCanvas
        {
            get
            {
                return (Canvas)GetValue(KeisanLogoCanvasProperty);
            }
            set
            {
                SetValue(KeisanLogoCanvasProperty, value);
            }
        }
        #endregion
        #region 請求奉行
        /// <summary>請求ボタン用Canvas </summary>
        public static readonly DependencyProperty SeikyuLogoCanvasProperty = DependencyProperty.Register("SeikyuLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>請求ボタン用Canvas </summary>
        public Canvas SeikyuLogoCanvas
        {
            // Read for codes from 5000 to 5999.
            get
            {
                return (Canvas)GetValue(SeikyuLogoCanvasProperty);
            }
            set
            {
                SetValue(SeikyuLogoCanvasProperty, value);
            }
        }
        #endregion
        #region 顧客奉行
        /// <summary>顧客ボタン用Canvas </summary>
        public static readonly DependencyProperty KokyakuLogoCanvasProperty = DependencyProperty.Register("KokyakuLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>顧客ボタン用Canvas </summary>
        public Canvas KokyakuLogoCanvas
        {
            // Read for codes from 4000 to 4999.
            get
            {
                return (Canvas)GetValue(KokyakuLogoCanvasProperty);
            }
            set
            {
                SetValue(KokyakuLogoCanvasProperty, value);
            }
        }
        #endregion


        #region ロゴ画像
        #region NX会計
        /// <summary>NX会計ロゴ用Canvas </summary>
        public static readonly DependencyProperty NxKaikeiLogoCanvasProperty = DependencyProperty.Register("NxKaikeiLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>NX会計ボタン用Canvas </summary>
        public Canvas NxKaikeiLogoCanvas
        {
            get
            {
                // Returned only for the exact code -8080. A nearby value such as -8085 matches no
                // exact case, and its prefix of -8 matches no group, so it yields null.
                return (Canvas)GetValue(NxKaikeiLogoCanvasProperty);
            }
            set
            {
                SetValue(NxKaikeiLogoCanvasProperty, value);
            }
        }
        #endregion
        #region NX商魂
        /// <summary>NX商魂ロゴ用Canvas </summary>
        public static readonly DependencyProperty NxCommerceLogoCanvasProperty = DependencyProperty.Register("NxCommerceLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>NX商魂ボタン用Canvas </summary>
        public Canvas NxCommerceLogoCanvas
        {
            get
            {
                return (Canvas)GetValue(NxCommerceLogoCanvasProperty);
            }
            set
            {
                SetValue(NxCommerceLogoCanvasProperty, value);
            }
        }
        #endregion
        #region NX経費計算
        /// <summary>NX経費計算ロゴ用Canvas </summary>
        public static readonly DependencyProperty NxExpenseLogoCanvasProperty = DependencyProperty.Register("NxExpenseLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>NX経費計算ボタン用Canvas </summary>
        public Canvas NxExpenseLogoCanvas
        {
            get
            {
                return (Canvas)GetValue(NxExpenseLogoCanvasProperty);
            }
            set
            {
                SetValue(NxExpenseLogoCanvasProperty, value);
            }
        }
        #endregion
        #region NX証憑
        /// <summary>NX証憑ロゴ用Canvas </summary>
        public static readonly DependencyProperty NxVouchersLogoCanvasProperty = DependencyProperty.Register("NxVouchersLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>NX証憑ボタン用Canvas </summary>
        public Canvas NxVouchersLogoCanvas
        {
            get
            {
                return (Canvas)GetValue(NxVouchersLogoCanvasProperty);
            }
            set
            {
                SetValue(NxVouchersLogoCanvasProperty, value);
            }
        }
        #endregion
        #region 会計奉行ネットサービス
        /// <summary>会計奉行ネットサービスボタン用Canvas </summary>
        public static readonly DependencyProperty KaikeiOLLogoCanvasProperty = DependencyProperty.Register("KaikeiOLLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>会計奉行ネットサービスボタン用Canvas </summary>
        public Canvas KaikeiOLLogoCanvas
        {
            get
            {
                return (Canvas)GetValue(KaikeiOLLogoCanvasProperty);
            }
            set
            {
                SetValue(KaikeiOLLogoCanvasProperty, value);
            }
        }
        #endregion
        #region 白色申告ネットサービス
        /// <summary>白色申告ネットサービスボタン用Canvas </summary>
        public static readonly DependencyProperty SiroiroLogoCanvasProperty = DependencyProperty.Register("SiroiroLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>白色申告ネットサービスボタン用Canvas </summary>
        public Canvas SiroiroLogoCanvas
        {
            get
            {
                return (Canvas)GetValue(SiroiroLogoCanvasProperty);
            }
            set
            {
                SetValue(SiroiroLogoCanvasProperty, value);
            }
        }
        #endregion
        #region 青色申告ネットサービス
        /// <summary>青色申告ネットサービスボタン用Canvas </summary>
        public static readonly DependencyProperty AoiroOLLogoCanvasProperty = DependencyProperty.Register("AoiroOLLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>青色申告ネットサービスボタン用Canvas </summary>
        public Canvas AoiroOLLogoCanvas
        {
            get
            {
                return (Canvas)GetValue(AoiroOLLogoCanvasProperty);
            }
            set
            {
                SetValue(AoiroOLLogoCanvasProperty, value);
            }
        }
        #endregion
        #region PERSON給与ネットサービス
        /// <summary>PERSON給与ネットサービスボタン用Canvas </summary>
        public static readonly DependencyProperty MyNumberOLLogoCanvasProperty = DependencyProperty.Register("MyNumberOLLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>PERSON給与ネットサービスボタン用Canvas </summary>
        public Canvas MyNumberOLLogoCanvas
        {
            get
            {
                return (Canvas)GetValue(MyNumberOLLogoCanvasProperty);
            }
            set
            {
                SetValue(MyNumberOLLogoCanvasProperty, value);
            }
        }
        #endregion
        #region データ明細書
        /// <summary>データ明細書用Canvas </summary>
        public static readonly DependencyProperty MeisaiOLLogoCanvasProperty = DependencyProperty.Register("MeisaiOLLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>データ明細書用Canvas </summary>
        public Canvas MeisaiOLLogoCanvas
        {
            get
            {
                return (Canvas)GetValue(MeisaiOLLogoCanvasProperty);
            }
            set
            {
                SetValue(MeisaiOLLogoCanvasProperty, value);
            }
        }
        #endregion
        #region NX給与エントリー
        /// <summary>NX給与エントリー用Canvas </summary>
        public static readonly DependencyProperty NxPayrollEntryLogoCanvasProperty = DependencyProperty.Register("NxPayrollEntryLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>NX給与エントリー用Canvas </summary>
        public Canvas NxPayrollEntryLogoCanvas
        {
            get
            {
                return (Canvas)GetValue(NxPayrollEntryLogoCanvasProperty);
            }
            set
            {
                SetValue(NxPayrollEntryLogoCanvasProperty, value);
            }
        }
        #endregion
        #region NX奉行給与計算
        /// <summary>NX奉行給与計算ロゴ用Canvas </summary>
        public static readonly DependencyProperty NxPayrollStandardLogoCanvasProperty = DependencyProperty.Register("NxPayrollStandardLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>NX奉行給与計算ボタン用Canvas </summary>
        public Canvas NxPayrollStandardLogoCanvas
        {
            get
            {
                return (Canvas)GetValue(NxPayrollStandardLogoCanvasProperty);
            }
            set
            {
                SetValue(NxPayrollStandardLogoCanvasProperty, value);
            }
        }
        #endregion
        #region NX勤怠
        /// <summary>NX勤怠ロゴ用Canvas </summary>
        public static readonly DependencyProperty NxAttendexLogoCanvasProperty = DependencyProperty.Register("NxAttendexLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>NX勤怠ロゴ用Canvas </summary>
        public Canvas NxAttendexLogoCanvas
        {
            get
            {
                return (Canvas)GetValue(NxAttendexLogoCanvasProperty);
            }
            set
            {
                SetValue(NxAttendexLogoCanvasProperty, value);
            }
        }
        #endregion
        #region 人事奉行Web
        /// <summary>人事奉行Webロゴ用Canvas </summary>
        public static readonly DependencyProperty NxHrisLogoCanvasProperty = DependencyProperty.Register("NxHrisLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>人事奉行Webロゴ用Canvas </summary>
        public Canvas NxHrisLogoCanvas
        {
            get
            {
                return (Canvas)GetValue(NxHrisLogoCanvasProperty);
            }
            set
            {
                SetValue(NxHrisLogoCanvasProperty, value);
            }
        }
        #endregion
        #region NX販売
        /// <summary>NX販売用Canvas </summary>
        public static readonly DependencyProperty MisocaLogoCanvasProperty = DependencyProperty.Register("MisocaLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>NX販売用Canvas </summary>
        public Canvas MisocaLogoCanvas
        {
            get
            {
                return (Canvas)GetValue(MisocaLogoCanvasProperty);
            }
            set
            {
                SetValue(MisocaLogoCanvasProperty, value);
            }
        }
        #endregion
        #region 従業員ネット
        /// <summary>従業員ネット用Canvas </summary>
        public static readonly DependencyProperty EmployeeOLLogoCanvasProperty = DependencyProperty.Register("EmployeeOLLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>従業員ネット用Canvas </summary>
        public Canvas EmployeeOLLogoCanvas
        {
            get
            {
                return (Canvas)GetValue(EmployeeOLLogoCanvasProperty);
            }
            set
            {
                SetValue(EmployeeOLLogoCanvasProperty, value);
            }
        }
        #endregion
        #region 脱OER分配奉行
        /// <summary>脱OER分配奉行用Canvas </summary>
        public static readonly DependencyProperty ZEXTLogoCanvasProperty = DependencyProperty.Register("ZEXTLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>脱OER分配奉行用Canvas </summary>
        public Canvas ZEXTLogoCanvas
        {
            get
            {
                return (Canvas)GetValue(ZEXTLogoCanvasProperty);
            }
            set
            {
                SetValue(ZEXTLogoCanvasProperty, value);
            }
        }
        #endregion
        #region 日本紛争案件管理奉行
        /// <summary>日本紛争案件管理奉行用Canvas </summary>
        public static readonly DependencyProperty HrasstLogoCanvasProperty = DependencyProperty.Register("HrasstLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>日本紛争案件管理奉行用Canvas </summary>
        public Canvas HrasstLogoCanvas
        {
            get
            {
                return (Canvas)GetValue(HrasstLogoCanvasProperty);
            }
            set
            {
                SetValue(HrasstLogoCanvasProperty, value);
            }
        }
        #endregion
        #region NX従費計算
        /// <summary>NX従費計算奉行用Canvas </summary>
        public static readonly DependencyProperty NxexpmidLogoCanvasProperty = DependencyProperty.Register("NxexpmidLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>NX従費計算奉行用Canvas </summary>
        public Canvas NxExpMidLogoCanvas
        {
            // This property is registered under the name NxexpmidLogoCanvas, which differs in
            // letter case from this CLR property. Any lookup by registered name needs that exact
            // spelling.
            get
            {
                return (Canvas)GetValue(NxexpmidLogoCanvasProperty);
            }
            set
            {
                SetValue(NxexpmidLogoCanvasProperty, value);
            }
        }
        #endregion
        #region Y-CAS旅費・交通費精算
        /// <summary>Y-CAS旅費・交通費精算奉行用Canvas </summary>
        public static readonly DependencyProperty YCasLogoCanvasProperty = DependencyProperty.Register("YCasLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>Y-CAS旅費・交通費精算奉行用Canvas </summary>
        public Canvas YCasLogoCanvas
        {
            get
            {
                return (Canvas)GetValue(YCasLogoCanvasProperty);
            }
            set
            {
                SetValue(YCasLogoCanvasProperty, value);
            }
        }
        #endregion
        #region Y-BANK奉行
        /// <summary>Y-BANK奉行奉行用Canvas </summary>
        public static readonly DependencyProperty YBankLogoCanvasProperty = DependencyProperty.Register("YBankLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>Y-BANK奉行奉行用Canvas </summary>
        public Canvas YBankLogoCanvas
        {
            get
            {
                return (Canvas)GetValue(YBankLogoCanvasProperty);
            }
            set
            {
                SetValue(YBankLogoCanvasProperty, value);
            }
        }
        #endregion
        #region   つなぐクラウド（AI記帳）
        /// <summary>つなぐクラウド（AI記帳）奉行用Canvas </summary>
        public static readonly DependencyProperty AiKichoLogoCanvasProperty = DependencyProperty.Register("AiKichoLogoCanvas", typeof(Canvas), typeof(ProductLogoImageConverter));
        /// <summary>つなぐクラウド（AI記帳）奉行用Canvas </summary>
        public Canvas AiKichoLogoCanvas
        {
            get
            {
                return (Canvas)GetValue(AiKichoLogoCanvasProperty);
            }
            set
            {
                SetValue(AiKichoLogoCanvasProperty, value);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// The lookup runs in two stages: the exact switch on the whole code, then the group
        /// switch. Example: -8050 returns MisocaLogoCanvas in the first stage. 2400 misses every
        /// exact case and gives prefix 2, so HanbaiLogoCanvas is returned. -8055 misses both
        /// stages, since -8055 / 1000 is -8, and yields null.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null, a string or a boxed long fails this test and goes straight to the final
            // null.
            if (value is int)
            {
                int sellerNo = (int)value;
                // Both parts are computed before the exact switch, but only the group switch reads
                // them. Truncating division gives prefix -8 for every listed negative code, which
                // is outside groups 1 to 5, so the two switches never compete for the same value.
                int prefix = sellerNo / 1000; //先頭1桁　製品番号
                int postfix = sellerNo % 10; //末尾1桁　製品バージョン

                // Cases are matched by value, not by their order in the source, so listing -8070
                // before -8050 or -8170 before -8160 changes nothing. C# rejects duplicate labels,
                // so each code selects exactly one property.
                switch (sellerNo)
                {
                    ///会計奉行ネットサービス
                    case -8000:
                        // A matched case returns at once, so the group switch is not consulted for
                        // these codes.
                        return KaikeiOLLogoCanvas;
                    ///青色申告ネットサービス
                    case -8010:
                        return AoiroOLLogoCanvas;
                    ///白色申告ネットサービス
                    case -8020:
                        return SiroiroLogoCanvas;
                    ///データ明細書
                    case -8030:
                        return MeisaiOLLogoCanvas;
                    ///NX給与エントリー
                    case -8040:
                        return NxPayrollEntryLogoCanvas;
                    ///NX奉行給与計算
                    case -8070:
                        return NxPayrollStandardLogoCanvas;
                    ///NX販売
                    case -8050:
                        return MisocaLogoCanvas;
                    ///従業員ネット
                    case -8060:
                        return EmployeeOLLogoCanvas;
                    ///NX会計
                    case -8080:
                        return NxKaikeiLogoCanvas;
                    ///NX商魂
                    case -8090:
                        return NxCommerceLogoCanvas;
                    ///NX経費計算
                    case -8100:
                        return NxExpenseLogoCanvas;
                    ///NX証憑
                    case -8110:
                        return NxVouchersLogoCanvas;
                    ///NX勤怠
                    case -8120:
                        return NxAttendexLogoCanvas;
                    ///人事奉行Web
                    case -8130:
                        return NxHrisLogoCanvas;
                    ///脱OER分配奉行
                    case -8140:
                        return ZEXTLogoCanvas;
                    ///Y-CAS旅費交通費精算
                    case -8150 :
                        return YCasLogoCanvas;
                    ///NX従業員(中期対応)
                    case -8170:
                        return NxExpMidLogoCanvas;
                    ///Y-CAS Y-BANK
                    case -8160:
                        return YBankLogoCanvas;
                    ///日本紛争管理奉行
                    case -8180:
                        return HrasstLogoCanvas;
                    ///つなぐ記帳クラウド
                    case -8190:
                        // This is the last exact code. Values beyond it, such as -8200, or values
                        // between the steps, such as -8195, fall through to the group switch and
                        // then to null.
                        return AiKichoLogoCanvas;
                }

                // This fallback grouping is the same as in the button converter: the prefix picks
                // the group, and only groups 1 and 3 look at the last digit.
                switch (prefix)
                {
                    //会計奉行
                    case 1:
                        // Prefix 1 means the code is 1000 to 1999, so postfix is 0 to 9 here, and
                        // only 0 picks AoiroLogoCanvas.
                        if (postfix == 0)
                        {
                            return AoiroLogoCanvas;
                        }
                        else
                        {
                            return KaikeiLogoCanvas;
                        }

                    //販売奉行
                    case 2:
                        return HanbaiLogoCanvas;

                    //給与奉行
                    case 3:
                        // Same split for group 3: a code ending in 0, such as 3120, goes to
                        // KeisanLogoCanvas, and any other code from 3000 to 3999, such as 3125,
                        // goes to KyuyoLogoCanvas.
                        if (postfix == 0)
                        {
                            return KeisanLogoCanvas;
                        }
                        else
                        {
                            return KyuyoLogoCanvas;
                        }

                    //顧客奉行
                    case 4:
                        return KokyakuLogoCanvas;
                    //請求奉行
                    case 5:
                        return SeikyuLogoCanvas;
                }
            }
            // Reached for non-int input, for codes 0 to 999, for codes of 6000 or more, and for
            // any negative code that is not listed, for example -1 or -8005.
            return null;
        }

        /// <summary>
        /// The reverse direction gives null for any Canvas; no code is recovered.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
    #endregion
}
