namespace WpfControls
{
    using CommandHandler = System.Windows.Input.ExecutedRoutedEventHandler;
    using RoutedPropertyChangedEventHandler = System.Windows.RoutedPropertyChangedEventHandler<int>;

    /// <summary>
    /// Spin control implements
    /// </summary>
    public partial class NumericUpDownWpf
    {
        /// <summary>
        /// Static fields shared by every instance; each new control overwrites them.
        /// </summary>
        private static System.Windows.Input.RoutedCommand _increaseCommand;
        private static System.Windows.Input.RoutedCommand _decreaseCommand;

        /// <summary>
        /// Value dependency property.　Do not bind like &lt;:NumericUpDownWpf Value="{Binding Value,Mode=TwoWay}"/&gt;
        /// </summary>
        public static readonly System.Windows.DependencyProperty ValueProperty =
            System.Windows.DependencyProperty.Register(
            "Value", typeof(int), typeof(NumericUpDownWpf),
            new System.Windows.FrameworkPropertyMetadata(
                /*DefaultValue*/ 0, // Default
                /*FrameworkPropertyMetadataOptions*/ System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                /*PropertyChangedCallback*/ OnValueChanged,
                /*CoerceValueCallback*/ CoereceValue
                )
           );

        /// <summary>
        /// RoutedEvent ValueChagned. 
        /// This event is called after "Value" is updated.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ValueChangedEvent =
            System.Windows.EventManager.RegisterRoutedEvent(
            "ValueChagned",
            System.Windows.RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler),
            typeof(NumericUpDownWpf)
        );

        /// <summary>
        /// TextColor property. BindingSample : &lt;:NumericUpDownWpf TextColor="{Binding TextColor,Mode=TwoWay, Converter={StaticResource ColorBrushConverter} }"/&gt;
        /// </summary>
        public System.Windows.Media.Brush TextColor
        {
            // The brush lives on the inner text box, so only the number area is coloured, not the
            // spin buttons.
            get { return this.exText.Foreground; }
            set { this.exText.Foreground = value; }
        }

        /// <summary>
        /// BackColor property. BindingSample : &lt;:NumericUpDownWpf BackColor="{Binding BackColor,Mode=TwoWay, Converter={StaticResource ColorBrushConverter} }"/&gt;
        /// </summary>
        public System.Windows.Media.Brush BackColor
        {
            get { return this.exText.Background; }
            set { this.exText.Background = value; }
        }

        /// <summary>
        /// Getter/setter of MaxLength.
        /// </summary>
        public int MaxLength
        {
            get { return this.exText.MaxLength; }
            set { this.exText.MaxLength = value; }
        }


        /// <summary>
        /// Getter/setter method of Value
        /// </summary>
        public int Value
        {
            // Unlike the setter, GetValue here does not read the text box, so Text and Value can
            // differ while the user is typing.
            get { return (int)GetValue(ValueProperty); }
            set
            {
                // SetValue runs CoereceValue first, so a value outside Minimum..Maximum throws
                // here and the text box is left unchanged.
                SetValue(ValueProperty, value);
                // OnValueChanged also writes the text, so a binding or a direct SetValue refreshes
                // the text box as well.
                this.exText.Text = value.ToString();
            }
        }

        /// <summary>
        /// IsTabStop property
        /// </summary>
        public bool IsTabStop
        {
            get { return this.exText.IsTabStop; }
            set { this.exText.IsTabStop = value; }
        }

        /// <summary>
        /// IsFocused property.  This value is true if an UserControl or it subcomponents has focus.
        /// </summary>
        public new bool IsFocused
        {
            // Focus normally sits on exText, so the base IsFocused alone would read false while
            // the user is typing.
            get { return base.IsFocused || exText.IsFocused; }
        }

        /// <summary>
        /// UserControl.Focus．Override to render focus on exText.
        /// </summary>
        public new void Focus()
        {
            // Hides rather than overrides UserControl.Focus; a call through a UIElement reference
            // still focuses the UserControl itself.
            exText.Focus();
        }

        /// <summary>
        /// Text currently shown in the text box.
        /// </summary>
        public string Text
        {
            get { return this.exText.Text; }
        }


