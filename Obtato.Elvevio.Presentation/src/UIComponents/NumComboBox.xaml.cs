/*
 * Lets the user pick a number from a drop-down list or type one into a text box, and keeps both in
 * step with a nullable double Value. Picking a list item parses the selected value and writes
 * Value. Typed input is committed only when the text box loses keyboard focus, and pressing Enter
 * moves focus on so that the commit happens. Every change of Value, whether from the list, the
 * text box or outside code, passes through OnValueChanged, which copies the number into the text
 * box as a decimal and raises the bubbling ValueChanged event. ItemsSource is forwarded to the
 * inner combo box, and its changes raise their own routed event.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace Obtato.Elvevio.Presentation.UIComponents
{
    /// <summary>
    /// 数値入力コンボボックス
    /// </summary>
    public partial class NumComboBox : UserControl, IComponentConnector
    {
        // Unloaded handler named in the XAML.
        private void ReleaseChiledItemsCommon(object sender, RoutedEventArgs e)
        {
            // Passes this control to the shared helper; PopupButton's Unloaded handler makes the
            // same call.
            Obtato.Elvevio.Presentation.Utility.WindowResouceHelper.ReleaseChiledItemsCommon(this);
        }

        /// <summary>
        /// 数値を表現する依存プロパティです。
        /// </summary>
        public static readonly DependencyProperty ValueProperty
            = DependencyProperty.Register
            (
                "Value",
                typeof(double?),
                typeof(NumComboBox),
                new FrameworkPropertyMetadata
                (
                    null,
                    new PropertyChangedCallback(OnValueChanged)
                )
            );
        /// <summary>
        /// 数値の依存プロパティが変更された時に発生するイベントを表現する依存関係イベントです。
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvent
            = EventManager.RegisterRoutedEvent
            (
                "ValueChanged",
                RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<double?>),
                typeof(NumComboBox)
            );
        /// <summary>
        /// 数値を表現するインスタンスを取得または設定します。
        /// </summary>
        public double? Value
        {
            get { return (double?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// 数値を表現する依存プロパティが変更された時に発生するハンドラです。
        /// </summary>
        /// <param name="sender">プロパティ値が変更された依存関係オブジェクトを表現するインスタンスです。</param>
        /// <param name="args">プロパティの変更に対する情報を表現するインスタンスです。</param>
        private static void OnValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var c = (NumComboBox)sender;
            // A null Value is the cleared state and maps to an empty text box rather than to zero.
            if (args.NewValue != null)
            {
                // Round-trips through the string form because the text box holds a decimal; a
                // double such as NaN or infinity has no decimal form and leaves the text box empty.
                decimal parsed;
                // For example, 12.5 becomes the string "12.5" and then the decimal 12.5 under the
                // current culture, the same culture double.Parse uses when the text box value is
                // read back.
                c.CustomTextBox.Value = decimal.TryParse(args.NewValue.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out parsed) ? parsed : (decimal?)null;
            }
            else
            {
                //リストボックス直接入力で値が入らなかった場合は、クリアしたかった場合クリアにする
                c.CustomTextBox.Value = null;
            }
            
            // This runs whether the change came from the list, from the text box or from outside.
            // The property system skips the callback when a value equal to the current one is set,
            // which keeps SetValueOnLostFocus and this method from calling each other endlessly.
            var e = new RoutedPropertyChangedEventArgs<double?>
            (
                (double?)args.OldValue,
                (double?)args.NewValue,
                ValueChangedEvent
            );

            // Goes through the virtual method, so a subclass can add handling or keep the routed
            // event from being raised.
            c.OnValueChanged(e);
        }
        /// <summary>
        /// 数値を表現する依存プロパティの値が変更した時に発生するイベントです。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<double?> ValueChanged
        {
            // Handlers live in the element's routed-event store, so one attached here also
            // receives ValueChanged bubbling up from a nested NumComboBox.
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }
        /// <summary>
        /// 数値の依存関係プロパティの値が変更された時の処理を行うメソッドです。
        /// </summary>
        /// <param name="args">ルーティングイベントに対する情報を表現するインスタンスです。</param>
        protected virtual void OnValueChanged(RoutedPropertyChangedEventArgs<double?> args)
        {
            RaiseEvent(args);
        }
        /// <summary>
        /// リスト項目を表現する依存プロパティです。
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty
            = DependencyProperty.Register
            (
                "ItemsSource",
                typeof(IEnumerable),
                typeof(NumComboBox),
                new FrameworkPropertyMetadata
                (
                    null,
                    new PropertyChangedCallback(OnItemsSourceChanged)
                )
            );
        /// <summary>
        /// リスト項目の依存プロパティが変更された時に発生するイベントを表現する依存関係イベントです。
        /// </summary>
        public static readonly RoutedEvent ItemsSourceChangedEvent
            = EventManager.RegisterRoutedEvent
            (
                "ItemsSourceChanged",
                RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<IEnumerable>),
                typeof(NumComboBox)
            );
        /// <summary>
        /// リスト項目を表現するインスタンスを取得または設定します。
        /// </summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }
        /// <summary>
        /// リスト項目を表現する依存プロパティが変更された時に発生するハンドラです。
        /// </summary>
        /// <param name="sender">プロパティ値が変更された依存関係オブジェクトを表現するインスタンスです。</param>
        /// <param name="args">プロパティの変更に対する情報を表現するインスタンスです。</param>
        private static void OnItemsSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var c = (NumComboBox)sender;
            // The list itself lives in the inner combo box and this control keeps no copy; a null
            // source is forwarded as well.
            c.CustomComboBox.ItemsSource = (IEnumerable)args.NewValue;

            var e = new RoutedPropertyChangedEventArgs<IEnumerable>
            (
                (IEnumerable)args.OldValue,
                (IEnumerable)args.NewValue,
                ItemsSourceChangedEvent
            );

            c.OnItemsSourceChanged(e);
        }
        /// <summary>
        /// リスト項目を表現する依存プロパティの値が変更した時に発生するイベントです。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<IEnumerable> ItemsSourceChanged
        {
            add { AddHandler(ItemsSourceChangedEvent, value); }
            remove { RemoveHandler(ItemsSourceChangedEvent, value); }
        }
        /// <summary>
        /// リスト項目の依存関係プロパティの値が変更された時の処理を行うメソッドです。
        /// </summary>
        /// <param name="args">ルーティングイベントに対する情報を表現するインスタンスです。</param>
        protected virtual void OnItemsSourceChanged(RoutedPropertyChangedEventArgs<IEnumerable> args)
        {
            RaiseEvent(args);
        }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public NumComboBox() : base()
        {
            // InitializeComponent has to run first so that CustomTextBox and CustomComboBox exist
            // before the Loaded handler or the property callbacks touch them.
            InitializeComponent();

            Loaded += new RoutedEventHandler(NumComboBox_Loaded);
        }

        /// <summary>
        /// NumComboBoxのLoadedイベント
        /// </summary>
        /// <param name="sender">イベント発火元</param>
        /// <param name="e">イベント情報</param>
        private void NumComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            //フォーカスが外れた状態でプロパティエディタで設定された値を画面に表示するようにComboBoxの幅を設定
            CustomTextBox.Width = this.ActualWidth > 17 ? (this.ActualWidth - 17) : this.ActualWidth;
        }        

        /// <summary>
        /// プルダウンか直接入力かどちらかのボックスの値が変更された場合のイベント
        /// </summary>
        /// <param name="sender">イベント発火元</param>
        /// <param name="e">イベント情報</param>
        private void CustomComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected. In that case Value is left alone, so a
            // number typed earlier is kept.
            if (CustomComboBox.SelectedIndex >= 0)
            {
                // The selected value's string form has to parse as a double under the current
                // culture. Setting Value then updates the text box through OnValueChanged.
                var selectedValue = CustomComboBox.SelectedValue.ToString();
                this.Value = double.Parse(selectedValue);
            }
        }

        /// <summary>
        /// テキストボックスからフォーカスが移動したときの処理
        /// </summary>
        /// <param name="sender">イベント発火元</param>
        /// <param name="e">イベント情報</param>
        private void CustomTextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            //フォーカスが外れたときキーボードから値が入力された場合はその値で設定、そうでない場合はプルダウンの値を設定
            SetValueOnLostFocus();
        }

        /// <summary>
        /// キーボードからフォーカスが外れたとき値を設定する
        /// </summary>
        private void SetValueOnLostFocus()
        {
            // The text box holds a nullable decimal, so a non-null entry is turned into a double
            // through its string form; for example 12.5 becomes the double 12.5.
            if (CustomTextBox.Value != null)
            {
                var enteredValue = CustomTextBox.Value.ToString();
                this.Value = double.Parse(enteredValue);
            }
            else
            {
                //リストボックス直接入力で値が入らなかった場合は、クリアしたかった場合クリアにする
                this.Value = null;
            }
        }

        /// <summary>
        /// Enterキーが押されたとき次のコントロールへフォーカスを移動する
        /// </summary>
        /// <param name="sender">イベント発火元</param>
        /// <param name="e">イベント情報</param>
        private void CustomTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only a bare Enter is handled here; Enter with Shift or Ctrl, and every other key,
            // pass through to the text box.
            if (Keyboard.Modifiers == ModifierKeys.None)
            {
                if (e.Key == Key.Return)
                {
                    var direction = FocusNavigationDirection.Next;
                    var request = new TraversalRequest(direction);

                    // Moving focus away raises LostKeyboardFocus, so Enter commits the typed
                    // number through SetValueOnLostFocus. Marking the key handled keeps the text
                    // box from processing Enter itself.
                    CustomTextBox.MoveFocus(request);
                    e.Handled = true;
                    return;
                }
            }
        }

    }
}
