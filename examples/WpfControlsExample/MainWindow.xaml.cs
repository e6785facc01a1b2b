// A window hosting the three WpfControls input controls and showing their values as they change.
// WPF: builds anywhere, runs on Windows (WpfControlsExample.exe).
using System;
using System.Windows;

namespace WpfControlsExample
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            number.Maximum = 10;
            number.Minimum = 0;
            number.Value = 5;
            time.SetTime(23, 58);

            digits.TextChanged += (s, e) => ShowValues();
            number.ValueChanged += (s, e) => ShowValues();
            time.HourChanged += (s, e) => ShowValues();
            time.MinuteChagned += (s, e) => ShowValues();
            ShowValues();
        }

        private void ShowValues()
        {
            status.Text = string.Format("digits: \"{0}\"   number: {1}   time: {2:HH:mm}", digits.Text, number.Value, time.GetTime());
        }
    }

    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            new Application().Run(new MainWindow());
        }
    }
}
