namespace WpfControls
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using CommandHandler = System.Windows.Input.ExecutedRoutedEventHandler;
    using RoutedPropertyChangedEventHandler = System.Windows.RoutedPropertyChangedEventHandler<int>;
    
    /// <summary>
    /// Interaction logic for DateTimeCtrl.xaml
    /// </summary>
    public partial class DateTimeCtrl
    {
        /// <summary>
        /// Static and overwritten by every constructed instance, in the same way as in
        /// NumericUpDownWpf.
        /// </summary>
        private static System.Windows.Input.RoutedCommand _increaseCommand;
        private static System.Windows.Input.RoutedCommand _decreaseCommand;
        private static System.Windows.Input.RoutedCommand _rightCommand;
        private static System.Windows.Input.RoutedCommand _leftCommand;

        /// <summary>
        /// Also used as the Maximum of the hour text box, so typing, stepping and coercion share
        /// one range of 0..23.
        /// </summary>
        private const int MAX_HOUR = 23;
        private const int MAX_MINUTE = 59;

        /// <summary>
        /// Hour dependency property.
        /// </summary>
        public static readonly DependencyProperty HourProperty =
            System.Windows.DependencyProperty.Register(
            "Hour", typeof(int), typeof(DateTimeCtrl),
            new System.Windows.FrameworkPropertyMetadata(
                /*DefaultValue*/ 0, // Default
                /*FrameworkPropertyMetadataOptions*/ System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                /*PropertyChangedCallback*/ OnHourChanged,
                /*CoerceValueCallback*/ CoereceHour
                )
           );

        /// <summary>
        /// Routed event called when Hour is changed.
        /// </summary>
        public static readonly RoutedEvent HourChangedEvent =
            System.Windows.EventManager.RegisterRoutedEvent(
            "HourChagned",
            System.Windows.RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler),
            typeof(DateTimeCtrl)
        );

        /// <summary>
        /// Minute dependency property.
        /// </summary>
        public static readonly DependencyProperty MinuteProperty =
            System.Windows.DependencyProperty.Register(
            "Minute", typeof(int), typeof(DateTimeCtrl),
            new System.Windows.FrameworkPropertyMetadata(
                /*DefaultValue*/ 0, // Default
                /*FrameworkPropertyMetadataOptions*/ System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                /*PropertyChangedCallback*/ OnMinuteChanged,
                /*CoerceValueCallback*/ CoereceMinute
                )
           );

        /// <summary>
        /// Routed event called when Minute is changed.
        /// </summary>
        public static readonly RoutedEvent MinuteChangedEvent =
            System.Windows.EventManager.RegisterRoutedEvent(
            "MinuteChagned",
            System.Windows.RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler),
            typeof(DateTimeCtrl)
        );


        /// <summary>
        /// This is the raw text, which can differ from Hour or Minute before LostFocus or a step
        /// commits it.
        /// </summary>
        public string TextHour => this.txtHour.Text;
        public string TextMinute => this.txtMinute.Text;

        /// <summary>
        /// Sets focus on the hour text box.
        /// </summary>
        public new void Focus()
        {
            this.txtHour.Focus();
        }

        /// <summary>
        /// Getter/setter of Hour
        /// </summary>
        public int Hour
        {
            get { return (int)GetValue(HourProperty); }
            set
            {
                SetValue(HourProperty, value);
                // The "00" format keeps two digits, for example 7 becomes "07", so that GetTime
                // can parse "07:05".
                this.txtHour.Text = value.ToString("00");
            }
        }

        /// <summary>
        /// Callback method called when Hour is changed.
        /// </summary>
        /// <param name="d">The object whose Binding is changed. </param>
        /// <param name="e">The event argment of changed Binding</param>
        private static void OnHourChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            DateTimeCtrl ctrl = (DateTimeCtrl)d;
            ctrl.txtHour.Text = ((int)e.NewValue).ToString("00");
            System.Windows.RoutedPropertyChangedEventArgs<int> prev = new System.Windows.RoutedPropertyChangedEventArgs<int>((int) e.OldValue, (int) e.NewValue, HourChangedEvent);
            ctrl.OnHourChanged(prev);
        }

        /// <summary>
        /// Event called when Hour is changed.
        /// </summary>
        public event RoutedPropertyChangedEventHandler HourChanged
        {
            add { AddHandler(HourChangedEvent, value); }
            remove { RemoveHandler(HourChangedEvent, value); }
        }

        /// <summary>
        /// Virtual function called when Hour is changed.
        /// </summary>
        /// <param name="args">The event argument of changed Binding</param>
        protected virtual void OnHourChanged(System.Windows.RoutedPropertyChangedEventArgs<int> args)
        {
            RaiseEvent(args);
        }

        /// <summary>
        /// coerce Hour.
        /// </summary>
        /// <param name="d">The object whose Binding is changed. </param>
        /// <param name="baseValue">Value</param>
        /// <returns>Coereced value</returns>
        private static object CoereceHour(System.Windows.DependencyObject d, object baseValue)
        {
            int newValue = (int)baseValue;
            // Out-of-range hours throw instead of clamping; ValueAdd wraps the value first, so
            // stepping never reaches this throw.
            if (0 > newValue || MAX_HOUR < newValue)
            {
                throw new System.ArgumentOutOfRangeException("Hour");
            }
            return newValue;
        }

        /// <summary>
        /// Getter/setter of Minute
        /// </summary>
        public int Minute
        {
            get { return (int)GetValue(MinuteProperty); }
            set
            {
                SetValue(MinuteProperty, value);
                this.txtMinute.Text = value.ToString("00");
            }
        }

        /// <summary>
        /// Callback method called when Minute is changed.
        /// </summary>
        /// <param name="d">The object whose Binding is changed. </param>
        /// <param name="e">The event argment of changed Binding</param>
        private static void OnMinuteChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            DateTimeCtrl ctrl = (DateTimeCtrl)d;
            ctrl.txtMinute.Text = ((int)e.NewValue).ToString("00");
            System.Windows.RoutedPropertyChangedEventArgs<int> prev = new System.Windows.RoutedPropertyChangedEventArgs<int>((int) e.OldValue, (int) e.NewValue, MinuteChangedEvent);
            ctrl.OnMinuteChanged(prev);
        }

        /// <summary>
        /// Event called when Minute is changed.
        /// </summary>
        public event RoutedPropertyChangedEventHandler MinuteChagned
        {
            // The public event is named MinuteChagned while the registered routed event is
            // "MinuteChagned"; subscribers must use this spelling.
            add { AddHandler(MinuteChangedEvent, value); }
            remove { RemoveHandler(MinuteChangedEvent, value); }
        }

        /// <summary>
        /// Virtual function called when Minute is changed.
        /// </summary>
        /// <param name="args">The event argument of changed Binding</param>
        protected virtual void OnMinuteChanged(System.Windows.RoutedPropertyChangedEventArgs<int> args)
        {
            RaiseEvent(args);
        }

        /// <summary>
        /// coerce Minute.
        /// </summary>
        /// <param name="d">The object whose Binding is changed. </param>
        /// <param name="baseValue">Value</param>
        /// <returns>Coereced value</returns>
        private static object CoereceMinute(System.Windows.DependencyObject d, object baseValue)
        {
            int newValue = (int)baseValue;
            if (0 > newValue || MAX_MINUTE < newValue)
            {
                throw new System.ArgumentOutOfRangeException("Minute");
            }
            return newValue;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DateTimeCtrl()
        {
            InitializeComponent();
            InitializeCommands();

            // MaxLength 2 together with the range check lets typing reach only 0..23 and 0..59
            // digit by digit.
            this.txtHour.MaxLength = 2;
            this.txtHour.RangeCheck = true;
            this.txtHour.Maximum = MAX_HOUR;
            // The range check in TextBoxEx also applies while a number is partly typed. With
            // Minimum 0 this does not get in the way, but a higher Minimum would block typing its
            // first digit.
            this.txtHour.Minimum = 0;

            this.txtMinute.MaxLength = 2;
            this.txtMinute.RangeCheck = true;
            this.txtMinute.Maximum = MAX_MINUTE;
            this.txtMinute.Minimum = 0;
        }
        
        /// <summary>
        /// Initialize commands which this control have.
        /// </summary>
        private void InitializeCommands()
        {
            // Define function to create and register commands
            System.Windows.Input.RoutedCommand createcommand(string cmd, System.Windows.Input.Key key, CommandHandler method) 
            {
                var result = new System.Windows.Input.RoutedCommand(cmd, typeof(DateTimeCtrl));
                this.CommandBindings.Add(new System.Windows.Input.CommandBinding(result, method));
                // The same command is bound on both boxes, so arrow keys act on whichever box has
                // focus.
                txtHour.InputBindings.Add(new System.Windows.Input.InputBinding(result, new System.Windows.Input.KeyGesture(key)));
                txtMinute.InputBindings.Add(new System.Windows.Input.InputBinding(result, new System.Windows.Input.KeyGesture(key)));
                return result;
            };
            
            // Initialize commands
            _increaseCommand = createcommand("IncreaseCommand", System.Windows.Input.Key.Up, OnIncreaseCommand);
            _decreaseCommand = createcommand("DecreaseCommand", System.Windows.Input.Key.Down, OnDecreaseCommand);
            // Left and Right are taken by these bindings, so the caret cannot move inside a box
            // with them; both keys toggle focus instead.
            _rightCommand    = createcommand("RightKeyCommand", System.Windows.Input.Key.Right, OnRightKeyCommand);
            _leftCommand     = createcommand("LeftKeyCommand", System.Windows.Input.Key.Left, OnLeftKeyCommand);
        }

        /// <summary>
        /// Method requestted when "Right Command" is executed.
        /// </summary>
        /// <param name="sender">The object who called this method</param>
        /// <param name="e">Event  argument of executed command</param>
        private static void OnRightKeyCommand(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            DateTimeCtrl owner = (DateTimeCtrl)sender;
            if (owner != null)
            {
                owner.OnLRKey();
            }
        }

        /// <summary>
        /// Method requestted when "Left Command" is executed.
        /// </summary>
        /// <param name="sender">The object who called this method</param>
        /// <param name="e">Event  argument of executed command</param>
        private static void OnLeftKeyCommand(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            DateTimeCtrl owner = (DateTimeCtrl)sender;
            if (owner != null)
            {
                owner.OnLRKey();
            }
        }

        /// <summary>
        /// Process for "Left Command" and "Right Command".
        /// </summary>
        private void OnLRKey()
        {
            // With only two boxes, either direction just moves to the other one; when neither box
            // has focus, focus goes to the hour box.
            if (this.txtHour.IsFocused)
            {
                this.txtMinute.Focus();
            }
            else
            {
                this.txtHour.Focus();
            }
        }

        /// <summary>
        /// Method requestted when "Increase Command" is executed.
        /// </summary>
        /// <param name="sender">The object who called this method</param>
        /// <param name="e">Event  argument of executed command</param>
        private static void OnIncreaseCommand(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            DateTimeCtrl owner = (DateTimeCtrl)sender;
            if (owner != null)
            {
                owner.OnIncrease();
            }
        }

        /// <summary>
        /// Method requestted when "Decrease Command" is executed.
        /// </summary>
        /// <param name="sender">The object who called this method</param>
        /// <param name="e">Event  argument of executed command</param>
        private static void OnDecreaseCommand(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            DateTimeCtrl owner = (DateTimeCtrl)sender;
            if (owner != null)
            {
                owner.OnDecrease();
            }
        }

        /// <summary>
        /// Increase the value of focused TextBox.   Called when the "Increase Command" is called.
        /// </summary>
        private void OnIncrease()
        {
            this.ValueAdd(1);
        }

        /// <summary>
        /// Decrease the value of focused TextBox.   Called when the "Decrease Command" is called.
        /// </summary>
        private void OnDecrease()
        {
            this.ValueAdd(-1);
        }

        /// <summary>
        /// The method called when "upButton" control is clicked.
        /// </summary>
        /// <param name="sender">The event requested object</param>
        /// <param name="e">The event argument</param>
        private void upButton_Click(object sender, RoutedEventArgs e)
        {
            this.ValueAdd(1);
        }

        /// <summary>
        /// The method called when "downButton" control is clicked.
        /// </summary>
        /// <param name="sender">The event requested object</param>
        /// <param name="e">The event argument</param>
        private void downButton_Click(object sender, RoutedEventArgs e)
        {
            this.ValueAdd(-1);
        }

        /// <summary>
        /// Calculate and set the current value of TextBox.  addvalue is added to current value.
        /// </summary>
        /// <param name="addvalue">Adding </param>
        private void ValueAdd(int addvalue)
        {
            // When no box is focused, for example after a spin button is clicked, the step goes to
            // the minute box unless the hour box still has focus.
            TextBoxEx control = (this.txtHour.IsFocused) ? this.txtHour : this.txtMinute;
            int tmp = (control.Text == "") ? addvalue : System.Convert.ToInt32(control.Text) + addvalue;
            // Wraps instead of clamping. Up on 23 gives 0, Down on 00 gives 23, and Up on 59
            // minutes gives 0. The hour does not carry over.
            tmp = (tmp > control.Maximum) ? control.Minimum : ((tmp < control.Minimum) ? control.Maximum : tmp);
            // IsFocused is read again instead of reusing control; both checks give the same answer
            // because nothing between them moves focus.
            if (this.txtHour.IsFocused)
            {
                this.Hour = tmp;
            }
            else
            {
                this.Minute = tmp;
            }
        }

        /// <summary>
        /// Get current time value.
        /// </summary>
        /// <returns>current date</returns>
        public System.DateTime GetTime()
        {
            // Parses the text, not Hour and Minute, so unpadded or uncommitted text is used as
            // shown. The date part comes from DateTime.Parse, which fills in today for a time-only
            // string.
            return System.DateTime.Parse(this.txtHour.Text + ":" + this.txtMinute.Text);
        }

        /// <summary>
        /// Set the time from hour and minute values.
        /// </summary>
        /// <param name="pHour">Hour value</param>
        /// <param name="pMinute">Minute value</param>
        public void SetTime(int pHour, int pMinute)
        {
            // Each setter coerces on its own; an invalid hour throws before the minute is set.
            this.Hour = pHour;
            this.Minute = pMinute;
        }

        /// <summary>
        /// Set the hour and minute of a DateTime value.
        /// </summary>
        /// <param name="time">Time object</param>
        public void SetTime(System.DateTime time)
        {
            this.Hour = time.Hour;
            this.Minute = time.Minute;
        }

        /// <summary>
        /// Method called when the textbox got focus
        /// </summary>
        /// <param name="sender">The object requested event</param>
        /// <param name="e">The event argument</param>
        private void TextGotFocus(object sender, RoutedEventArgs e)
        {
            TextBoxEx text = (TextBoxEx)sender;
            // This turns off the IME for whichever element is current. TextBoxEx has already
            // disabled the input method on itself.
            System.Windows.Input.InputMethod.Current.ImeState = System.Windows.Input.InputMethodState.Off;
            text.SelectAll();
        }

        /// <summary>
        /// Method called when the textbox lost focus
        /// </summary>
        /// <param name="sender">The object requested event</param>
        /// <param name="e">The event argument</param>
        private void TextLostFocus(object sender, RoutedEventArgs e)
        {
            TextBoxEx text = (TextBoxEx)sender;
            // Normalises the text to two digits, for example "5" becomes "05" and an empty box
            // becomes "00", then commits it to Hour or Minute.
            text.Text = (text.Text != "") ? System.Convert.ToInt32(text.Text).ToString("00") : "00";
            if (text == this.txtHour)
            {
                this.Hour = System.Convert.ToInt32(text.Text);
            }
            else
            {
                this.Minute = System.Convert.ToInt32(text.Text);
            }
        }
    }
}
