/*
 * One-way WPF multi-binding converter that scales a margin about a fixed point of 50 by a scale
 * factor taken from a second bound value.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Converters
{
	/// <summary>
	/// コントロールのスケールを調整するコンバータです。
	/// </summary>
	public class ControlScaleToMarginConverter : IMultiValueConverter
	{
		/// <summary>
		/// IMultiValueConverter
		/// </summary>
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			// values[0]がThicknessでvalues[1]がdoubleのものを受け取る
			if (values == null || values.Length < 2 || !(values[0] is Thickness) || !double.TryParse(values[1].ToString(), out double scale))
			{
				// Returning Binding.DoNothing keeps the target's current margin when the inputs
				// are missing or of the wrong kind.
				return Binding.DoNothing;
			}
			// Thickness is a struct, so editing this local copy leaves the bound source value
			// untouched.
			Thickness margin = (Thickness)values[0];
			// Each side is scaled about 50, for example Left 70 at scale 0.5 gives (70 - 50) * 0.5
			// + 50 = 60, while a side of exactly 50 never moves.
			margin.Left = (margin.Left - 50) * scale + 50;
			margin.Top = (margin.Top - 50) * scale + 50;
			margin.Right = (margin.Right - 50) * scale + 50;
			margin.Bottom = (margin.Bottom - 50) * scale + 50;
			return margin;
		}

		/// <summary>
		/// IMultiValueConverter
		/// </summary>
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			// The converter is one-way only, so a two-way binding that writes back hits this
			// exception.
			throw new NotImplementedException("Not implemented");
		}
	}
}
