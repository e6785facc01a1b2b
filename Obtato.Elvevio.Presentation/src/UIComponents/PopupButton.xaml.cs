/*
 * Pairs a button with a popup: clicking the button opens the popup and sets IsPopupOpen to true.
 * IsPopupOpen is the bindable open state. Its change callback copies the new value to the inner
 * popup once the control is loaded, then raises a bubbling routed event. ButtonContent and
 * PopupContent are dependency properties whose callbacks only raise their own change events, and
 * Command is handed straight to the inner button. Each property change follows the same path:
 * static callback, routed-event arguments built from the old and new values, then a private method
 * that raises the event.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace Obtato.Elvevio.Presentation.UIComponents
{
    /// <summary>
    /// ポップアップ機能付きのボタンです。
    /// </summary>
    public sealed partial class PopupButton : UserControl, IComponentConnector
    {
        // Unloaded handler named in the XAML.
        private void ReleaseChiledItemsCommon(object sender, RoutedEventArgs e)
        {
            // Same helper and the same call as NumComboBox's Unloaded handler.
            Obtato.Elvevio.Presentation.Utility.WindowResouceHelper.ReleaseChiledItemsCommon(this);
        }

        /// <summary>
        /// 開閉状態を表す依存プロパティです。
        /// </summary>
        public static readonly DependencyProperty IsPopupOpenProperty
            = DependencyProperty.Register
            (
            "IsPopupOpen",
            typeof(bool),
            typeof(PopupButton),
            new FrameworkPropertyMetadata
                (
                    false,
                    new PropertyChangedCallback(OnIsPopupOpenChanged)
                )
            );
        /// <summary>
        /// 開閉状態の依存プロパティが変更された時に発生するイベントを表現する依存関係イベントです。
        /// </summary>
        public static readonly RoutedEvent IsPopupOpenChangedEvent
            = EventManager.RegisterRoutedEvent
            (
                "IsPopupOpenChanged",
                RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<bool>),
                typeof(PopupButton)
            );
        /// <summary>
        /// ポップアップを開状態にするかどうかを示す値を取得または設定します。
        /// </summary>
        public bool IsPopupOpen
        {
            get { return (bool)GetValue(IsPopupOpenProperty); }
            set { SetValue(IsPopupOpenProperty, value); }
        }
        /// <summary>
        /// 開閉状態の依存プロパティが変更された時に発生するハンドラです。
        /// </summary>
        /// <param name="sender">プロパティ値が変更された依存関係オブジェクトを表現するインスタンスです。</param>
        /// <param name="args">プロパティの変更に対する情報を表現するインスタンスです。</param>
        private static void OnIsPopupOpenChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var c = (PopupButton)sender;
            // Before the control is loaded, the change is only stored in the property and reported
            // by the event, so a value set then is not applied to the popup here.
            if (c.IsLoaded)
            {
                // Closing works the same way: a false value closes the popup.
                c.CustomPopup.IsOpen = (bool)args.NewValue;
            }

            // The event fires whether or not the popup was updated, so listeners see every change,
            // including those made before loading.
            var e = new RoutedPropertyChangedEventArgs<bool>
            (
                (bool)args.OldValue,
                (bool)args.NewValue,
                IsPopupOpenChangedEvent
            );

            // The method is private rather than virtual because the class is sealed, so no
            // subclass could override it.
            c.OnIsPopupOpenChanged(e);
        }
        /// <summary>
        /// 開閉状態を表現する依存関係プロパティの値が変更した時に発生するイベントです。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<bool> IsPopupOpenChanged
        {
            // Handlers go into the element's routed-event store rather than a delegate field.
            add { AddHandler(IsPopupOpenChangedEvent, value); }
            remove { RemoveHandler(IsPopupOpenChangedEvent, value); }
        }
        /// <summary>
        /// 開閉状態の依存関係プロパティの値が変更された時の処理を行うメソッドです。
        /// </summary>
        /// <param name="args">ルーティングイベントに対する情報を表現するインスタンスです。</param>
        private void OnIsPopupOpenChanged(RoutedPropertyChangedEventArgs<bool> args)
        {
            RaiseEvent(args);
        }
        /// <summary>
        /// ボタンの内容を表すの依存プロパティです。
        /// </summary>
        public static readonly DependencyProperty ButtonContentProperty
            = DependencyProperty.Register
            (
                "ButtonContent",
                typeof(object),
                typeof(PopupButton),
                new FrameworkPropertyMetadata
                (
                    null,
                    new PropertyChangedCallback(OnButtonContentChanged)
                )
            );
        /// <summary>
        /// ボタンの内容を表す依存プロパティが変更された時に発生するイベントを表現する依存関係イベントです。
        /// </summary>
        public static readonly RoutedEvent ButtonContentChangedEvent
            = EventManager.RegisterRoutedEvent
            (
                "ButtonContentChanged",
                RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<object>),
                typeof(PopupButton)
            );
        /// <summary>
        /// ボタンの内容を取得または設定します。
        /// </summary>
        public object ButtonContent
        {
            get { return GetValue(ButtonContentProperty); }
            set { SetValue(ButtonContentProperty, value); }
        }
        /// <summary>
        /// ボタンの内容を表す依存プロパティが変更された時に発生するハンドラです。
        /// </summary>
        /// <param name="sender">プロパティ値が変更された依存関係オブジェクトを表現するインスタンスです。</param>
        /// <param name="args">プロパティの変更に対する情報を表現するインスタンスです。</param>
        private static void OnButtonContentChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // The callback does not hand the content to the inner button; it only reports the
            // change.
            var c = (PopupButton)sender;
     
            var e = new RoutedPropertyChangedEventArgs<object>
            (
                args.OldValue,
                args.NewValue,
                ButtonContentChangedEvent
            );

            c.OnButtonContentChanged(e);
        }
        /// <summary>
        /// ボタンの内容を表す依存関係プロパティの値が変更した時に発生するイベントです。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<object> ButtonContentChanged
        {
            add { AddHandler(ButtonContentChangedEvent, value); }
            remove { RemoveHandler(ButtonContentChangedEvent, value); }
        }
        /// <summary>
        /// ボタンの内容の依存関係プロパティの値が変更された時の処理を行うメソッドです。
        /// </summary>
        /// <param name="args">ルーティングイベントに対する情報を表現するインスタンスです。</param>
        private void OnButtonContentChanged(RoutedPropertyChangedEventArgs<object> args)
        {
            RaiseEvent(args);
        }
        /// <summary>
        /// ポップアップの内容を表す依存プロパティです。
        /// </summary>
        public static readonly DependencyProperty PopupContentProperty
            = DependencyProperty.Register
            (
                "PopupContent",
                typeof(object),
                typeof(PopupButton),
                new FrameworkPropertyMetadata
                (
                    null,
                    new PropertyChangedCallback(OnPopupContentChanged)
                )
            );
        /// <summary>
        /// ポップアップの内容を表す依存プロパティが変更された時に発生するイベントを表現する依存関係イベントです。
        /// </summary>
        public static readonly RoutedEvent PopupContentChangedEvent
            = EventManager.RegisterRoutedEvent
            (
                "PopupContentChanged",
                RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<object>),
                typeof(PopupButton)
            );
        /// <summary>
        /// ポップアップの内容を取得または設定します。
        /// </summary>
        public object PopupContent
        {
            get { return GetValue(PopupContentProperty); }
            set { SetValue(PopupContentProperty, value); }
        }
        /// <summary>
        /// ポップアップの内容を表す依存プロパティが変更された時に発生するハンドラです。
        /// </summary>
        /// <param name="sender">プロパティ値が変更された依存関係オブジェクトを表現するインスタンスです。</param>
        /// <param name="args">プロパティの変更に対する情報を表現するインスタンスです。</param>
        private static void OnPopupContentChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // As with ButtonContent, the new content is not passed to the popup here; only the
            // change event is raised.
            var c = (PopupButton)sender;

            var e = new RoutedPropertyChangedEventArgs<object>
            (
                args.OldValue,
                args.NewValue,
                PopupContentChangedEvent
            );

            c.OnPopupContentChanged(e);
        }
        /// <summary>
        /// ポップアップの内容を表す依存関係プロパティの値が変更した時に発生するイベントです。
        /// </summary>
        public event RoutedPropertyChangedEventHandler<object> PopupContentChanged
        {
            add { AddHandler(PopupContentChangedEvent, value); }
            remove { RemoveHandler(PopupContentChangedEvent, value); }
        }
        /// <summary>
        /// ポップアップの内容の依存関係プロパティの値が変更された時の処理を行うメソッドです。
        /// </summary>
        /// <param name="args">ルーティングイベントに対する情報を表現するインスタンスです。</param>
        private void OnPopupContentChanged(RoutedPropertyChangedEventArgs<object> args)
        {
            RaiseEvent(args);
        }
        /// <summary>
        /// ボタンに結びつけられた動作が発生したときに処理を実行するためのフック
        /// </summary>
        public ICommand Command
        {
            // A plain CLR property over the inner button's Command, so the value lives on the
            // button and a data binding cannot target it on this control.
            get { return CustomButton.Command; }
            set { CustomButton.Command = value; }
        }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public PopupButton() : base()
        {
            // Creates the named parts CustomButton and CustomPopup that Command, the click handler
            // and the IsPopupOpen callback rely on.
            InitializeComponent();
        }
        /// <summary>
        /// ボタンを押下した時の処理
        /// </summary>
        private void CustomButton_Click(object sender, RoutedEventArgs e)
        {
            // Assigns right to left. IsPopupOpen is set first, which through its callback also
            // opens the popup once the control is loaded. The direct IsOpen assignment then opens
            // it even when IsPopupOpen was already true, because an unchanged value runs no
            // callback. Nothing in this handler sets IsPopupOpen back to false.
            CustomPopup.IsOpen = IsPopupOpen = true;
        }

    }
}