        /// <summary>
        /// Callback method called when Value is changed.
        /// 
        /// Note: Be careful while using "Binding" in XAML.  
        ///   Keep old value while checking new value, and set old value when the new value is invalid.
        ///   Don't use Binding while checking, including ValidationRule, exception catching, etc.
        /// </summary>
        /// <param name="d">The object whose Binding is changed. </param>
        /// <param name="e">The event argment of changed Binding</param>
        private static void OnValueChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            NumericUpDownWpf numUpDown = (NumericUpDownWpf)d;
            // Both values are boxed ints because the property is registered as typeof(int), so
            // these casts cannot fail for this property.
            numUpDown.exText.Text = ((int) e.NewValue).ToString();
            System.Windows.RoutedPropertyChangedEventArgs<int> prev = new System.Windows.RoutedPropertyChangedEventArgs<int>((int) e.OldValue, (int) e.NewValue, ValueChangedEvent);
            numUpDown.OnValueChanged(prev);
        }

        /// <summary>
        /// Event called when Value is changed.
        /// </summary>
        public event RoutedPropertyChangedEventHandler ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        /// <summary>
        /// Virtual function called when Value is changed.
        /// </summary>
        /// <param name="args">The event argument of changed Binding</param>
        protected virtual void OnValueChanged(System.Windows.RoutedPropertyChangedEventArgs<int> args)
        {
            RaiseEvent(args);
        }

        /// <summary>
        /// coerce value.
        /// </summary>
        /// <param name="d">The object whose Binding is changed. </param>
        /// <param name="baseValue">Value</param>
        /// <returns>Coereced value</returns>
        private static object CoereceValue(System.Windows.DependencyObject d, object baseValue)
        {
            NumericUpDownWpf nd = (NumericUpDownWpf)d;
            int newValue = (int)baseValue;
            // Checked against the current Minimum and Maximum, so with the defaults 0 and 99,
            // setting 100 or -1 throws instead of clamping.
            if (nd.Minimum > newValue || nd.Maximum < newValue)
            {
                // The exception leaves the coerce callback, so any caller of SetValue, including a
                // binding transfer, receives it.
                throw new System.ArgumentOutOfRangeException("Value");
            }
            return newValue;
        }


        /// <summary>
        /// Maximum dependency property. Do not bind like &lt;:NumericUpDownWpf Maximum="{Binding Value,Mode=TwoWay}"/&gt;
        /// </summary>
        public static readonly System.Windows.DependencyProperty MaximumProperty =
            System.Windows.DependencyProperty.Register(
            "Maximum", typeof(int), typeof(NumericUpDownWpf),
            new System.Windows.FrameworkPropertyMetadata(
                /*DefaultValue*/ 99, // Default,
                /*FrameworkPropertyMetadataOptions*/ System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                /*PropertyChangedCallback*/ OnMaximumPropertyChanged,
                /*CoerceValueCallback*/ CoereceMaximum
                )
           );

        /// <summary>
        /// RoutedEvent MaximunChagned. 
        /// This event is called after "Maximum" is updated.
        /// </summary>
        public static readonly System.Windows.RoutedEvent MaximumChangedEvent =
            System.Windows.EventManager.RegisterRoutedEvent(
            "MaximumChanged",
            System.Windows.RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler),
            typeof(NumericUpDownWpf)
        );


        /// <summary>
        /// Maximum value
        /// </summary>
        public int Maximum
        {
            // The stored value may differ from what was set, because CoereceMaximum raises it to
            // Minimum.
            get { return (int)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }
        
        /// <summary>
        /// Callback method called when Maximum is changed.
        /// </summary>
        /// <param name="d">The object whose Binding is changed. </param>
        /// <param name="e">The event argment of changed Binding</param>
        private static void OnMaximumPropertyChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            NumericUpDownWpf numUpDown = (NumericUpDownWpf)d;
            System.Windows.RoutedPropertyChangedEventArgs<int> prev = new System.Windows.RoutedPropertyChangedEventArgs<int>((int) e.OldValue, (int) e.NewValue, MaximumChangedEvent);
            numUpDown.OnMaximumPropertyChanged(prev);
        }

        /// <summary>
        /// Event called when Maximum is changed.
        /// </summary>
        public event RoutedPropertyChangedEventHandler MaximumChanged
        {
            add { AddHandler(MaximumChangedEvent, value); }
            remove { RemoveHandler(MaximumChangedEvent, value); }
        }

        /// <summary>
        /// Virtual function called when Maximum is changed.
        /// </summary>
        /// <param name="args">The event argument of changed Binding</param>
        protected virtual void OnMaximumPropertyChanged(System.Windows.RoutedPropertyChangedEventArgs<int> args)
        {
            RaiseEvent(args);
        }

        /// <summary>
        /// coerce Maximum.
        /// </summary>
        /// <param name="d">The object whose Binding is changed. </param>
        /// <param name="baseValue">Value</param>
        /// <returns>Coereced value</returns>
        private static object CoereceMaximum(System.Windows.DependencyObject d, object baseValue)
        {
            NumericUpDownWpf nd = (NumericUpDownWpf)d;
            int newValue = (int)baseValue;
            // Maximum may never fall below Minimum; with Minimum 10, setting Maximum 5 stores 10.
            newValue = (nd.Minimum > newValue) ?
                nd.Minimum : newValue;
            // Value is pulled down before Maximum is stored. For example, Value 50 and new Maximum
            // 40 set Value to 40 first; this runs while the old Maximum still applies, so
            // CoereceValue accepts it.
            if (newValue < nd.Value)
            {
                // The Value setter runs, so the text box is updated and ValueChanged is raised
                // before MaximumChanged.
                nd.Value = newValue;
            }
            return newValue;
        }


        /// <summary>
        /// Minimum dependency property. Do not bind like &lt;:NumericUpDownWpf Minimum="{Binding Value,Mode=TwoWay}"/&gt;
        /// </summary>
        public static readonly System.Windows.DependencyProperty MinimunProperty =
            System.Windows.DependencyProperty.Register(
            "Minimum",
            typeof(int),
            typeof(NumericUpDownWpf),
            new System.Windows.FrameworkPropertyMetadata(
                /*DefaultValue*/ 0, // Default
                /*FrameworkPropertyMetadataOptions*/ System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                /*PropertyChangedCallback*/ OnMinimumPropertyChanged,
                /*CoerceValueCallback*/ CoereceMinimum
                )
           );

        /// <summary>
        /// RoutedEvent MinimunChagned. 
        /// This event is called after "Minimum" is updated.
        /// </summary>
        public static readonly System.Windows.RoutedEvent MinimumChangedEvent =
            System.Windows.EventManager.RegisterRoutedEvent(
            "MinimumChanged",
            System.Windows.RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler),
            typeof(NumericUpDownWpf)
        );


        /// <summary>
        /// Minimum value
        /// </summary>
        public int Minimum
        {
            // The field name MinimunProperty differs from the registered name "Minimum"; XAML and
            // bindings use the registered name.
            get { return (int)GetValue(MinimunProperty); }
            set { SetValue(MinimunProperty, value); }
        }


        /// <summary>
        /// Callback method called when Minimum is changed.
        /// </summary>
        /// <param name="d">The object whose Binding is changed. </param>
        /// <param name="e">The event argment of changed Binding</param>
        private static void OnMinimumPropertyChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            NumericUpDownWpf numUpDown = (NumericUpDownWpf)d;
            System.Windows.RoutedPropertyChangedEventArgs<int> prev = new System.Windows.RoutedPropertyChangedEventArgs<int>((int) e.OldValue, (int) e.NewValue, MinimumChangedEvent);
            numUpDown.OnMinimumPropertyChanged(prev);
        }

        /// <summary>
        /// Event called when Minimum is changed.
        /// </summary>
        public event RoutedPropertyChangedEventHandler MinimumChanged
        {
            add { AddHandler(MinimumChangedEvent, value); }
            remove { RemoveHandler(MinimumChangedEvent, value); }
        }

        /// <summary>
        /// Virtual function called when Minimum is changed.
        /// </summary>
        /// <param name="args">The event argument of changed Binding</param>
        protected virtual void OnMinimumPropertyChanged(System.Windows.RoutedPropertyChangedEventArgs<int> args)
        {
            RaiseEvent(args);
        }

        /// <summary>
        /// coerce Minimum.
        /// </summary>
        /// <param name="d">The object whose Binding is changed. </param>
        /// <param name="baseValue">Value</param>
        /// <returns>Coereced value</returns>
        private static object CoereceMinimum(System.Windows.DependencyObject d, object baseValue)
        {
            NumericUpDownWpf nd = (NumericUpDownWpf)d;
            var newValue = (int)baseValue;
            // Negative minimums are never stored; -5 becomes 0. After that the value is capped at
            // Maximum, so Minimum never exceeds Maximum.
            newValue = (newValue < 0) ?
                0 : ((nd.Maximum < newValue) ? nd.Maximum : newValue);
            // Value is raised before Minimum is stored, so CoereceValue still checks against the
            // old Minimum and accepts it. For example, Value 3 with new Minimum 10 becomes 10.
            if (newValue > nd.Value)
            {
                nd.Value = newValue;
            }
            return newValue;
        }

        /// <summary>
        /// Initializing the latest control.
        /// </summary>
        public NumericUpDownWpf()
        {
            // InitializeComponent must run first, because InitializeCommands adds key bindings to
            // exText.
            InitializeComponent();
            InitializeCommands();
        }

        /// <summary>
        /// Initialize commands of this control.
        /// </summary>
        private void InitializeCommands()
        {
            // Define function to create and register commands
            System.Windows.Input.RoutedCommand createcommand(string cmd, System.Windows.Input.Key key, CommandHandler  method) 
            {
                System.Windows.Input.RoutedCommand result = new System.Windows.Input.RoutedCommand(cmd, typeof(NumericUpDownWpf));
                // Bound on this instance, so each control handles only its own commands.
                this.CommandBindings.Add(new System.Windows.Input.CommandBinding(result, method));
                // The key gesture is bound on the inner text box, so Up and Down step the value
                // only while the text box has focus.
                exText.InputBindings.Add(new System.Windows.Input.InputBinding(result, new System.Windows.Input.KeyGesture(key)));
                return result;
            };

            // Initialize commands
            _increaseCommand = createcommand("IncreaseValueCommand", System.Windows.Input.Key.Up, OnIncreaseCommand);
            _decreaseCommand = createcommand("DecreaseValueCommand", System.Windows.Input.Key.Down, OnDecreaseCommand);
        }

        /// <summary>
        /// Execute method called when "Increase Command" is called
        /// </summary>
        /// <param name="sender">The object who called this method</param>
        /// <param name="e">Event  argument of executed command</param>
        private static void OnIncreaseCommand(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // A direct cast throws on a wrong type rather than yielding null; the null check below
            // only covers a null sender.
            NumericUpDownWpf owner = (NumericUpDownWpf)sender;
            if (owner != null)
            {
                owner.OnIncrease();
            }
        }

        /// <summary>
        /// Method called when "Decrease Command" is called
        /// </summary>
        /// <param name="sender">The object who called this method</param>
        /// <param name="e">Event  argument of executed command</param>
        private static void OnDecreaseCommand(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            NumericUpDownWpf owner = (NumericUpDownWpf)sender;
            if (owner != null)
            {
                owner.OnDecrease();
            }
        }

        /// <summary>
        /// Processeing of method called when "Increase Command" is called
        /// </summary>
        private void OnIncrease()
        {
            this.ValueAdd(1);
        }

        /// <summary>
        /// Processeing of method called when "Decrease Command" is called
        /// </summary>
        private void OnDecrease()
        {
            this.ValueAdd(-1);
        }


        /// <summary>
        /// Event handler.  Called when "up button" is clicked
        /// </summary>
        /// <param name="sender">The object requested event</param>
        /// <param name="e">The event argument called</param>
        private void upButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.ValueAdd(1);
        }

        /// <summary>
        /// Event handler.  Called when "down button" is clicked
        /// </summary>
        /// <param name="sender">The object requested event</param>
        /// <param name="e">The event argument called</param>
        private void downButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.ValueAdd(-1);
        }

        /// <summary>
        /// Calculate and set value.  Addvalue is added to current value.
        /// </summary>
        /// <param name="addValue">The value added to current value</param>
        private void ValueAdd(int addValue)
        {
            // An empty box counts as 0, so Up on an empty box gives 1. Non-digit text cannot be
            // typed into TextBoxEx, and a number outside the int range is taken as Maximum.
            int number;
            int tmp = (this.exText.Text == "") ? addValue : (int.TryParse(this.exText.Text, out number) ? number + addValue : Maximum);
            // Clamps at the limits rather than wrapping. With Maximum 99, Up on 99 stays 99;
            // compare DateTimeCtrl, which wraps.
            tmp = (Minimum > tmp) ? Minimum : ( (Maximum < tmp) ? Maximum : tmp);
            // Assigning through the property writes the text back, so text typed but never
            // committed to Value becomes Value here.
            this.Value = tmp;
        }
    }
}
