using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WpfControls
{
    /// <summary>
    /// Accepts only the digits 0-9 from typing, and from pasting only text that parses as a whole
    /// number. When RangeCheck is set, typed or pasted text must also fall within Minimum..Maximum.
    /// </summary>
    public   class TextBoxEx : System.Windows.Controls.TextBox
    {
        /// <summary>
        /// Gets / Sets whether the range specified is enabled.
        /// </summary>
        public bool RangeCheck
        { set; get; }
        /// <summary>
        /// Gets/sets the maximum value to include in the input range.
        /// </summary>
        public int Maximum
        { set; get; }
        /// <summary>
        /// Gets/sets the minimum value to include in the input range. 
        /// </summary>
        public int Minimum
        { set; get; }

        /// <summary>
        /// Constructor
        /// </summary>
        public TextBoxEx()
        {
            // Disable input method
            System.Windows.Input.InputMethod.SetIsInputMethodEnabled(this, false);

            // Set default
            this.RangeCheck = false;

            // Register events
            // Handles the Paste event for validation.
            DataObject.AddPastingHandler(this, TextBoxPastiongEventHandler);
        }
        /// <summary>
        /// In copying event, data is checked and input to TextBox
        /// </summary>
        /// <param name="sender">The object who called this method</param>
        /// <param name="e">Event argument of executed command</param>
        private static void TextBoxPastiongEventHandler(object sender, DataObjectPastingEventArgs e)
        {
            TextBoxEx textBox = sender as TextBoxEx;
            // Non-string clipboard data yields null, which ValidateValue turns into an empty
            // string, so the paste is dropped.
            string text = e.DataObject.GetData(typeof(string)) as string;
            text = ValidateValue(text);
            // The pasted text becomes the whole text, so it is held to MaxLength and, when
            // RangeCheck is set, to Minimum..Maximum, in the same way as typed text.
            int number;
            if (!String.IsNullOrEmpty( text) && (textBox.MaxLength == 0 || text.Length <= textBox.MaxLength) &&
                ((textBox.RangeCheck == false) || (int.TryParse(text, out number) && (number >= textBox.Minimum) && (number <= textBox.Maximum))))
            {
                // Valid pasted text replaces the whole text instead of being inserted at the
                // caret. Without RangeCheck a minus sign may get through.
                textBox.Text = text;
            }

            // Cancel the "Paste"process.
            e.CancelCommand();
            // Cancelled in every case, so the default paste never runs.
            e.Handled = true;
        }

        /// <summary>
        /// Preview Text input event handler
        /// </summary>
        /// <param name="e">Text input event arguments</param>
        protected override void OnPreviewTextInput(System.Windows.Input.TextCompositionEventArgs e)
        {
            // Check if input charactors are only numbers
            bool check = IsSymbolValid(e.Text);
            // Assigns Handled and tests it in one step: valid digits enter this branch and are
            // inserted by hand.
            if ((e.Handled = (!check)) == false)
            {
                int position = this.CaretIndex;
                string tmp = this.Text;

                // in selection
                int selectionLength = 0;
                if (this.SelectionLength > 0)
                {
                    // Delete selectin character
                    tmp = Text.Substring(0, this.SelectionStart) + tmp.Substring(this.SelectionStart + this.SelectionLength);
                    position = this.SelectionStart;
                }
                // Builds the text as it would look after the keystroke, so that length and range
                // are checked before anything is committed.
                tmp = tmp.Substring(0, position) + e.Text + ((position < this.Text.Length) ? tmp.Substring(position) : String.Empty);
                ++position;

                // A MaxLength of 0 means no limit on a TextBox, and is treated the same way here.
                int number;
                if (MaxLength == 0 || tmp.Length <= MaxLength)
                {
                    // when valid area is set.
                    if (((RangeCheck == false)) ||
                      ( int.TryParse(tmp, out number) && (number >= Minimum) && (number <= Maximum)) )
                    {
                        // Correct the Position
                        if (position > tmp.Length)
                        {
                            position = tmp.Length;
                        }
                        this.Text = tmp; // stop repeating caret  
                        this.CaretIndex = position;
                        this.SelectionStart = position;
                        this.SelectionLength = selectionLength;
                    }
                }
                // Always marked handled, so a rejected keystroke is dropped and the base TextBox
                // never inserts it a second time.
                e.Handled = true;
            }
            else
            {
                // delete input for illegal charactors 
                this.Text = this.Text.Replace(e.Text, "");
            }
        }

        /// <summary>
        /// Validate the value from "Paste". 
        /// </summary>
        /// <param name="value">Value to check</param>
        /// <returns>The value which revised to valid</returns>
        private static String ValidateValue(String value)
        {
            // Input charactors is null or empty.
            if (String.IsNullOrEmpty(value))
            {
                return "";
            }

            // Remove space
            value = value.Trim();

            // Int64 accepts a wider range than the Int32 range used elsewhere, so a pasted
            // value may fall outside it.
            try
            {
                // Convert to int
                Convert.ToInt64(value);
                return value;
            }
            catch
            {
            }
            return "";
        }

        /// <summary>
        /// Check whether it is an input charactor as number.
        /// </summary>
        /// <param name="str">Text to check</param>
        private static bool IsSymbolValid(string str)
        {
            // Only ASCII digits count; a sign, a decimal point or a full-width digit is rejected.
            // For empty input All returns true.
            return str.All(ch => (ch >= '0') && (ch <= '9'));
        }
    }
}
