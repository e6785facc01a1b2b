/*
 * Zoom entry control that stores a scale as a fraction, where 1.0 is 100%. It shows that scale in
 * three overlapping children: a combo box of preset values, a text box with the formatted
 * percentage, and a numeric box for typed entry. Setting ScaleValue refreshes all three children
 * and raises the bubbling ScaleValueChanged event with the old and new values. Focusing the text
 * box or combo box brings the numeric box forward for editing. Losing focus clamps the typed
 * percentage to 10–400, writes it back as a fraction and brings the text box forward again,
 * switching Z-index, opacity and visibility together.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Obtato.Elvevio.Presentation.Utility;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents
{
    /// <summary>
    /// ScaleComboBox.xaml の相互作用ロジック
    /// </summary>
    public partial class ScaleComboBox : UserControl
    {
        /// <summary>
        /// 拡大縮小率の依存プロパティ
        /// </summary>
        public static readonly DependencyProperty ScaleValueProperty =
            DependencyProperty.Register("ScaleValue", typeof(double), typeof(ScaleComboBox),
                new FrameworkPropertyMetadata(0.0, new PropertyChangedCallback(OnScaleValueChanged)));

        /// <summary>
        /// 拡大縮小率
        /// </summary>
        public double ScaleValue
        {
            get { return (double)GetValue(ScaleValueProperty); }
            set { SetValue(ScaleValueProperty, value); }
        }

        /// <summary>
        /// 拡大縮小率が変更されたイベント
        /// </summary>
        public static readonly RoutedEvent ScaleValueChangedEvent = EventManager.RegisterRoutedEvent(
            "ScaleValueChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<double>),
            typeof(ScaleComboBox));

        private static void OnScaleValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            ScaleComboBox self = (ScaleComboBox) sender;
            // P1 formats the fraction as a percentage with one decimal, then a trailing ".0" is
            // dropped. Under a culture that writes % right after the number, 1.25 gives 125.0% and
            // then 125%, while 1.255 stays 125.5%.
            self.CustomTextBox.Text = string.Format("{0:P1}", args.NewValue);
            self.CustomTextBox.Text = self.CustomTextBox.Text.Replace(".0%", "%");

            decimal newPercent;
            if (decimal.TryParse(args.NewValue.ToString(), out newPercent))
            {
                // isSetting stops CustomComboBox_SelectionChanged from treating this programmatic
                // selection as user input and setting ScaleValue again.
                self.isSetting = true;
                self.CustomComboBox.SelectedValue = double.Parse(newPercent.ToString());
                self.isSetting = false;
                // The numeric box holds the percentage, so a scale of 0.5 gives 50.0 and a scale
                // of 1 gives 100, which the check below replaces with 100.0.
                self.CustomNumBox.Value = newPercent * 100;
                if (self.CustomNumBox.Value == 100)
                {
                    self.CustomNumBox.Value = 100.0M;
                }
                // This normalises the text to end in ".0". For example, "50.0" loses ".0" to
                // become "50" and gets ".0" back, while "125.00" loses ".00" and becomes "125.0".
                // Text and BackupText receive the same string.
                string displayText = self.CustomNumBox.Value.ToString().Replace(".00", "").Replace(".0", "") + ".0";
                self.CustomNumBox.Text = displayText;
                self.CustomNumBox.BackupText = displayText;
            }

            // The event is raised only after the child boxes are updated, so handlers see the
            // refreshed display.
            RoutedPropertyChangedEventArgs<double> newArgs = new RoutedPropertyChangedEventArgs<double>((double) args.OldValue, (double)args.NewValue, ScaleValueChangedEvent);
            self.OnScaleValueChanged(newArgs);
        }

        /// <summary>
        /// 拡大縮小率が変更された場合に発行されるイベント
        /// </summary>
        public event RoutedPropertyChangedEventHandler<double> ScaleValueChanged
        {
            add { this.AddHandler(ScaleValueChangedEvent, value); }
            remove { this.RemoveHandler(ScaleValueChangedEvent, value); }
        }

        /// <summary>
        /// 拡大縮小率が変更された場合に発行されるイベントです。
        /// </summary>
        /// <param name="args">イベントパラメータ</param>
        protected virtual void OnScaleValueChanged(RoutedPropertyChangedEventArgs<double> args)
        {
            this.RaiseEvent(args);
        }

        /// <summary>
        /// This flag is true only while OnScaleValueChanged sets the combo selection.
        /// </summary>
        private bool isSetting;
        /// <summary>
        /// ユーザーコントロールのインスタンスを初期化します
        /// </summary>
        public ScaleComboBox()
        {
            this.InitializeComponent();

            // このコントロール自体に関するイベントのスロットを登録します。
            this.Loaded -= this.ScaleComboBox_Loaded;
            this.Unloaded -= this.ScaleComboBox_Unloaded;
            this.Loaded += this.ScaleComboBox_Loaded;
            this.Unloaded += this.ScaleComboBox_Unloaded;
        }

        /// <summary>
        /// コントロールロード完了後の処理です
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントパラメータ</param>
        private void ScaleComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Both boxes leave 17 units free on the right of the control. A control 17 units wide
            // or narrower gives them its full width.
            this.CustomNumBox.Width = this.ActualWidth > 17 ? this.ActualWidth - 17 : this.ActualWidth;
            this.CustomTextBox.Width = this.ActualWidth > 17 ? this.ActualWidth - 17 : this.ActualWidth;
        }

        /// <summary>
        /// コントロールアンロード完了後の処理です
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントパラメータ</param>
        private void ScaleComboBox_Unloaded(object sender, RoutedEventArgs e)
        {
            // Detaches the handler added on entering edit mode, then uses the helper to clear this
            // control's child bindings and children, and finally its DataContext.
            this.CustomNumBox.LostFocus -= this.CustomNumBox_LostFocus;
            WindowResouceHelper.RemoveChildsBindings<DependencyObject>(this);
            WindowResouceHelper.RemoveChildren(this);
            this.DataContext = null;
        }

        private void CustomComboBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Focus coming from a control whose exact type is NumBoxBase is passed on to the
            // previous element instead of stopping at the combo box. Subclasses don't match this
            // GetType test. Focus from anywhere else enters edit mode, unless the numeric box is
            // already shown at opacity 1.
            if ((e.OldFocus != null) && (e.OldFocus.GetType() == typeof(Obtato.CommonApp.WPF.Control.Misc.NumBoxBase)))
            {
                FocusNavigationDirection focus = FocusNavigationDirection.Previous;
                TraversalRequest request = new TraversalRequest(focus);
                CustomComboBox.MoveFocus(request);
            }
            else
            {
                if (CustomNumBox.Opacity != 1.0)
                {
                    Panel.SetZIndex(this.CustomTextBox, 20);
                    Panel.SetZIndex(this.CustomNumBox, 30);
                    CustomTextBox.Visibility = Visibility.Collapsed;
                    this.CustomNumBox.Opacity = 1.0;
                    this.CustomNumBox.Focus();
                    Keyboard.Focus(this.CustomNumBox);
                    // Removing the handler before adding it keeps a single LostFocus subscription,
                    // even when edit mode is entered again.
                    this.CustomNumBox.LostFocus -= new System.Windows.RoutedEventHandler(this.CustomNumBox_LostFocus);
                    this.CustomNumBox.LostFocus += new System.Windows.RoutedEventHandler(this.CustomNumBox_LostFocus);
                }
            }
        }

        private void CustomTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            Panel.SetZIndex(this.CustomTextBox, 20);
            Panel.SetZIndex(this.CustomNumBox, 30);
            CustomTextBox.Visibility = Visibility.Collapsed;
            this.CustomNumBox.Opacity = 1.0;
            this.CustomNumBox.Focus();
            Keyboard.Focus(this.CustomNumBox);
            this.CustomNumBox.LostFocus -= new System.Windows.RoutedEventHandler(this.CustomNumBox_LostFocus);
            this.CustomNumBox.LostFocus += new System.Windows.RoutedEventHandler(this.CustomNumBox_LostFocus);
        }

        private void CustomNumBox_LostFocus(object sender, RoutedEventArgs e)
        {
            const int MAX_VALUE = 400;
            const int MIN_VALUE = 10;

            // A focus loss that arrives while the control isn't loaded is ignored.
            if (!this.IsLoaded)
            {
                return;
            }

            //NULLの場合は自分のスケール値(パーセンテージ)に戻す
            if (this.CustomNumBox.Value != null)
            {
                //入力値が最大値を超えた場合最大値を入力、最小値より小さい場合最小値を入力
                if (this.CustomNumBox.Value > MAX_VALUE)
                {
                    this.CustomNumBox.Value = MAX_VALUE;
                }
                else if (this.CustomNumBox.Value < MIN_VALUE)
                {
                    this.CustomNumBox.Value = MIN_VALUE;
                }

                //数値変更イベントを発行
                double newScale = 1.0;
                if (double.TryParse(this.CustomNumBox.Value.ToString(), out newScale))
                {
                    // Assigning through the dependency property runs OnScaleValueChanged, which
                    // reformats all the boxes. WPF skips that callback when the new value equals
                    // the current one.
                    this.ScaleValue = newScale / 100.0;
                }
            }
            else
            {
                decimal percent; 
                // An emptied numeric box is refilled from the current scale, so 0.75 gives 75.00.
                if (decimal.TryParse(this.ScaleValue.ToString(), out percent))
                {
                    //nullの場合inputValueにthis.ScaleValueを入力
                    this.CustomNumBox.Value = percent * 100;
                }
            }

            // Returns to display mode: the text box comes forward and the numeric box turns
            // transparent. The LostFocus handler stays detached until edit mode is entered again.
            Panel.SetZIndex(this.CustomTextBox, 30);
            Panel.SetZIndex(this.CustomNumBox, 20);
            CustomTextBox.Visibility = Visibility.Visible;
            this.CustomNumBox.Opacity = 0.0;
            this.CustomNumBox.LostFocus -= new System.Windows.RoutedEventHandler(this.CustomNumBox_LostFocus);
        }

        private void CustomComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // isSetting skips selections that OnScaleValueChanged makes itself.
            if (!this.IsLoaded || (this.CustomComboBox.SelectedValue == null) || this.isSetting)
            {
                return;
            }

            // SelectedValue must be a boxed double, or this cast throws.
            this.ScaleValue = (double)this.CustomComboBox.SelectedValue;
            // Keyboard focus moves to the numeric box while it stays transparent behind the text
            // box. Its LostFocus handler is detached, so leaving it later skips the clamping
            // logic.
            this.CustomNumBox.Focus();
            Keyboard.Focus(this.CustomNumBox);
            Panel.SetZIndex(this.CustomTextBox, 30);
            Panel.SetZIndex(this.CustomNumBox, 20);
            CustomTextBox.Visibility = Visibility.Visible;
            this.CustomNumBox.Opacity = 0.0;
            this.CustomNumBox.LostFocus -= new System.Windows.RoutedEventHandler(this.CustomNumBox_LostFocus);
        }
    }

}
