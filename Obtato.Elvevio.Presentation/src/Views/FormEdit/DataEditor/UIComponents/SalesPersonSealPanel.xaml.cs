/*
 * Lets a user pick, type or clear a salesperson seal in one grid, where a text box, a combo box
 * and a seal display are stacked and switched by z-order, visibility and opacity. The seal's state
 * lives in the dependency properties SealString, SealIconUri, IsImage and ImageId, and is mirrored
 * in the SelectedItem view model. Each property callback raises a matching bubbling routed event
 * and, once the control is loaded, may create SelectedItem or redraw. SetInputLayer brings the
 * editors to the front, and SetDisplayLayer resyncs SelectedItem and brings the seal display
 * forward; hover, focus, key and popup handlers decide which one runs. A Tag flag on each editor
 * lets a handler skip its normal step once while another handler moves focus.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Diagnostics.CodeAnalysis;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Presentation.Utility;


namespace Obtato.Elvevio.Presentation.Views.FormEdit.DataEditor.UIComponents
{
        /// <summary>
        /// SalesPersonSealPanel.xaml の相互作用ロジック
        /// </summary>
        public sealed partial class SalesPersonSealPanel : UserControl
        {
            #region 依存属性の定義
            /// <summary>
            /// 印影のリスト
            /// </summary>
            public static readonly DependencyProperty SealListProperty =
                DependencyProperty.Register("SealList", typeof(List<SalesPersonSealViewModel>), typeof(SalesPersonSealPanel));

            /// <summary>
            /// 印影のリスト
            /// </summary>
            public List<SalesPersonSealViewModel> SealList
            {
                get { return (List<SalesPersonSealViewModel>)GetValue(SealListProperty); }
                set { SetValue(SealListProperty, value); }
            }

            /// <summary>
            /// 選択している印影の情報
            /// </summary>
            public static readonly DependencyProperty SelectedItemProperty =
                DependencyProperty.Register("SelectedItem", typeof(SalesPersonSealViewModel), typeof(SalesPersonSealPanel), new PropertyMetadata(null, new PropertyChangedCallback(OnSelectedItemChanged)));
            /// <summary>
            /// 選択している印影の情報のイベント
            /// </summary>
            public static readonly RoutedEvent SelectedItemChangedEvent =
                EventManager.RegisterRoutedEvent("SelectedItemChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<SalesPersonSealViewModel>), typeof(SalesPersonSealPanel));

            /// <summary>
            /// 選択している印影の情報
            /// </summary>
            public SalesPersonSealViewModel SelectedItem
            {
                get { return (SalesPersonSealViewModel)GetValue(SelectedItemProperty); }
                set { SetValue(SelectedItemProperty, value); }
            }
            /// <summary>
            /// Redraws only when the control is loaded and one non-null item replaces another with
            /// a different SealIconUri, IsImage, SealString or Id. Setting SelectedItem to or from
            /// null skips the redraw but still raises SelectedItemChanged. Example: old and new
            /// items that differ only in Id, A versus B, lead to SetDisplayLayer.
            /// </summary>
            private static void OnSelectedItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
            {
                SalesPersonSealPanel obj = (SalesPersonSealPanel)sender;
                SalesPersonSealViewModel oldValue = args.OldValue as SalesPersonSealViewModel;
                SalesPersonSealViewModel newValue = args.NewValue as SalesPersonSealViewModel;
                //初期化後かつ、値が書き換わった場合、印影を表示する
                if (obj.IsLoaded && oldValue != null && newValue != null && (oldValue.SealIconUri != newValue.SealIconUri || oldValue.IsImage != newValue.IsImage 
                    || oldValue.SealString != newValue.SealString 
                    || oldValue.Id != newValue.Id))
                {
                    // SetDisplayLayer may itself replace SelectedItem with an item built from the
                    // panel's own properties, which re-enters this callback.
                    obj.SetDisplayLayer();
                }
                // The event is raised after any redraw, carrying the old and new values as the
                // property system passed them.
                RoutedPropertyChangedEventArgs<SalesPersonSealViewModel> e = new RoutedPropertyChangedEventArgs<SalesPersonSealViewModel>((SalesPersonSealViewModel)args.OldValue, (SalesPersonSealViewModel)args.NewValue, SelectedItemChangedEvent);
                obj.OnSelectedItemChanged(e);
            }
            /// <summary>
            /// 選択している印影の情報の変更時のイベント
            /// </summary>
            public event RoutedPropertyChangedEventHandler<SalesPersonSealViewModel> SelectedItemChanged
            {
                add { AddHandler(SelectedItemChangedEvent, value); }
                remove { RemoveHandler(SelectedItemChangedEvent, value); }
            }
            /// <summary>
            /// Raises the event on this element, so handlers added through SelectedItemChanged,
            /// here or on ancestors, receive it as it bubbles.
            /// </summary>
            private void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<SalesPersonSealViewModel> args)
            {
                RaiseEvent(args);
            }

            /// <summary>
            /// 印影のパス
            /// </summary>
            public static readonly DependencyProperty SealIconUriProperty =
                DependencyProperty.Register("SealIconUri", typeof(Uri), typeof(SalesPersonSealPanel), new PropertyMetadata(null, new PropertyChangedCallback(OnSealIconUriChanged)));
            /// <summary>
            /// 印影のパスのイベント
            /// </summary>
            public static readonly RoutedEvent SealIconUriChangedEvent =
                EventManager.RegisterRoutedEvent("SealIconUriChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Uri>), typeof(SalesPersonSealPanel));

            /// <summary>
            /// 印影のパス
            /// </summary>
            public Uri SealIconUri
            {
                get { return (Uri)GetValue(SealIconUriProperty); }
                set { SetValue(SealIconUriProperty, value); }
            }
            [SuppressMessage("Microsoft.Reliability", "CA2000:スコープを失う前にオブジェクトを破棄")]
            private static void OnSealIconUriChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
            {
                SalesPersonSealPanel obj = (SalesPersonSealPanel)sender;
                // Before Loaded, the new value is only stored and the event raised; the editors
                // and layers are not touched.
                if (obj.IsLoaded)
                {
                    // A non-null image path empties the text box; a null path leaves its text as
                    // it is.
                    if (args.NewValue != null)
                    {
                        obj.CustomTextBox.Text = null;
                    }
                    // With no SelectedItem, one is built from the current panel values. That
                    // assignment goes through OnSelectedItemChanged, which skips the redraw
                    // because the old value is null.
                    if (obj.SelectedItem == null)
                    {
                        obj.SelectedItem = new SalesPersonSealViewModel() { SealIconUri = obj.SealIconUri, IsImage = obj.IsImage, SealString = obj.SealString };
                    }
                    else
                    {
                        // With an existing SelectedItem, SetDisplayLayer replaces it if its fields
                        // no longer match the panel, and brings the seal display forward if the
                        // text box is showing.
                        obj.SetDisplayLayer();
                    }
                }
                // As in every callback of this class, the routed event is raised whether or not
                // the control is loaded.
                RoutedPropertyChangedEventArgs<Uri> e = new RoutedPropertyChangedEventArgs<Uri>((Uri)args.OldValue, (Uri)args.NewValue, SealIconUriChangedEvent);
                obj.OnSealIconUriChanged(e);
            }
            /// <summary>
            /// 印影のパスの変更時のイベント
            /// </summary>
            public event RoutedPropertyChangedEventHandler<Uri> SealIconUriChanged
            {
                add { AddHandler(SealIconUriChangedEvent, value); }
                remove { RemoveHandler(SealIconUriChangedEvent, value); }
            }
            private void OnSealIconUriChanged(RoutedPropertyChangedEventArgs<Uri> args)
            {
                RaiseEvent(args);
            }


            /// <summary>
            /// 印影のイメージID
            /// </summary>
            public static readonly DependencyProperty ImageIdProperty =
                DependencyProperty.Register("ImageId", typeof(Guid?), typeof(SalesPersonSealPanel), new PropertyMetadata(null, new PropertyChangedCallback(OnImageIdChanged)));
            /// <summary>
            /// 印影のイメージIDのイベント
            /// </summary>
            public static readonly RoutedEvent ImageIdChangedEvent =
                EventManager.RegisterRoutedEvent("ImageIdChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Guid?>), typeof(SalesPersonSealPanel));

            /// <summary>
            /// 印影のイメージID
            /// </summary>
            public Guid? ImageId
            {
                get { return (Guid?)GetValue(ImageIdProperty); }
                set { SetValue(ImageIdProperty, value); }
            }
            [SuppressMessage("Microsoft.Reliability", "CA2000:スコープを失う前にオブジェクトを破棄")]
            private static void OnImageIdChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
            {
                SalesPersonSealPanel obj = (SalesPersonSealPanel)sender;
                // This callback never redraws. It only creates SelectedItem when the control is
                // loaded and none exists, taking Id from the new value.
                if (obj.IsLoaded && obj.SelectedItem == null)
                {
                    obj.SelectedItem = new SalesPersonSealViewModel() { SealIconUri = obj.SealIconUri, IsImage = obj.IsImage, SealString = obj.SealString, Id = (Guid?)args.NewValue };
                }
                RoutedPropertyChangedEventArgs<Guid?> e = new RoutedPropertyChangedEventArgs<Guid?>((Guid?)args.OldValue, (Guid?)args.NewValue, ImageIdChangedEvent);
                obj.OnImageIdChanged(e);
            }
            /// <summary>
            /// 印影のイメージIDの変更時のイベント
            /// </summary>
            public event RoutedPropertyChangedEventHandler<Guid?> ImageIdChanged
            {
                add { AddHandler(ImageIdChangedEvent, value); }
                remove { RemoveHandler(ImageIdChangedEvent, value); }
            }
            private void OnImageIdChanged(RoutedPropertyChangedEventArgs<Guid?> args)
            {
                RaiseEvent(args);
            }


            /// <summary>
            /// イメージの場合はTrue
            /// </summary>
            public static readonly DependencyProperty IsImageProperty =
                DependencyProperty.Register("IsImage", typeof(bool), typeof(SalesPersonSealPanel), new PropertyMetadata(false, new PropertyChangedCallback(OnIsImageChanged)));
            /// <summary>
            /// Imageの場合のイベント
            /// </summary>
            public static readonly RoutedEvent IsImageChangedEvent =
                EventManager.RegisterRoutedEvent("IsImageChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<bool>), typeof(SalesPersonSealPanel));

            /// <summary>
            /// Imageの場合はTrue
            /// </summary>
            public bool IsImage
            {
                get { return (bool)GetValue(IsImageProperty); }
                set { SetValue(IsImageProperty, value); }
            }
            [SuppressMessage("Microsoft.Reliability", "CA2000:スコープを失う前にオブジェクトを破棄")]
            private static void OnIsImageChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
            {
                SalesPersonSealPanel obj = (SalesPersonSealPanel)sender;
                // Same pattern as ImageId: a missing SelectedItem is built from all four panel
                // values, and an existing one is left for the next SetDisplayLayer to resync.
                if (obj.IsLoaded && obj.SelectedItem == null)
                {
                    obj.SelectedItem = new SalesPersonSealViewModel() { SealIconUri = obj.SealIconUri, IsImage = obj.IsImage, SealString = obj.SealString, Id = obj.ImageId };
                }
                RoutedPropertyChangedEventArgs<bool> e = new RoutedPropertyChangedEventArgs<bool>((bool)args.OldValue, (bool)args.NewValue, IsImageChangedEvent);
                obj.OnIsImageChanged(e);
            }
            /// <summary>
            /// Imageか否かの変更時のイベント
            /// </summary>
            public event RoutedPropertyChangedEventHandler<bool> IsImageChanged
            {
                add { AddHandler(IsImageChangedEvent, value); }
                remove { RemoveHandler(IsImageChangedEvent, value); }
            }
            private void OnIsImageChanged(RoutedPropertyChangedEventArgs<bool> args)
            {
                RaiseEvent(args);
            }


            /// <summary>
            /// 印影
            /// </summary>
            public static readonly DependencyProperty SealStringProperty =
                DependencyProperty.Register("SealString", typeof(string), typeof(SalesPersonSealPanel), new PropertyMetadata(null, new PropertyChangedCallback(OnSealStringChanged)));
            /// <summary>
            /// 印影のイベント
            /// </summary>
            public static readonly RoutedEvent SealStringChangedEvent =
                EventManager.RegisterRoutedEvent("SealStringChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<string>), typeof(SalesPersonSealPanel));

            /// <summary>
            /// 印影
            /// </summary>
            public string SealString
            {
                get { return (string)GetValue(SealStringProperty); }
                set { SetValue(SealStringProperty, value); }
            }
            [SuppressMessage("Microsoft.Reliability", "CA2000:スコープを失う前にオブジェクトを破棄")]
            private static void OnSealStringChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
            {
                SalesPersonSealPanel obj = (SalesPersonSealPanel)sender;
                // A change of SealString alone does not redraw; an existing SelectedItem keeps its
                // old text until SetDisplayLayer compares it with the panel.
                if (obj.IsLoaded && obj.SelectedItem == null)
                {
                    obj.SelectedItem = new SalesPersonSealViewModel() { SealIconUri = obj.SealIconUri, IsImage = obj.IsImage, SealString = obj.SealString, Id = obj.ImageId };
                }
                RoutedPropertyChangedEventArgs<string> e = new RoutedPropertyChangedEventArgs<string>((string)args.OldValue, (string)args.NewValue, SealStringChangedEvent);
                obj.OnSealStringChanged(e);
            }
            /// <summary>
            /// 印影の変更時のイベント
            /// </summary>
            public event RoutedPropertyChangedEventHandler<string> SealStringChanged
            {
                add { AddHandler(SealStringChangedEvent, value); }
                remove { RemoveHandler(SealStringChangedEvent, value); }
            }
            private void OnSealStringChanged(RoutedPropertyChangedEventArgs<string> args)
            {
                RaiseEvent(args);
            }

            /// <summary>
            /// 縦向きの場合はTrue
            /// </summary>
            public static readonly DependencyProperty IsVerticalProperty =
                DependencyProperty.Register("IsVertical", typeof(bool), typeof(SalesPersonSealPanel), new FrameworkPropertyMetadata(true, new PropertyChangedCallback(OnIsVerticalChanged)));
            /// <summary>
            /// 縦向きか否かのイベント
            /// </summary>
            public static readonly RoutedEvent IsVerticalChangedEvent =
                EventManager.RegisterRoutedEvent("IsVerticalChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<bool>), typeof(SalesPersonSealPanel));

            /// <summary>
            /// 縦向きの場合はTrue
            /// </summary>
            public bool IsVertical
            {
                get { return (bool)GetValue(IsVerticalProperty); }
                set { SetValue(IsVerticalProperty, value); }
            }
            [SuppressMessage("Microsoft.Reliability", "CA2000:スコープを失う前にオブジェクトを破棄")]
            private static void OnIsVerticalChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
            {
                SalesPersonSealPanel obj = (SalesPersonSealPanel)sender;
                // Follows the same steps as the image path callback, but leaves the text box text
                // untouched.
                if (obj.IsLoaded)
                {
                    if (obj.SelectedItem == null)
                    {
                        obj.SelectedItem = new SalesPersonSealViewModel() { SealIconUri = obj.SealIconUri, IsImage = obj.IsImage, SealString = obj.SealString, Id = obj.ImageId };
                    }
                    else
                    {
                        obj.SetDisplayLayer();
                    }
                }
                RoutedPropertyChangedEventArgs<bool> e = new RoutedPropertyChangedEventArgs<bool>((bool)args.OldValue, (bool)args.NewValue, IsVerticalChangedEvent);
                obj.OnIsVerticalChanged(e);
            }
            /// <summary>
            /// 縦向きか否かの変更時のイベント
            /// </summary>
            public event RoutedPropertyChangedEventHandler<bool> IsVerticalChanged
            {
                add { AddHandler(IsVerticalChangedEvent, value); }
                remove { RemoveHandler(IsVerticalChangedEvent, value); }
            }
            private void OnIsVerticalChanged(RoutedPropertyChangedEventArgs<bool> args)
            {
                RaiseEvent(args);
            }




        #endregion

            /// <summary>
            /// テキストボックスがフォーカスを得たとき、IMEをオンにするか
            /// </summary>
            private bool isAutoIMEChanged = true;

            /// <summary>
            /// SelectedItem starts as an empty view model, set before Loaded, so its change
            /// callback only raises SelectedItemChanged and draws nothing.
            /// </summary>
            public SalesPersonSealPanel()
            {
                InitializeComponent();

                SelectedItem = new SalesPersonSealViewModel();

                // Handler wiring for the child editors waits for Loaded, where SetDisplayLayer can
                // size the seal display from ActualHeight and ActualWidth.
                Loaded += SalesPersonSealPanel_Loaded;
                Unloaded += SalesPersonSealPanel_Unloaded;
            }

            /// <summary>
            /// Attaches hover swapping and the editor handlers, then shows the seal display; from
            /// here on the property callbacks above can redraw, because they check IsLoaded.
            /// </summary>
            private void SalesPersonSealPanel_Loaded(object sender, RoutedEventArgs e)
            {
                //テキストボックスの上にマウスが乗ったとき、テキストボックスとコンボボックスを入れ替えを行う
                AddMouseEvent();

                //コンボボックスの選択が変更されたとき、値をセットする
                //コンボボックスがフォーカスを得たとき、IMEをオフにする
                this.CustomComboBox.GotFocus += CustomComboBox_GotFocus;
                this.CustomComboBox.SelectionChanged += CustomComboBox_SelectionChanged;
                this.CustomComboBox.PreviewKeyDown += CustomComboBox_PreviewKeyDown;

                //テキストボックスのフォーカス取得時、キー操作時の処理
                this.CustomTextBox.GotFocus += CustomTextBox_GotFocus;
                this.CustomTextBox.PreviewKeyDown += CustomTextBox_PreviewKeyDown;

                // SetDisplayLayer first syncs SelectedItem with the bound values, then hides the
                // text box if it is not already hidden.
                SetDisplayLayer();
            }

            private void SalesPersonSealPanel_Unloaded(object sender, RoutedEventArgs e)
            {
                //コンボボックスのイベントを削除
                this.CustomComboBox.GotFocus -= CustomComboBox_GotFocus;
                this.CustomComboBox.SelectionChanged -= CustomComboBox_SelectionChanged;
                this.CustomComboBox.PreviewKeyDown -= CustomComboBox_PreviewKeyDown;

                //テキストボックスのイベントを削除
                this.CustomTextBox.GotFocus -= CustomTextBox_GotFocus;
                this.CustomTextBox.PreviewKeyDown -= CustomTextBox_PreviewKeyDown;

                //このユーザコントロールのイベントの削除
                Loaded -= SalesPersonSealPanel_Loaded;
                // Detaching Loaded and Unloaded here means that if this control is loaded again
                // later, neither handler runs for it.
                Unloaded -= SalesPersonSealPanel_Unloaded;

                // This cleanup of bindings, children and DataContext runs only after every handler
                // above is detached.
                WindowResouceHelper.RemoveChildsBindings<DependencyObject>(this);
                WindowResouceHelper.RemoveChildren(this);
                DataContext = null;
            }

            #region テキストボックス操作時
            /// <summary>
            /// テキストボックスのキー操作時の処理
            /// 四方向のキーを押した場合、コンボボックスにフォーカスを移す
            /// Tab、Return（Enter）キーを押した場合、コンボボックスからフォーカスを外し、次の入力欄へフォーカスを移す
            /// F4キーを押した場合はコンボボックスを開く
            /// </summary>
            /// <param name="sender">イベント元オブジェクト</param>
            /// <param name="e">イベント情報</param>
            void CustomTextBox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
            {
                // Keyboard.Modifiers is checked for none first, then Alt, then Shift, so a
                // combination such as Alt+Shift takes only the Alt branch.
                if (Keyboard.Modifiers == ModifierKeys.None)
                {
                    if (e.Key == Key.Return || e.Key == Key.Tab)
                    {
                        // Disabling the combo box keeps focus traversal from landing on it, since
                        // a disabled element cannot take focus.
                        CustomComboBox.IsEnabled = false;

                        FocusNavigationDirection focusOveDirection = FocusNavigationDirection.Next; //次の入力欄へフォーカスを移動
                        // MoveFocus starts from the text box. The text box's LostFocus handler, if
                        // attached, commits the typed text and re-enables the combo box itself.
                        this.CustomTextBox.MoveFocus(new TraversalRequest(focusOveDirection));

                        // Both LostFocus handlers are removed after the move;
                        // CustomTextBox_GotFocus and CustomComboBox_GotFocus add them again on the
                        // next focus.
                        CustomComboBox.LostFocus -= CustomComboBox_LostFocus;
                        CustomTextBox.LostFocus -= CustomTextBox_LostFocus;

                        CustomComboBox.IsEnabled = true;

                        // With focus gone from the editors, hover swapping between the layers is
                        // restored.
                        AddMouseEvent();

                        // Marking the key handled stops default processing of Tab or Return after
                        // focus has already moved.
                        e.Handled = true;
                        return;
                    }

                    if (e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Down) //四方向キーを押した時
                    {
                        // Disabling the focused text box before moving focus makes
                        // CustomTextBox_LostFocus skip its commit, because that handler checks
                        // CustomTextBox.IsEnabled. The text box is enabled again right after.
                        // Arrow keys are not marked handled.
                        CustomTextBox.IsEnabled = false;
                        CustomComboBox.Focus();
                        Keyboard.Focus(CustomComboBox);
                        CustomTextBox.IsEnabled = true;
                    }

                    //F4キーを押した場合、コンボボックスを開く
                    if (e.Key == Key.F4)
                    {
                        CustomTextBox.IsEnabled = false;
                        CustomComboBox.Focus();
                        Keyboard.Focus(CustomComboBox);
                        CustomTextBox.IsEnabled = true;

                        // F4 also opens the drop-down and, unlike the arrow keys, is marked
                        // handled.
                        CustomComboBox.IsDropDownOpen = true; //コンボボックスを開く

                        e.Handled = true;
                        return;
                    }
                }
                else if ((Keyboard.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt)
                {
                    // With Alt held, WPF reports Key.System in e.Key and the pressed key in
                    // e.SystemKey, which is why SystemKey is tested here.
                    if (e.SystemKey == Key.Up || e.SystemKey == Key.Down)
                    {
                        CustomTextBox.IsEnabled = false;
                        CustomComboBox.Focus();
                        Keyboard.Focus(CustomComboBox);
                        CustomTextBox.IsEnabled = true;

                        CustomComboBox.IsDropDownOpen = true; //コンボボックスを開く

                        e.Handled = true;
                        return;
                    }
                }
                else if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                {
                    // Shift+Tab and Shift+Return follow the plain case but move focus to the
                    // previous element.
                    if (e.Key == Key.Tab || e.Key == Key.Return)
                    {
                        CustomComboBox.IsEnabled = false;

                        FocusNavigationDirection focusOveDirection = FocusNavigationDirection.Previous; //前の入力欄へフォーカスを移動
                        this.CustomTextBox.MoveFocus(new TraversalRequest(focusOveDirection));

                        CustomComboBox.LostFocus -= CustomComboBox_LostFocus;
                        CustomTextBox.LostFocus -= CustomTextBox_LostFocus;

                        CustomComboBox.IsEnabled = true;

                        AddMouseEvent();

                        e.Handled = true;
                        return;
                    }
                }
            }


            /// <summary>
            /// テキストボックスがフォーカスを得たとき、Mouseのイベントを削除し、LostFocusのイベントを付ける
            /// IMEの状態を設定する
            /// </summary>
            /// <param name="sender">イベント元オブジェクト</param>
            /// <param name="e">イベント情報</param>
            void CustomTextBox_GotFocus(object sender, RoutedEventArgs e)
            {
                // Hover swapping is turned off while the text box has focus, so a MouseLeave does
                // not call SetDisplayLayer and hide the text being typed.
                CostomGrid.MouseEnter -= new MouseEventHandler(CostomGrid_MouseEnter);
                CostomGrid.MouseLeave -= new MouseEventHandler(CostomGrid_MouseLeave);

                // Removing before adding keeps a single LostFocus subscription when focus returns
                // more than once.
                CustomTextBox.LostFocus -= CustomTextBox_LostFocus;
                CustomTextBox.LostFocus += CustomTextBox_LostFocus;

                // isAutoIMEChanged selects whether the IME is preferred on for this text box, in
                // native full-width conversion mode, or off.
                if (isAutoIMEChanged)
                {
                    System.Windows.Input.InputMethod.SetPreferredImeState(CustomTextBox, InputMethodState.On);
                    System.Windows.Input.InputMethod.SetPreferredImeConversionMode(CustomTextBox, ImeConversionModeValues.Native | ImeConversionModeValues.FullShape);
                }
                else
                {
                    System.Windows.Input.InputMethod.SetPreferredImeState(CustomTextBox, InputMethodState.Off);
                }

                // If focus arrives while the text box is hidden, the input layer is brought
                // forward without moving focus again.
                if (CustomTextBox.Visibility == System.Windows.Visibility.Hidden)
                {
                    //テキストボックスがフォーカスを得たが、隠している場合はテキストボックスを表示
                    SetInputLayer(false);
                }
            }

            /// <summary>
            /// テキストボックスのフォーカスが失われたとき、Mouseのイベントを付け、LostFocusのイベントを外す
            /// </summary>
            /// <param name="sender">イベント元オブジェクト</param>
            /// <param name="e">イベント情報</param>
            void CustomTextBox_LostFocus(object sender, RoutedEventArgs e)
            {
                // The commit runs only while the text box is enabled; the handlers that move focus
                // to the combo box disable the text box first to skip it.
                if (CustomTextBox.IsEnabled)
                {
                    // Null, empty or whitespace-only text counts as blank.
                    if (string.IsNullOrEmpty(CustomTextBox.Text) || CustomTextBox.Text.Trim().Length == 0)
                    {
                        // Blank text clears every seal value, unless an image seal is held:
                        // IsImage is true and SelectedItem is either null or also an image.
                        // Example: IsImage true with SelectedItem.IsImage true keeps the image;
                        // IsImage true with SelectedItem.IsImage false clears it.
                        if (!IsImage || (SelectedItem != null && !SelectedItem.IsImage))
                        {
                            CustomComboBox.SelectedIndex = -1;
                            SealString = string.Empty;
                            SealIconUri = null;
                            IsImage = false;
                            ImageId = null;
                            SelectedItem = null;
                        }
                    }
                    else
                    {
                        // Typed text replaces any combo box choice and any image seal; SealString
                        // is copied from the text box last.
                        CustomComboBox.SelectedIndex = -1;

                        // A SelectedItem is ensured first, so the callbacks of the setters below
                        // do not each build one.
                        if (SelectedItem == null)
                        {
                            SelectedItem = new SalesPersonSealViewModel();
                        }
                        SealIconUri = null;
                        IsImage = false;
                        ImageId = null;
                        SealString = CustomTextBox.Text;
                    }
                    // The handler detaches itself; CustomTextBox_GotFocus attaches it again.
                    CustomTextBox.LostFocus -= CustomTextBox_LostFocus;

                    AddMouseEvent();

                    // SetDisplayLayer syncs SelectedItem with the values just set and brings the
                    // seal display forward.
                    SetDisplayLayer();

                }

                // Re-enables the combo box after a Return or Tab handler disabled it before moving
                // focus, whether or not the commit above ran.
                if (CustomComboBox.IsEnabled == false)
                {
                    CustomComboBox.IsEnabled = true;
                }
            }
            #endregion ////////////////////////////////////////////////////////////////////



            #region コンボボックス操作時
            /// <summary>
            /// コンボボックスのキー操作時の処理
            /// Tab、Return（Enter）キーを押した場合、コンボボックスからフォーカスを外し、次の入力欄へフォーカスを移す
            /// ドロップダウンが開いている時、Oキーで手書き印影の入力、Dキーで印影の削除を行う
            /// </summary>
            /// <param name="sender">イベント元オブジェクト</param>
            /// <param name="e">イベント情報</param>
            void CustomComboBox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
            {
                // With the drop-down closed, Tab and Return leave the control as in the text box
                // handler, with traversal starting from the text box's position.
                if (CustomComboBox.IsDropDownOpen == false) //ドロップダウンが閉じている時
                {
                    if (Keyboard.Modifiers == ModifierKeys.None)
                    {
                        if (e.Key == Key.Return || e.Key == Key.Tab)
                        {
                            CustomComboBox.IsEnabled = false;

                            FocusNavigationDirection focusOveDirection = FocusNavigationDirection.Next; //次の入力欄へフォーカスを移動
                            this.CustomTextBox.MoveFocus(new TraversalRequest(focusOveDirection));

                            CustomComboBox.LostFocus -= CustomComboBox_LostFocus;
                            CustomTextBox.LostFocus -= CustomTextBox_LostFocus;

                            CustomComboBox.IsEnabled = true;

                            AddMouseEvent();

                            e.Handled = true;
                            return;
                        }
                    }
                    else if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                    {
                        if (e.Key == Key.Tab || e.Key == Key.Return)
                        {
                            CustomComboBox.IsEnabled = false;

                            FocusNavigationDirection focusOveDirection = FocusNavigationDirection.Previous; //前の入力欄へフォーカスを移動
                            this.CustomTextBox.MoveFocus(new TraversalRequest(focusOveDirection));

                            CustomComboBox.LostFocus -= CustomComboBox_LostFocus;
                            CustomTextBox.LostFocus -= CustomTextBox_LostFocus;

                            CustomComboBox.IsEnabled = true;

                            AddMouseEvent();

                            e.Handled = true;
                            return;
                        }
                    }

                }
                else
                {
                    // With the drop-down open, O and D are read from the keyboard state rather
                    // than e.Key, which also covers the Alt case, where e.Key is Key.System.
                    if (Keyboard.Modifiers == ModifierKeys.None || Keyboard.Modifiers == ModifierKeys.Alt)
                    {
                        //Oキーを押したときは「手書き印影の入力」の処理
                        if (Keyboard.IsKeyDown(Key.O))
                        {
                            // O clears the combo box choice and raises ButtonClick, the same event
                            // the image select button raises. It then closes the drop-down and
                            // shows the seal display.
                            CustomComboBox.SelectedIndex = -1;
                            AddMouseEvent();

                            RaiseEvent(new RoutedEventArgs(ClickEvent));
                            CustomComboBox.IsDropDownOpen = false;
                            this.SetDisplayLayer();

                            e.Handled = true;
                            return;
                        }

                        // D clears the seal through RemoveDisplayStamp, which also closes the
                        // drop-down.
                        if (Keyboard.IsKeyDown(Key.D))
                        {
                            RemoveDisplayStamp();
                            e.Handled = true;

                        }

                    }
                }
            }





            /// <summary>
            /// コンボボックスのTagが設定されている場合、テキストボックスのGotFocusイベントの処理が続行中なので、表示をテキストボックスのままにする
            /// </summary>
            /// <param name="sender">イベント元オブジェクト</param>
            /// <param name="e">イベント情報</param>
            void CustomComboBox_GotFocus(object sender, RoutedEventArgs e)
            {
                // A non-null Tag is a one-shot flag: it is cleared and the handler returns without
                // any other step.
                if (CustomComboBox.Tag != null)
                {
                    CustomComboBox.Tag = null;
                    return;
                }

                // The IME is preferred off for the combo box, in contrast to the text box.
                InputMethod.SetPreferredImeState(CustomComboBox, InputMethodState.Off);

                // Removing before adding keeps a single LostFocus subscription.
                CustomComboBox.LostFocus -= CustomComboBox_LostFocus;
                CustomComboBox.LostFocus += CustomComboBox_LostFocus;

                // With the drop-down open, the input layer is shown without moving focus. With it
                // closed, SetInputLayer(true) also focuses the text box, but only if the text box
                // was hidden. Example: after an arrow key the text box is already visible, so
                // focus stays on the combo box.
                if (CustomComboBox.IsDropDownOpen)
                {
                    SetInputLayer(false);
                }
                else
                {
                    SetInputLayer(true);
                }

            }

            /// <summary>
            /// コンボボックスのフォーカスが失われたとき、ドロップダウンが開いていなければDisplayにする
            /// </summary>
            /// <param name="sender">イベント元オブジェクト</param>
            /// <param name="e">イベント情報</param>
            void CustomComboBox_LostFocus(object sender, RoutedEventArgs e)
            {
                // SetInputLayer(true) sets this Tag while it moves focus from the combo box to the
                // text box. It is consumed here, so that move does not bring the seal display
                // forward.
                if (CustomComboBox.Tag != null)
                {
                    CustomComboBox.Tag = null;
                    return;
                }

                // While the drop-down is open, the layers are left as they are; PART_Popup_Closed
                // brings the seal display forward when the popup closes.
                if (!CustomComboBox.IsDropDownOpen)
                {
                    SetDisplayLayer();
                }
            }

            /// <summary>
            /// コンボボックスの選択項目の変更時
            /// </summary>
            /// <param name="sender">イベント元オブジェクト</param>
            /// <param name="e">イベント情報</param>
            void CustomComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
            {
                // A SelectedIndex of -1, which the clearing paths in this class set, is ignored
                // here.
                if (CustomComboBox.SelectedIndex >= 0)
                {
                    // The chosen item's four values are copied into the panel properties, each
                    // running its change callback, and its seal text is shown in the text box.
                    SalesPersonSealViewModel obj = CustomComboBox.SelectedItem as SalesPersonSealViewModel;
                    SealString = obj.SealString;
                    SealIconUri = obj.SealIconUri;
                    IsImage = obj.IsImage;
                    ImageId = obj.Id;
                    CustomTextBox.Text = SealString;
                    // SelectedItem becomes the list item itself rather than a new item built from
                    // its values.
                    SelectedItem = CustomComboBox.SelectedItem as SalesPersonSealViewModel;
                    // While the drop-down is open, the display change waits for PART_Popup_Closed;
                    // with it closed, the seal display comes forward now.
                    if (!CustomComboBox.IsDropDownOpen)
                    {
                        AddMouseEvent();
                        SetDisplayLayer();
                    }
                }
            }

            /// <summary>
            /// ToggleButtonのマウス押下時、テキストボックスを入力不可にしコンボボックスをフォーカスさせる
            /// </summary>
            /// <param name="sender">イベント元オブジェクト</param>
            /// <param name="e">イベント情報</param>
            private void PART_ToggleButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
            {
                // Uses the same disable-then-focus step as the arrow keys, so the text box's
                // LostFocus handler skips its commit.
                CustomTextBox.IsEnabled = false;
                CustomComboBox.Focus();
                Keyboard.Focus(CustomComboBox);
                CustomTextBox.IsEnabled = true;
            }

            /// <summary>
            /// ポップアップが閉じられたとき、テキストボックスのTagが設定されていれば、テキストボックスにフォーカスする
            /// </summary>
            /// <param name="sender">イベント元オブジェクト</param>
            /// <param name="e">イベント情報</param>
            private void PART_Popup_Closed(object sender, System.EventArgs e)
            {
                AddMouseEvent();
                // RemoveDisplayStamp sets the text box Tag. After a delete, focus goes to the text
                // box and the seal display is not brought forward.
                if (CustomTextBox.Tag != null)
                {
                    CustomTextBox.Focus();
                    Keyboard.Focus(CustomTextBox);
                    CustomTextBox.Tag = null;
                    return;
                }

                // Otherwise, non-blank typed text is stored as SealString before the seal display
                // is shown; blank text leaves SealString as it was.
                if (!string.IsNullOrEmpty(CustomTextBox.Text) && CustomTextBox.Text.Trim().Length > 0)
                {
                    SealString = CustomTextBox.Text;
                }
                SetDisplayLayer();
            }

            #endregion





            #region マウスイベントを追加したとき、削除した時
            /// <summary>
            /// Gridから離れたら印影に戻す
            /// </summary>
            /// <param name="sender">イベント元オブジェクト</param>
            /// <param name="e">イベント情報</param>
            void CostomGrid_MouseLeave(object sender, MouseEventArgs e)
            {
                // Leaving the grid brings the seal display forward; this handler is attached only
                // through AddMouseEvent.
                SetDisplayLayer();
            }

            /// <summary>
            ///  Gridに入ったら入力欄に移動する
            /// </summary>
            /// <param name="sender">イベント元オブジェクト</param>
            /// <param name="e">イベント情報</param>
            void CostomGrid_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
            {
                // Entering the grid shows the input layer without taking focus.
                SetInputLayer(false);
            }

            #endregion ///////////////////////////////////////////////////////////




            #region イメージボタンを押した時の操作



            /// <summary>
            /// 手書き印影ボタンを押されたらイベントを飛ばし手書き入力ウインドウを開く
            /// </summary>
            /// <param name="sender">イベント元</param>
            /// <param name="e">イベント情報</param>
            private void ImageSelectButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
            {
                // Clearing the selection first means that a later pick of the same list item still
                // raises SelectionChanged.
                CustomComboBox.SelectedIndex = -1;

                // The routed ButtonClick event bubbles from this control to its ancestors.
                RaiseEvent(new RoutedEventArgs(ClickEvent));
                AddMouseEvent();
                SetDisplayLayer();

                CustomComboBox.IsDropDownOpen = false;
            }

            /// <summary>
            /// 印影の削除ボタンを押されたときの処理
            /// </summary>
            /// <param name="sender">イベント元</param>
            /// <param name="e">イベント情報</param>
            private void ImageDeleteButton_Click(object sender, RoutedEventArgs e)
            {
                RemoveDisplayStamp();
            }

            /// <summary>
            /// 手書き印影ボタンの[x]ボタンが押されたとき、入力レイヤーを表示する
            /// </summary>
            /// <param name="sender">イベント元オブジェクト</param>
            /// <param name="e">イベント情報</param>
            private void Button_Click(object sender, RoutedEventArgs e)
            {
                // SetInputLayer(true) focuses the text box only if the text box was hidden.
                SetInputLayer(true);
            }

            /// <summary>
            /// 手書き印影の入力が選ばれたとき、イベントを飛ばす
            /// </summary>
            public event RoutedEventHandler ButtonClick
            {
                // ButtonClick is backed by ClickEvent, which the image select button and the O key
                // in the open drop-down raise.
                add { AddHandler(ClickEvent, value); }
                remove { RemoveHandler(ClickEvent, value); }
            }

            public static readonly RoutedCommand SelectImage = new RoutedCommand(); 

            /// <summary>
            /// Registered under the name ButtonClick, matching the CLR event above rather than the
            /// field name.
            /// </summary>
            public static RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent("ButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SalesPersonSealPanel));
            #endregion


            #region これからの操作の処理
            /// <summary>
            /// グリッドにマウスが入ったとき、離れたときのイベントを付け直す
            /// </summary>
            private void AddMouseEvent()
            {
                // Removing the handlers before adding them leaves exactly one subscription each,
                // however often this is called; removing a handler that is not attached does
                // nothing.
                CostomGrid.MouseEnter -= new MouseEventHandler(CostomGrid_MouseEnter);
                CostomGrid.MouseLeave -= new MouseEventHandler(CostomGrid_MouseLeave);

                CostomGrid.MouseEnter += new MouseEventHandler(CostomGrid_MouseEnter);
                CostomGrid.MouseLeave += new MouseEventHandler(CostomGrid_MouseLeave);
            }

            /// <summary>
            /// テキストボックスを表示し入力する欄にする
            /// </summary>
            /// <param name="setFocus">テキストボックスにフォーカスを持たせるか</param>
            [SuppressMessage("Microsoft.Reliability", "CA2000:スコープを失う前にオブジェクトを破棄")]
            private void SetInputLayer(bool setFocus)
            {
                // Returns at once when the text box is already visible, so neither sizing nor
                // focusing happens in that case.
                if (CustomTextBox.Visibility == System.Windows.Visibility.Visible)
                {
                    return;
                }

                // The text box height is the control height minus the text box's top and bottom
                // margins, and is set only when that result is positive. Example: an ActualHeight
                // of 30 with margins of 2 and 2 gives 26.
                if (this.ActualHeight > (CustomTextBox.Margin.Top + CustomTextBox.Margin.Bottom))
                {
                    CustomTextBox.Height = this.ActualHeight - (CustomTextBox.Margin.Top + CustomTextBox.Margin.Bottom);
                }

                // The text box width is the control width less 22, and is set only when the
                // control is wider than 22. Example: an ActualWidth of 120 gives 98.
                if (this.ActualWidth > 22.0)
                {
                    CustomTextBox.Width = (this.ActualWidth < 22.0) ? 0.0 : (this.ActualWidth - 22.0);
                }

                // A z-index of 30 on the text box shows the input layer is already in front, so
                // the swap below runs only when the layer actually changes.
                if (Panel.GetZIndex(CustomTextBox) != 30)
                {
                    // Input layer order: text box 30 over combo box 20 over seal display 10. The
                    // combo box becomes opaque again and the seal display is hidden.
                    Panel.SetZIndex(CustomTextBox, 30);
                    Panel.SetZIndex(CustomComboBox, 20);
                    Panel.SetZIndex(CustomStampControl, 10);

                    CustomTextBox.Visibility = System.Windows.Visibility.Visible;
                    CustomComboBox.Opacity = 1;
                    CustomStampControl.Visibility = System.Windows.Visibility.Hidden;
                }

                if (setFocus == true)
                {
                    // Tag is raised around the focus move, so CustomComboBox_LostFocus returns
                    // without showing the seal display if the combo box held focus. The flag is
                    // cleared right after, in case that handler did not run.
                    CustomComboBox.Tag = true;
                    this.CustomTextBox.Focus();
                    Keyboard.Focus(this.CustomTextBox);
                    CustomComboBox.Tag = null;
                }
            }

            /// <summary>
            /// 入力欄コンボボックスを非表示にして印影画像を表示する
            /// </summary>
            private void SetDisplayLayer()
            {
                // SelectedItem is replaced by a new item built from the panel values when any of
                // the four differs; a null SelectedItem stays null. The assignment runs
                // OnSelectedItemChanged, which can call this method again.
                if (SelectedItem != null && (SealIconUri != SelectedItem.SealIconUri || IsImage != SelectedItem.IsImage || SealString != SelectedItem.SealString || ImageId != SelectedItem.Id))
                {
                    SelectedItem = new SalesPersonSealViewModel() { SealIconUri = SealIconUri, IsImage = IsImage, SealString = SealString, Id = ImageId };

                }

                // A hidden text box means the seal display is already in front, so the layer swap
                // is skipped; the sync above still runs.
                if (CustomTextBox.Visibility == System.Windows.Visibility.Hidden)
                {
                    return;
                }

                // A null or empty SealString leaves the text box text as it was.
                if (!string.IsNullOrEmpty(SealString))
                {
                    CustomTextBox.Text = SealString;
                }

                // The seal display takes the control's full size.
                CustomStampControl.Height = this.ActualHeight;
                CustomStampControl.Width = this.ActualWidth;

                // Display layer order: seal display 30 over text box 20 over combo box 10. The
                // combo box stays in the layout but with zero opacity.
                Panel.SetZIndex(CustomTextBox, 20);
                Panel.SetZIndex(CustomComboBox, 10);
                Panel.SetZIndex(CustomStampControl, 30);
                CustomTextBox.Visibility = System.Windows.Visibility.Hidden;
                CustomComboBox.Opacity = 0;
                CustomStampControl.Visibility = System.Windows.Visibility.Visible;
            }

            /// <summary>
            /// 印影の情報を削除し、ドロップダウンを閉じる
            /// </summary>
            private void RemoveDisplayStamp()
            {
                // SelectedItem is cleared last. If it were cleared first, the loaded callbacks of
                // these setters would build a new one; clearing it last leaves it null.
                CustomTextBox.Text = null;
                SealString = string.Empty;
                SealIconUri = null;
                IsImage = false;
                ImageId = null;
                SelectedItem = null;

                // Both SelectedValue and SelectedIndex are cleared;
                // CustomComboBox_SelectionChanged ignores an index of -1.
                CustomComboBox.SelectedValue = null;
                CustomComboBox.SelectedIndex = -1;

                // This flag makes PART_Popup_Closed focus the text box, instead of showing the
                // seal display, once the drop-down closes.
                CustomTextBox.Tag = true;
                CustomComboBox.IsDropDownOpen = false;
            }

            #endregion


        }
}
