/*
 * Backs a ruled-line item on the form editor. Initialize gives a new line a black thin stroke.
 * Load copies the width and line style out of a RuledLine model, and Save writes them back,
 * creating the RuledLine first when no model exists. Both Load and Save run the base class step
 * first, then return without further work when the model is not a RuledLine. Height is not read
 * from the model: Load fixes it at half a centimetre converted to pixels and turns height use off.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using Brushes = System.Windows.Media.Brushes;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{

	/// <summary>
	/// 罫線 ViewModel。
	/// </summary>
	public class LineViewModel : FormItemViewModel, ILineStyle
	{

		#region フィールド

		/// <summary>
		/// Built once per type and reused for every change notification of these two properties.
		/// </summary>
		private static PropertyChangedEventArgs _isUseLineChangeArgs = ObservableHelper.CreateArgs<LineViewModel>(x => x.IsUseLine);
		private static PropertyChangedEventArgs _lineArgsChangeArgs = ObservableHelper.CreateArgs<LineViewModel>(x => x.LineArgs);

		/// <summary>
		/// Lines start in use, and none of Initialize, Load or Save here changes this flag.
		/// </summary>
		private bool _isUseLine = true;
		private LineArgsViewModel _lineArgs;

		#endregion


		#region プロパティ

		/// <summary>
		/// 罫線を使用するかを取得/設定する。
		/// </summary>
		public bool IsUseLine
		{
			get
			{
				return _isUseLine;
			}
			set
			{
				if (_isUseLine != value)
				{
					_isUseLine = value;
					NotifyPropertyChanged(_isUseLineChangeArgs);
				}
			}
		}

		/// <summary>
		/// 罫線引数 ViewModel を取得/設定する。
		/// </summary>
		public LineArgsViewModel LineArgs
		{
			get
			{
				return _lineArgs;
			}
			set
			{
				if (_lineArgs != value)
				{
					_lineArgs = value;
					NotifyPropertyChanged(_lineArgsChangeArgs);
				}
			}
		}

		#endregion


		#region メソッド

		/// <summary>
		/// インスタンスを初期化する。
		/// </summary>
		/// <param name="controlType">コントロールタイプ。</param>
		public override void Initialize(LayoutControlType controlType)
		{
			base.Initialize(controlType);

			// The new LineArgsViewModel is assigned before its brush and type are set, so the
			// later edits go to the instance the item now holds.
			LineArgs = new LineArgsViewModel();
			LineArgs.LineBrush = Brushes.Black;
			LineArgs.LineType = LineType.Thin;

			IsUseHeight = false;
		}

		/// <summary>
		/// インスタンスの内容を保存する。
		/// </summary>
		public override void Save()
		{
			if (Model == null)
			{
				// Assigned through the field before base.Save so the cast below finds a RuledLine
				// and does not stop early.
				_model = new RuledLine();
			}

			base.Save();

			var m = Model as RuledLine;
			if (m == null)
			{
				return;
			}

			m.Width = Width;
			m.Line = LineArgsViewModelHelper.ToLine(LineArgs);
		}

		/// <summary>
		/// インスタンスの内容を読み込む。
		/// </summary>
		protected override void Load()
		{
			base.Load();

			var m = Model as RuledLine;
			if (m == null)
			{
				return;
			}

			LayoutControlType = LayoutControlType.Line;

			Height = DoubleHelper.CmToPixcel(0.5);
			Width = m.Width;

			LineArgs = LineHelper.ToLineArgsViewModel(m.Line);

			IsUseHeight = false;
		}

		#endregion

	}

}
