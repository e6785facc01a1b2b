using System.Windows.Data;
using System.Globalization;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Converters
{
	/// <summary>
	/// デフォルト表示位置の拡大倍率を1/2にするコンバータクラス
	/// </summary>
	[ValueConversion(typeof(double),typeof(string))]
	public class SliderZoomScaleConverter : IValueConverter
	{
		private const double FACTOR = 1.0d / 2.0d;

		/// <summary>
		/// 拡大倍率を1/2に変えて返す
		/// </summary>
		/// <param name="value">数字コントロールが持つ拡大倍率</param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns>1/2をした値</returns>
		public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
		{
			// Throws if the bound value is not a boxed double, e.g. 1.5 shows as 0.75.
			return (double)value * FACTOR;
		}

		/// <summary>
		/// TextBox入力値を変換して返す
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns>2倍した値</returns>
		public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
		{
			double zoomScale;
			// Unparseable text becomes 0, not a rejected entry.
			if(!double.TryParse(value.ToString(), out zoomScale))
			{
				return 0;
			}

			//2倍にして返す
			return zoomScale/FACTOR;
		}

	}
}
