/*
 * Maps an integer code to one of seven button Canvas objects for a WPF binding. The Canvas objects
 * are supplied from outside through dependency properties on the converter instance, and Convert
 * reads them each time it is called. A property that was never set therefore yields null for its
 * codes. Convert picks a group from value / 1000, and in groups 1 and 3 also from value % 10; any
 * other input gives null. ConvertBack gives null for any input.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Controls;

namespace Obtato.MessageCenter.Client.Controls.Converters
{
    #region 製品ボタン用のコンバータ
    /// <summary>
    /// Derives from DependencyObject so the Canvas properties can be set or bound from XAML.
    /// ValueConversion only declares the int-to-Canvas direction for tools and checks nothing at
    /// run time.
    /// </summary>
    [ValueConversion(typeof(int), typeof(Canvas))]
    internal class ProductButtonImageConverter : DependencyObject, IValueConverter
    {
        #region 財務会計
        /// <summary>会計ボタン用Canvas </summary>
        public static readonly DependencyProperty KaikeiButtonCanvasProperty = DependencyProperty.Register("KaikeiButtonCanvas", typeof(Canvas), typeof(ProductButtonImageConverter));
        /// <summary>会計ボタン用Canvas </summary>
        public Canvas KaikeiButtonCanvas
        {
            get
            {
                return (Canvas)GetValue(KaikeiButtonCanvasProperty);
            }
            set
            {
                SetValue(KaikeiButtonCanvasProperty, value);
            }
        }
        #endregion
        #region 給与奉行
        /// <summary>給与ボタン用Canvas </summary>
        public static readonly DependencyProperty KyuyoButtonCanvasProperty = DependencyProperty.Register("KyuyoButtonCanvas", typeof(Canvas), typeof(ProductButtonImageConverter));
        /// <summary>給与ボタン用Canvas </summary>
        public Canvas KyuyoButtonCanvas
        {
            get
            {
                return (Canvas)GetValue(KyuyoButtonCanvasProperty);
            }
            set
            {
                SetValue(KyuyoButtonCanvasProperty, value);
            }
        }
        #endregion
        #region 販売奉行
        /// <summary>販売ボタン用Canvas </summary>
        public static readonly DependencyProperty HanbaiButtonCanvasProperty = DependencyProperty.Register("HanbaiButtonCanvas", typeof(Canvas), typeof(ProductButtonImageConverter));
        /// <summary>販売ボタン用Canvas </summary>
        public Canvas HanbaiButtonCanvas
        {
            get
            {
                return (Canvas)GetValue(HanbaiButtonCanvasProperty);
            }
            set
            {
                SetValue(HanbaiButtonCanvasProperty, value);
            }
        }
        #endregion
        #region 青色申告奉行
        /// <summary>青色ボタン用Canvas </summary>
        public static readonly DependencyProperty AoiroButtonCanvasProperty = DependencyProperty.Register("AoiroButtonCanvas", typeof(Canvas), typeof(ProductButtonImageConverter));
        /// <summary>青色ボタン用Canvas </summary>
        public Canvas AoiroButtonCanvas
        {
            get
            {
                return (Canvas)GetValue(AoiroButtonCanvasProperty);
            }
            set
            {
                SetValue(AoiroButtonCanvasProperty, value);
            }
        }
        #endregion
        #region 計算奉行
        /// <summary>計算奉行用Canvas </summary>
        public static readonly DependencyProperty KeisanButtonCanvasProperty = DependencyProperty.Register("KeisanButtonCanvas", typeof(Canvas), typeof(ProductButtonImageConverter));
        /// <summary>計算奉行用Canvas </summary>
        public Canvas KeisanButtonCanvas
        {
            get
            {
                return (Canvas)GetValue(KeisanButtonCanvasProperty);
            }
            set
            {
                SetValue(KeisanButtonCanvasProperty, value);
            }
        }
        #endregion
        #region 請求奉行
        /// <summary>請求ボタン用Canvas </summary>
        public static readonly DependencyProperty SeikyuButtonCanvasProperty = DependencyProperty.Register("SeikyuButtonCanvas", typeof(Canvas), typeof(ProductButtonImageConverter));
        /// <summary>請求ボタン用Canvas </summary>
        public Canvas SeikyuButtonCanvas
        {
            get
            {
                return (Canvas)GetValue(SeikyuButtonCanvasProperty);
            }
            set
            {
                SetValue(SeikyuButtonCanvasProperty, value);
            }
        }
        #endregion
        #region 顧客奉行
        /// <summary>顧客ボタン用Canvas </summary>
        public static readonly DependencyProperty KokyakuButtonCanvasProperty = DependencyProperty.Register("KokyakuButtonCanvas", typeof(Canvas), typeof(ProductButtonImageConverter));
        /// <summary>顧客ボタン用Canvas </summary>
        public Canvas KokyakuButtonCanvas
        {
            get
            {
                return (Canvas)GetValue(KokyakuButtonCanvasProperty);
            }
            set
            {
                SetValue(KokyakuButtonCanvasProperty, value);
            }
        }
        #endregion


        /// <summary>
        /// Example: 1231 gives prefix 1 and postfix 1, so KaikeiButtonCanvas is returned; 1230
        /// gives postfix 0, so AoiroButtonCanvas is returned; 2400 gives prefix 2, so
        /// HanbaiButtonCanvas is returned whatever its last digit.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null, a string or a boxed long fails this test and falls through to the final
            // null.
            if (value is int)
            {
                int sellerNo = (int)value;
                // Integer division truncates toward zero, so this is the leading digit only for
                // codes 1000 to 9999. For example, 12345 gives 12, 999 gives 0 and -1500 gives -1,
                // and none of these matches a case.
                int prefix = sellerNo / 1000; //先頭1桁　製品番号
                // For non-negative codes this is the last decimal digit. It is read only in groups
                // 1 and 3, where the code is 1000 to 3999, so there it is always 0 to 9.
                int postfix = sellerNo % 10; //末尾1桁　製品バージョン

                switch (prefix)
                {
                    //会計奉行

                    case 1:
                        // Codes such as 1000 or 1230 take this branch; 1001 to 1009, 1231 and so
                        // on take the other.
                        if (postfix == 0)
                        {
                            return AoiroButtonCanvas;
                        }
                        else
                        {
                            return KaikeiButtonCanvas;
                        }

                    //販売奉行
                    case 2:
                        return HanbaiButtonCanvas;

                    //給与奉行
                    case 3:
                        // Same split as group 1: 3120 goes to KeisanButtonCanvas, and 3125 goes to
                        // KyuyoButtonCanvas.
                        if (postfix == 0)
                        {
                            return KeisanButtonCanvas;
                        }
                        else
                        {
                            return KyuyoButtonCanvas;
                        }


                    //顧客奉行
                    case 4:
                        return KokyakuButtonCanvas;

                    //請求奉行
                    case 5:
                        return SeikyuButtonCanvas;

                }
            }

            // Reached for non-int input and for codes outside groups 1 to 5, for example 0, 999,
            // 6000 or any negative value.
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
