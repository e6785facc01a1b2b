/*
 * A WPF colour-picker control built from a grid of swatch buttons, four ARGB sliders, a colour
 * text box, a preview button and an optional theme checkbox. A swatch click moves the sliders. A
 * slider change writes the colour as text. A text change is parsed into SelectedBrush, whose
 * callback updates the preview, outlines the matching swatch in red and, while the theme box is
 * checked, moves the sliders. Each of the control's five dependency properties raises a bubbling
 * routed event after its callback, but the callbacks touch the visual parts only once IsLoaded is
 * true; ColorPicker_Loaded applies the values set before that. ArgbConverter builds a brush from
 * four channel values, and CommandReference forwards ICommand calls to a bindable Command.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace Obtato.Elvevio.Presentation.UIComponents
{
	/// <summary>
	/// ColorPicker.xaml の相互作用ロジック
	/// </summary>
	public partial class ColorPicker : UserControl
	{
		/// <summary>
		/// Loaded does the one-time wiring of the parts; LostFocus on the control itself feeds the
		/// auto-close check, which Loaded also hooks up on CustomControl.
		/// </summary>
		public ColorPicker()
		{
			this.InitializeComponent();

			// イベント
			this.Loaded += new RoutedEventHandler(ColorPicker_Loaded);
			this.LostFocus += new RoutedEventHandler(ColorPicker_LostFocus);
		}

		#region プロパティの定義
		/// <summary>
		/// Defaults to true. When true, losing focus while neither keyboard focus nor the mouse is
		/// inside the control closes the nearest Popup ancestor.
		/// </summary>
		public bool IsAutoClose
		{
			get { return (bool)GetValue(IsAutoCloseProperty); }
			set { SetValue(IsAutoCloseProperty, value); }
		}
		/// <summary>DependencyProperty</summary>
		public static readonly DependencyProperty IsAutoCloseProperty =
			DependencyProperty.Register("IsAutoClose", typeof(bool), typeof(ColorPicker), 
			new FrameworkPropertyMetadata(true, new PropertyChangedCallback(OnIsAutoCloseChanged)));
		/// <summary>
		/// Wraps the old and new values in routed-event args and hands them to the instance
		/// overload, which raises IsAutoCloseChanged on the control.
		/// </summary>
		private static void OnIsAutoCloseChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			ColorPicker control = (ColorPicker)sender;
			RoutedPropertyChangedEventArgs<bool> e =
				new RoutedPropertyChangedEventArgs<bool>((bool)args.OldValue, (bool)args.NewValue, IsAutoCloseChangedEvent);
			control.OnIsAutoCloseChanged(e);
		}
		/// <summary>
		/// Handlers are stored by the routed-event system rather than a delegate field, so they can
		/// also be attached on ancestors because the event bubbles.
		/// </summary>
		public event RoutedPropertyChangedEventHandler<bool> IsAutoCloseChanged
		{
			add { AddHandler(IsAutoCloseChangedEvent, value); }
			remove { RemoveHandler(IsAutoCloseChangedEvent, value); }
		}
		/// <summary>Routed Event</summary>
		public static readonly RoutedEvent IsAutoCloseChangedEvent =
			EventManager.RegisterRoutedEvent("IsAutoCloseChanged", RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<bool>), typeof(ColorPicker));
		private void OnIsAutoCloseChanged(RoutedPropertyChangedEventArgs<bool> e) { this.RaiseEvent(e); }

		/// <summary>
		/// Defaults to null. ColorText_TextChanged writes it from the parsed text, and the callback
		/// mirrors it into the preview and swatch borders.
		/// </summary>
		public Brush SelectedBrush
		{
			get { return (Brush)GetValue(SelectedBrushProperty); }
			set { SetValue(SelectedBrushProperty, value); }
		}
		/// <summary>DependencyProperty</summary>
		public static readonly DependencyProperty SelectedBrushProperty =
			DependencyProperty.Register("SelectedBrush", typeof(Brush), typeof(ColorPicker), 
			new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnSelectedBrushChanged)));
		/// <summary>
		/// Before Loaded the visual sync is skipped and only the routed event is raised;
		/// ColorPicker_Loaded later applies the current value.
		/// </summary>
		private static void OnSelectedBrushChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			ColorPicker control = (ColorPicker)sender;
			if (control.IsLoaded == true)
			{
				if (args.NewValue is SolidColorBrush)
				{
					SolidColorBrush solidColor = (SolidColorBrush)args.NewValue;
					if (solidColor.IsFrozen == false)
					{
						// This freezes the very instance that was assigned, so any later attempt
						// by the caller to change that brush's Color throws
						// InvalidOperationException.
						solidColor.Freeze();
					}
					control.SelectButton.Background = solidColor;

					// A swatch matches only if all four channels are equal. For example, a
					// selection of #FFFF0000 outlines a #FFFF0000 swatch in red but not a
					// #80FF0000 one.
					foreach (var child in control.ColorGrid.Children)
					{
						var button = child as Button;
						if (button != null)
						{
							SolidColorBrush buttonBrush = button.Background as SolidColorBrush;
							// A cleared selection set the thickness to zero; it is restored here.
							button.ClearValue(Control.BorderThicknessProperty);
							if (solidColor.Color.A == buttonBrush.Color.A &&
								solidColor.Color.R == buttonBrush.Color.R &&
								solidColor.Color.G == buttonBrush.Color.G &&
								solidColor.Color.B == buttonBrush.Color.B)
							{
								button.BorderBrush = Brushes.Red;
							}
							else
							{
								button.BorderBrush = Brushes.Transparent;
							}
						}
					}
					// Setting a slider re-enters Slider_ValueChanged and ColorText_TextChanged
					// when they are attached. The chain stops once a slider is given the value it
					// already holds, because no ValueChanged is raised then.
					if (control.ThemeButton.IsChecked == true)
					{
						control.alfaSlider.Value = solidColor.Color.A;
						control.redSlider.Value = solidColor.Color.R;
						control.greenSlider.Value = solidColor.Color.G;
						control.blueSlider.Value = solidColor.Color.B;
					}
				}
				else
				{
					// For null or non-solid brushes the preview is emptied, and each swatch's
					// border is made the same as its background with zero thickness, so no swatch
					// looks selected.
					control.SelectButton.Background = null;
					foreach (var child in control.ColorGrid.Children)
					{
						var button = child as Button;
						if (button != null)
						{
							button.BorderBrush = button.Background;
							button.BorderThickness = new Thickness(0);
						}
					}
				}
			}
			RoutedPropertyChangedEventArgs<Brush> e =
				new RoutedPropertyChangedEventArgs<Brush>((Brush)args.OldValue, (Brush)args.NewValue, SelectedBrushChangedEvent);
			control.OnSelectedBrushChanged(e);
		}
		public event RoutedPropertyChangedEventHandler<Brush> SelectedBrushChanged
		{
			add { AddHandler(SelectedBrushChangedEvent, value); }
			remove { RemoveHandler(SelectedBrushChangedEvent, value); }
		}
		/// <summary>Routed Event</summary>
		public static readonly RoutedEvent SelectedBrushChangedEvent =
			EventManager.RegisterRoutedEvent("SelectedBrushChanged", RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<Brush>), typeof(ColorPicker));
		private void OnSelectedBrushChanged(RoutedPropertyChangedEventArgs<Brush> e) { this.RaiseEvent(e); }

		/// <summary>
		/// Defaults to null. It only paints the preview button, and only while loaded; whichever of
		/// ThemeBrush or SelectedBrush changes last decides the preview background.
		/// </summary>
		public Brush ThemeBrush
		{
			get { return (Brush)GetValue(ThemeBrushProperty); }
			set { SetValue(ThemeBrushProperty, value); }
		}
		/// <summary>DependencyProperty</summary>
		public static readonly DependencyProperty ThemeBrushProperty =
			DependencyProperty.Register("ThemeBrush", typeof(Brush), typeof(ColorPicker),
			new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnThemeBrushChanged)));
		private static void OnThemeBrushChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			ColorPicker control = (ColorPicker)sender;
			if (control.IsLoaded == true)
			{
				if (args.NewValue is SolidColorBrush)
				{
					// A non-solid or null theme brush clears the preview instead.
					control.SelectButton.Background = (Brush)args.NewValue;
				}
				else
				{
					control.SelectButton.Background = null;
				}
			}
			RoutedPropertyChangedEventArgs<Brush> e =
				new RoutedPropertyChangedEventArgs<Brush>((Brush)args.OldValue, (Brush)args.NewValue, ThemeBrushChangedEvent);
			control.OnThemeBrushChanged(e);
		}
		public event RoutedPropertyChangedEventHandler<Brush> ThemeBrushChanged
		{
			add { AddHandler(ThemeBrushChangedEvent, value); }
			remove { RemoveHandler(ThemeBrushChangedEvent, value); }
		}
		/// <summary>Routed Event</summary>
		public static readonly RoutedEvent ThemeBrushChangedEvent =
			EventManager.RegisterRoutedEvent("ThemeBrushChanged", RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<Brush>), typeof(ColorPicker));
		private void OnThemeBrushChanged(RoutedPropertyChangedEventArgs<Brush> e) { this.RaiseEvent(e); }

		/// <summary>
		/// Defaults to false. It shows or hides the theme checkbox and its label, and sizes row 3
		/// of CustomBaseGrid to 30 px or 0 px to match.
		/// </summary>
		public bool IsUseTheme
		{
			get { return (bool)GetValue(IsUseThemeProperty); }
			set { SetValue(IsUseThemeProperty, value); }
		}
		/// <summary>DependencyProperty</summary>
		public static readonly DependencyProperty IsUseThemeProperty =
			DependencyProperty.Register("IsUseTheme", typeof(bool), typeof(ColorPicker),
			new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnIsUseThemeChanged)));
		private static void OnIsUseThemeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			ColorPicker control = (ColorPicker)sender;
			if (control.IsLoaded == true)
			{
				if ((bool)args.NewValue == false)
				{
					control.ThemeButton.Visibility = Visibility.Collapsed;
					control.ThemeLabelButton.Visibility = Visibility.Collapsed;
					// Row index 3 must exist in CustomBaseGrid; the same layout is repeated in
					// ColorPicker_Loaded for changes made before loading.
					control.CustomBaseGrid.RowDefinitions[3].Height = new GridLength(0, GridUnitType.Pixel);
				}
				else
				{
					control.ThemeButton.Visibility = Visibility.Visible;
					control.ThemeLabelButton.Visibility = Visibility.Visible;
					control.CustomBaseGrid.RowDefinitions[3].Height = new GridLength(30, GridUnitType.Pixel);
				}
			}
			RoutedPropertyChangedEventArgs<bool> e =
				new RoutedPropertyChangedEventArgs<bool>((bool)args.OldValue, (bool)args.NewValue, IsUseThemeChangedEvent);
			control.OnIsUseThemeChanged(e);
		}
		public event RoutedPropertyChangedEventHandler<bool> IsUseThemeChanged
		{
			add { AddHandler(IsUseThemeChangedEvent, value); }
			remove { RemoveHandler(IsUseThemeChangedEvent, value); }
		}
		/// <summary>Routed Event</summary>
		public static readonly RoutedEvent IsUseThemeChangedEvent =
			EventManager.RegisterRoutedEvent("IsUseThemeChanged", RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<bool>), typeof(ColorPicker));
		private void OnIsUseThemeChanged(RoutedPropertyChangedEventArgs<bool> e) { this.RaiseEvent(e); }

		/// <summary>
		/// A three-state value, null by default, mirrored into ThemeButton.IsChecked. SelectedBrush
		/// changes drive the sliders only while that checkbox is true.
		/// </summary>
		public bool? CheckTheme
		{
			get { return (bool?)GetValue(CheckThemeProperty); }
			set { SetValue(CheckThemeProperty, value); }
		}
		/// <summary>DependencyProperty</summary>
		public static readonly DependencyProperty CheckThemeProperty =
			DependencyProperty.Register("CheckTheme", typeof(bool?), typeof(ColorPicker),
			new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnCheckThemeChanged)));
		private static void OnCheckThemeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			ColorPicker control = (ColorPicker)sender;
			if (control.IsLoaded == true)
			{
				// When ThemeButton_Click set the value, this writes the same state back to the
				// checkbox, which ends the round trip.
				control.ThemeButton.IsChecked = (bool?)args.NewValue;
			}
			RoutedPropertyChangedEventArgs<bool?> e =
				new RoutedPropertyChangedEventArgs<bool?>((bool?)args.OldValue, (bool?)args.NewValue, CheckThemeChangedEvent);
			control.OnCheckThemeChanged(e);
		}
		public event RoutedPropertyChangedEventHandler<bool?> CheckThemeChanged
		{
			add { AddHandler(CheckThemeChangedEvent, value); }
			remove { RemoveHandler(CheckThemeChangedEvent, value); }
		}
		/// <summary>Routed Event</summary>
		public static readonly RoutedEvent CheckThemeChangedEvent =
			EventManager.RegisterRoutedEvent("CheckThemeChanged", RoutingStrategy.Bubble,
			typeof(RoutedPropertyChangedEventHandler<bool?>), typeof(ColorPicker));
		private void OnCheckThemeChanged(RoutedPropertyChangedEventArgs<bool?> e) { this.RaiseEvent(e); }
		#endregion

		#region イベント処理
		/// <summary>
		/// ColorPicker_Loaded
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ColorPicker_Loaded(object sender, RoutedEventArgs e)
		{
			// AcceptsReturn=True と KeyboardNavigation.TabNavigation="Cycle" の対応.
			// こうしておかないと、Popup が閉じるイベントの処理の中で IsKeyboardFocusWithin は false を返す.
			// http://connect.microsoft.com/VisualStudio/feedback/ViewFeedback.aspx?FeedbackID=99692.
			CustomControl.Focus();
			Keyboard.Focus(this.CustomControl);
			// Loaded can fire again when the control re-enters the visual tree. Removing before
			// adding keeps exactly one subscription each time; the same pattern is used for every
			// handler below.
			CustomControl.LostFocus -= ColorPicker_LostFocus;
			CustomControl.LostFocus += ColorPicker_LostFocus;

			// CheckTheme's callback skipped the checkbox while unloaded, so its current value is
			// pushed here.
			ThemeButton.IsChecked = this.CheckTheme;
			if (this.IsUseTheme == false)
			{
				ThemeButton.Visibility = Visibility.Collapsed;
				ThemeLabelButton.Visibility = Visibility.Collapsed;
				CustomBaseGrid.RowDefinitions[3].Height = new GridLength(0, GridUnitType.Pixel);
			}
			else
			{
				ThemeButton.Visibility = Visibility.Visible;
				ThemeLabelButton.Visibility = Visibility.Visible;
				CustomBaseGrid.RowDefinitions[3].Height = new GridLength(30, GridUnitType.Pixel);
			}

			// The result is null when SelectedBrush is null or not a SolidColorBrush; SetUpSliders
			// then leaves the sliders untouched.
			SolidColorBrush selectBrush = SelectedBrush as SolidColorBrush;
			SetUpSliders(selectBrush);

			foreach (var child in ColorGrid.Children)
			{
				var button = child as Button;
				if (button != null)
				{
					SolidColorBrush buttonBrush = button.Background as SolidColorBrush;
					// With no solid selection, every swatch gets a transparent border.
					if (selectBrush != null)
					{
						if (selectBrush.Color.A == buttonBrush.Color.A &&
							selectBrush.Color.R == buttonBrush.Color.R &&
							selectBrush.Color.G == buttonBrush.Color.G &&
							selectBrush.Color.B == buttonBrush.Color.B)
						{
							button.BorderBrush = Brushes.Red;
						}
						else
						{
							button.BorderBrush = Brushes.Transparent;
						}
					}
					else
					{
						button.BorderBrush = Brushes.Transparent;
					}
					button.Click -= Button_Click;
					button.Click += Button_Click;
				}
			}

			// The transparent buttons share Button_Click with the swatches, so their own
			// Background flows into the sliders like any swatch colour.
			ColorText.TextChanged -= ColorText_TextChanged;

			ThemeButton.Click -= ThemeButton_Click;

			ThemeLabelButton.Click -= ThemeLabelButton_Click;

			TransparentButton.Click -= Button_Click;

			TransparentLabelButton.Click -= Button_Click;

			ColorText.TextChanged += ColorText_TextChanged;

			ThemeButton.Click += ThemeButton_Click;

			ThemeLabelButton.Click += ThemeLabelButton_Click;

			TransparentButton.Click += Button_Click;

			TransparentLabelButton.Click += Button_Click;
		}
		/// <summary>
		/// SetUpSliders
		/// </summary>
		/// <param name="sBrush"></param>
		private void SetUpSliders(SolidColorBrush sBrush)
		{
			// The text and slider handlers are detached while the four values are set, so loading
			// the sliders does not write ColorText and round-trip into SelectedBrush. This is the
			// only place Slider_ValueChanged gets attached, and only for a non-null brush.
			if (sBrush != null)
			{
				ColorText.TextChanged -= ColorText_TextChanged;
				alfaSlider.ValueChanged -= Slider_ValueChanged;
				redSlider.ValueChanged -= Slider_ValueChanged;
				greenSlider.ValueChanged -= Slider_ValueChanged;
				blueSlider.ValueChanged -= Slider_ValueChanged;

				alfaSlider.Value = sBrush.Color.A;
				redSlider.Value = sBrush.Color.R;
				greenSlider.Value = sBrush.Color.G;
				blueSlider.Value = sBrush.Color.B;

				ColorText.TextChanged += ColorText_TextChanged;
				alfaSlider.ValueChanged += Slider_ValueChanged;
				redSlider.ValueChanged += Slider_ValueChanged;
				greenSlider.ValueChanged += Slider_ValueChanged;
				blueSlider.ValueChanged += Slider_ValueChanged;
			}
		}

		/// <summary>
		/// ThemeLabelButton_Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ThemeLabelButton_Click(object sender, RoutedEventArgs e)
		{
			// Clicking the label toggles the theme state: true becomes false and false becomes
			// true, while an indeterminate null stays null.
			this.CheckTheme = (this.CheckTheme == null ? null : !this.CheckTheme);
		}
		/// <summary>
		/// ThemeButton_Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ThemeButton_Click(object sender, RoutedEventArgs e)
		{
			// The sender must be a CheckBox. Its new state is copied into CheckTheme so that the
			// property and the visual agree.
			this.CheckTheme = ((CheckBox)sender).IsChecked;
		}
		/// <summary>
		/// ColorPicker_LostFocus
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ColorPicker_LostFocus(object sender, RoutedEventArgs e)
		{
			// LostFocus bubbles from inner parts too, so moving focus between the control's own
			// parts, or clicking inside it, keeps the popup open.
			if (IsAutoClose == true &&
				IsKeyboardFocusWithin == false &&
				IsMouseOver == false)
			{
				// The search goes up through logical parents, so the control must sit inside a
				// Popup for this to reach one; outside a Popup there is nothing to close.
				Popup popup = UIComponents.ColorPicker.GetParentPopup(this);
				if (popup != null) { popup.IsOpen = false; }
			}
		}
		/// <summary>
		/// Button_Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			// The button's Background must be a SolidColorBrush. Each slider assignment, once
			// Slider_ValueChanged is attached, rewrites the text, so a #FF00FF00 swatch ends as
			// text "#FF00FF00" and a matching SelectedBrush.
			SolidColorBrush columnBrush = (sender as Button).Background as SolidColorBrush;

			alfaSlider.Value = columnBrush.Color.A;
			redSlider.Value = columnBrush.Color.R;
			greenSlider.Value = columnBrush.Color.G;
			blueSlider.Value = columnBrush.Color.B;
		}
		/// <summary>
		/// Slider_ValueChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			// The slider doubles are truncated by the byte cast, so 127.9 gives 127.
			// Color.ToString gives the "#AARRGGBB" form; for example, A=255, R=16, G=32, B=48
			// gives "#FF102030".
			Color color = new Color();
			color.A = (byte)alfaSlider.Value;
			color.R = (byte)redSlider.Value;
			color.G = (byte)greenSlider.Value;
			color.B = (byte)blueSlider.Value;
			ColorText.Text = color.ToString();
		}
		/// <summary>
		/// ColorText_TextChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ColorText_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Clearing the text sets SelectedBrush to null, which empties the preview and hides
			// the selection border on all swatches.
			if (string.IsNullOrEmpty(this.ColorText.Text) == false)
			{
				// ColorConverter accepts "#AARRGGBB", "#RRGGBB", the short hex forms and named
				// colours, and every form turns into a new brush. Text that is not a colour yet,
				// such as "#F" while typing, leaves the selection as it is.
				try
				{
					this.SelectedBrush = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(this.ColorText.Text));
				}
				catch (FormatException)
				{
				}
			}
			else
			{
				this.SelectedBrush = null;
			}
		}
		#endregion

		#region ヘルパー メソッド
		/// <summary>
		/// ポップアップ取得
		/// </summary>
		/// <param name="element"></param>
		private static Popup GetParentPopup(FrameworkElement element)
		{
			// Walks logical parents one level per call and returns the nearest Popup, or null once
			// an element has no parent.
			if (element.Parent == null)
			{
				return null;
			}
			Popup popup = element.Parent as Popup;
			if (popup != null) { return popup; }
			return GetParentPopup(element.Parent as FrameworkElement);
		}
		#endregion
	}
	/// <summary>
	/// ArgbConverter
	/// </summary>
	public class ArgbConverter : System.Windows.Data.IMultiValueConverter
	{
		#region IMultiValueConverter メンバ
		/// <summary>
		/// Expects four values in A, R, G, B order. Convert.ToByte rounds doubles to the nearest
		/// value with ties going to even, so 127.5 gives 128 and 128.5 gives 128, unlike the
		/// truncating cast in Slider_ValueChanged. Values outside 0–255 throw OverflowException.
		/// </summary>
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			byte a = System.Convert.ToByte(values[0]);
			byte r = System.Convert.ToByte(values[1]);
			byte g = System.Convert.ToByte(values[2]);
			byte b = System.Convert.ToByte(values[3]);
			return new SolidColorBrush(Color.FromArgb(a, r, g, b));
		}
		/// <summary>
		/// The converter only works one way; a two-way binding that reaches this method gets
		/// NotImplementedException.
		/// </summary>
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
		#endregion
	}
	/// <summary>
	/// CommandReference
	/// </summary>
	public class CommandReference : Freezable, ICommand
	{
		/// <summary>
		/// As a dependency property, Command can be the target of a binding, and every ICommand
		/// call is forwarded to whatever command it holds at that moment.
		/// </summary>
		public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(CommandReference));
		public ICommand Command
		{
			get { return (ICommand)GetValue(CommandProperty); }
			set { SetValue(CommandProperty, value); }
		}

		#region ICommand メンバ
		public event EventHandler CanExecuteChanged
		{
			// A handler is subscribed to CommandManager.RequerySuggested only if Command is
			// non-null when the handler is added; one added while Command is null is never
			// subscribed.
			add { if (Command != null) { if ((Func<object,bool>)Command.CanExecute != null) { CommandManager.RequerySuggested += value; } } }
			remove { if (Command != null) { if ((Func<object,bool>)Command.CanExecute != null) { CommandManager.RequerySuggested -= value; } } }
		}
		public bool CanExecute(object parameter)
		{
			// Reports false while no command is set, so bound controls stay disabled.
			return Command != null && Command.CanExecute(parameter);
		}
		public void Execute(object parameter)
		{
			// Does nothing while no command is set.
			if (Command != null)
			{
				Command.Execute(parameter);
			}
		}
		#endregion

		/// <summary>
		/// Freezable needs this factory to clone; it returns an empty instance, and Freezable's
		/// copy logic then fills in the dependency property values such as Command.
		/// </summary>
		protected override Freezable CreateInstanceCore()
		{
			return new CommandReference();
		}
	}
}
