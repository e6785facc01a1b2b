/*
 * One-way WPF value converter that turns a collection of layout control view models into a width:
 * the sum of the widths of its input form items.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Data;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Converters
{
	/// <summary>
	/// 座標調整線幅変換クラス
	/// </summary>
	public class LeftAlignPanelWidthConverter : IValueConverter
	{
		/// <summary>
		///  レイアウトコントロールのコレクションから座標調整線の長さを求める
		/// </summary>
		/// <param name="value">レイアウトコントロールコレクション</param>
		/// <param name="targetType"></param>
		/// <param name="parameter">使用しない</param>
		/// <param name="culture"></param>
		/// <returns>座標調整線の幅</returns>
		public object Convert(object value, Type targetType, Object? parameter, CultureInfo culture)
		{
			if (value is not ObservableCollection<LayoutControlViewModel>)
			{
				// Any other bound value, including null, returns Binding.DoNothing and leaves the
				// target width unchanged.
				return Binding.DoNothing;
			}
			// レイアウトコントロールコレクションを取得
			var layoutControlViewModels = (ObservableCollection<LayoutControlViewModel>)value;
			if (layoutControlViewModels.Count == 0)
			{
				// An empty collection also leaves the width unchanged rather than setting it to 0.
				return Binding.DoNothing;
			}

			// 入力項目の幅を合計する
			double capturedWidth = 0.0;
			foreach (var layoutControlViewModel in layoutControlViewModels)
			{
				// Only input form items contribute, for example widths 100 and 50 plus one other
				// control give 150; a collection with no input items gives 0.0.
				if (layoutControlViewModel is InputFormItemViewModel)
				{
					capturedWidth += ((InputFormItemViewModel)layoutControlViewModel).Width;
				}
			}

			return capturedWidth;
		}
		/// <summary>
		/// 逆変換は行わない
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object ConvertBack(object value, Type targetType, Object? parameter, CultureInfo culture)
		{
			// Reverse conversion is not supported, so this converter must only be used in one-way
			// bindings.
			throw new NotImplementedException();
		}
	}
}
