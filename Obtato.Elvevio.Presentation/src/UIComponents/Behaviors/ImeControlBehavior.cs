/*
 * Sets the IME mode of input controls when they get focus, driven by two attached properties of
 * type IMEType. IMEType hooks a GotFocus handler that applies the element's IMEType each time it
 * is focused. DataGridIMEType hooks both GotFocus and LostFocus, and the LostFocus handler
 * detaches both, so that path applies the mode on the next focus and then stops. Both paths end in
 * the FrameworkElement overload of SetImeMode. That overload dispatches to the TextBase, NumBox or
 * DateBox overload, which sets the control's own IME properties, or else falls back to the WPF
 * InputMethod attached preferences. IMEType is mapped to an optional on/off state and an optional
 * conversion mode, and a null part leaves that setting untouched.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Obtato.CommonApp.WPF.Control.Misc;

namespace Obtato.Elvevio.Presentation.UIComponents.Behaviors
{
    /// <summary>
    /// IMEの制御用Behavior
    /// </summary>
    public class ImeControlBehavior
    {
        /// <summary>
        /// データグリッドのIME制御用プロパティ
        /// </summary>
        public static readonly DependencyProperty DataGridIMETypeProperty =
            DependencyProperty.RegisterAttached(
                "DataGridIMEType"
                , typeof(IMEType)
                , typeof(ImeControlBehavior)
                , new UIPropertyMetadata(IMEType.Default, OnDataGridIMETypeChanged));
        /// <summary>
        /// IME制御用プロパティ
        /// </summary>
        public static readonly DependencyProperty IMETypeProperty =
            DependencyProperty.RegisterAttached(
                "IMEType"
                , typeof(IMEType)
                , typeof(ImeControlBehavior)
                , new UIPropertyMetadata(IMEType.Default, OnIMETypeChanged));


        /// <summary>
        /// データグリッドのIME制御用プロパティ変更イベント
        /// </summary>
        /// <param name="depObj">該当部品</param>
        /// <param name="e">イベント</param>
        private static void OnDataGridIMETypeChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {

            // Only a FrameworkElement raises the focus events used here; any other
            // DependencyObject ignores the property.
            FrameworkElement element = depObj as FrameworkElement;
            if (element == null)
                return;

            // When IME control is off, no handlers are attached, so focus never changes the IME
            // for this element.
            if (!ImeControlBehavior.IsImeControl()) return;

            // Handlers are attached on every change of DataGridIMEType, including a change back to
            // Default. The mode is read when focus arrives, not taken from e.NewValue.
            element.GotFocus += new RoutedEventHandler(gridTextBox_GotFocus);
            element.LostFocus += new RoutedEventHandler(gridTextBox_LostFocus);

        }

        /// <summary>
        /// データグリッドのIME制御用イベント
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">発生イベント</param>
        private static void gridTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Inside the designer the handler leaves the IME alone.
            if (DesignerProperties.GetIsInDesignMode(sender as DependencyObject)) return;

            FrameworkElement element = sender as FrameworkElement;
            if (element == null)
                return;

            // Reading DataGridIMEType here, at focus time, picks up a value that changed after the
            // handlers were attached.
            IMEType imeType = GetDataGridIMEType(element);

            // The FrameworkElement overload checks the element's runtime type and forwards to the
            // matching control-specific overload.
            ImeControlBehavior.SetImeMode(element, imeType);
        }

        /// <summary>
        /// データグリッドのIME制御用イベント
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">発生イベント</param>
        private static void gridTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element == null)
                return;

            // Removing a new delegate built over the same static method matches the delegate added
            // earlier, so both handlers come off. Focus then no longer adjusts this element's IME
            // until DataGridIMEType changes and attaches them again.
            element.GotFocus -= new RoutedEventHandler(gridTextBox_GotFocus);
            element.LostFocus -= new RoutedEventHandler(gridTextBox_LostFocus);
        }
        #region プロパティ

        /// <summary>
        /// データグリッドIME制御用プロパティ
        /// </summary>
        /// <param name="depObj">部品</param>
        /// <returns>IME状態</returns>
        public static IMEType GetDataGridIMEType(DependencyObject depObj)
        {
            return (IMEType)depObj.GetValue(DataGridIMETypeProperty);
        }

        /// <summary>
        /// データグリッドIME制御用プロパティ
        /// </summary>
        /// <param name="depObj">部品</param>
        /// <param name="value">IME状態</param>
        public static void SetDataGridIMEType(DependencyObject depObj, IMEType value)
        {
            depObj.SetValue(DataGridIMETypeProperty, value);
        }
        #endregion
        /// <summary>
        /// IME状態変更イベント
        /// </summary>
        /// <param name="depObj">該当部品</param>
        /// <param name="e">イベント</param>
        private static void OnIMETypeChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {

            FrameworkElement element = depObj as FrameworkElement;
            if (element == null)
                return;

            // Only GotFocus is hooked and it stays attached, so the mode is applied on every
            // focus. The IsImeControl check happens later, inside SetImeMode.
            element.GotFocus += new RoutedEventHandler(textBox_GotFocus);
        }

        /// <summary>
        /// IME設定用イベント
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">発生イベント</param>
        private static void textBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(sender as DependencyObject)) return;

            FrameworkElement element = sender as FrameworkElement;
            if (element == null)
                return;

            // IMEType is read at focus time, so the value current at that moment is applied.
            IMEType imeType = GetIMEType(element);

            ImeControlBehavior.SetImeMode(element, imeType);
        }

        /// <summary>
        /// IME状態の取得
        /// </summary>
        /// <param name="depObj">部品</param>
        /// <returns>IME状態</returns>
        public static IMEType GetIMEType(DependencyObject depObj)
        {
            return (IMEType)depObj.GetValue(IMETypeProperty);
        }

        /// <summary>
        /// IME状態の設定
        /// </summary>
        /// <param name="depObj">部品</param>
        /// <param name="value">IME状態</param>
        public static void SetIMEType(DependencyObject depObj, IMEType value)
        {
            depObj.SetValue(IMETypeProperty, value);
        }

        /// <summary>
        /// IMEの状態取得
        /// </summary>
        /// <param name="imeType">IME状態</param>
        /// <returns>IMEのオン・オフ状態</returns>
        private static InputMethodState? GetInputMethodState(IMEType imeType)
        {
            // HankakuKana and Hiragana turn the IME on, and AlphaNumeric turns it off.
            switch (imeType)
            {
                case IMEType.HankakuKana:
                case IMEType.Hiragana:
                    return InputMethodState.On;

                case IMEType.AlphaNumeric:
                    return InputMethodState.Off;

            }
            // Any other value, such as Default, yields null, and callers then leave the IME state
            // as it was.
            return null;
        }

        /// <summary>
        /// IMEの入力モード
        /// </summary>
        /// <param name="imeType">IME状態</param>
        /// <returns>IMEの入力モードの列挙可能な文字の組み合わせ値を返す</returns>
        private static ImeConversionModeValues? GetImeConversionModeValues(IMEType imeType)
        {
            // Only the two kana types get a conversion mode. Hiragana yields Native | FullShape |
            // Roman, and HankakuKana puts Katakana in place of FullShape.
            switch (imeType)
            {
                case IMEType.HankakuKana:
                    return ImeConversionModeValues.Native | ImeConversionModeValues.Katakana | ImeConversionModeValues.Roman;
                case IMEType.Hiragana:
                    return ImeConversionModeValues.Native | ImeConversionModeValues.FullShape | ImeConversionModeValues.Roman;
                // AlphaNumeric and Default both return null. For AlphaNumeric this means only the
                // state is set, to Off, and the conversion mode keeps whatever it had.
                default:
                    return null;
            }

        }

        /// <summary>
        /// IMEの制御
        /// </summary>
        /// <param name="textBase">テキストボックスBase</param>
        /// <param name="imeType">IMEタイプ</param>
        private static void SetImeMode(TextBase textBase, IMEType imeType)
        {

            // When IME control is off, the control's local IME values are cleared so they fall
            // back to their defaults or styles, instead of being set.
            if (!ImeControlBehavior.IsImeControl())
            {

                if (textBase != null)
                {
                    textBase.ClearValue(TextBase.IMEConversionModeProperty);
                    textBase.ClearValue(TextBase.IMEStateProperty);
                }

                return;
            }

            // Trace: for HankakuKana, convertMode is Native | Katakana | Roman and methodState is
            // On, so both properties are written. For Default, both are null and nothing is
            // written.
            ImeConversionModeValues? convertMode = GetImeConversionModeValues(imeType);
            InputMethodState? methodState = GetInputMethodState(imeType);

            if (textBase != null)
            {
                // Each part is written only when the mapping produced one, so a null part keeps
                // the control's existing value.
                if (convertMode.HasValue)
                    textBase.IMEConversionMode = convertMode.Value;
                if (methodState.HasValue)
                    textBase.IMEState = methodState.Value;
            }
        }

        /// <summary>
        /// IMEの制御
        /// </summary>
        /// <param name="numBox">テキストボックスBase</param>
        /// <param name="imeType">IMEタイプ</param>
        private static void SetImeMode(NumBox numBox, IMEType imeType)
        {

            // Same steps as the TextBase overload, applied to NumBox's own IME dependency
            // properties.
            if (!ImeControlBehavior.IsImeControl())
            {

                if (numBox != null)
                {
                    numBox.ClearValue(NumBox.IMEConversionModeProperty);
                    numBox.ClearValue(NumBox.IMEStateProperty);
                }

                return;
            }

            ImeConversionModeValues? convertMode = GetImeConversionModeValues(imeType);
            InputMethodState? methodState = GetInputMethodState(imeType);

            if (numBox != null)
            {
                if (convertMode.HasValue)
                    numBox.IMEConversionMode = convertMode.Value;
                if (methodState.HasValue)
                    numBox.IMEState = methodState.Value;
            }
        }

        /// <summary>
        /// IMEの制御
        /// </summary>
        /// <param name="dateBox">テキストボックスBase</param>
        /// <param name="imeType">IMEタイプ</param>
        private static void SetImeMode(DateBox dateBox, IMEType imeType)
        {

            // Same steps again, applied to DateBox's IME dependency properties.
            if (!ImeControlBehavior.IsImeControl())
            {

                if (dateBox != null)
                {
                    dateBox.ClearValue(DateBox.IMEConversionModeProperty);
                    dateBox.ClearValue(DateBox.IMEStateProperty);
                }

                return;
            }

            ImeConversionModeValues? convertMode = GetImeConversionModeValues(imeType);
            InputMethodState? methodState = GetInputMethodState(imeType);

            if (dateBox != null)
            {
                if (convertMode.HasValue)
                    dateBox.IMEConversionMode = convertMode.Value;
                if (methodState.HasValue)
                    dateBox.IMEState = methodState.Value;
            }
        }
        /// <summary>
        /// IMEの制御
        /// </summary>
        /// <param name="element">エレメント</param>
        /// <param name="imeType">IMEタイプ</param>
        private static void SetImeMode(FrameworkElement element, IMEType imeType)
        {
            // The type checks run in the order TextBase, NumBox, DateBox, and the first match
            // wins. Only elements of none of these types reach the InputMethod fallback below.
            var textBase = element as TextBase;
            if (textBase != null)
            {
                ImeControlBehavior.SetImeMode(textBase, imeType);
                return;
            }

            var numBox = element as NumBox;
            if (numBox != null)
            {
                ImeControlBehavior.SetImeMode(numBox, imeType);
                return;
            }

            var dateBox = element as DateBox;
            if (dateBox != null)
            {
                ImeControlBehavior.SetImeMode(dateBox, imeType);
                return;
            }


            // For the generic fallback, the WPF InputMethod preferred state and conversion mode
            // are cleared or set on the element itself.
            if (!ImeControlBehavior.IsImeControl())
            {

                if (element != null)
                {
                    element.ClearValue(InputMethod.PreferredImeStateProperty);
                    element.ClearValue(InputMethod.PreferredImeConversionModeProperty);
                }

                return;
            }

            // The same mapping as the control-specific overloads, so a given IMEType gives the
            // same result on every path.
            ImeConversionModeValues? convertMode = GetImeConversionModeValues(imeType);
            InputMethodState? methodState = GetInputMethodState(imeType);

            if (element != null)
            {
                // These calls set the element's preferred IME values. A null mapping part leaves
                // the existing preference in place.
                if (convertMode.HasValue)
                    InputMethod.SetPreferredImeConversionMode(element, convertMode.Value);
                if (methodState.HasValue)
                    InputMethod.SetPreferredImeState(element, methodState.Value);
            }
        }

        /// <summary>
        /// IMEの制御をするか？
        /// </summary>
        /// <returns>判定結果</returns>
        private static bool IsImeControl()
        {
            // Returns true unconditionally, so callers take their setting branch rather than their
            // clearing branch.
            return true;
        }
    }
}
