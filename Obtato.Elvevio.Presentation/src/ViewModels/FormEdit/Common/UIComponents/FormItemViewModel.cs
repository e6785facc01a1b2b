/*
 * Base view model for a placed form part. It keeps position (X, Y), stacking order (Z), size,
 * minimum size, tab index, first/last-page-only flags and several IsUse* enable flags, and copies
 * some of them to and from Model. Initialize sets defaults for a new part, Load pulls X, Y, Z and
 * the page flags from Model, and Save writes those same five values back. Changes to X, Y, Z,
 * Height or Width also ask the parent's current page to recalculate its margins. ScreenZIndex is a
 * derived display value that follows Z and IsSupplyForm.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using Obtato.Elvevio.Presentation.Helpers;
using UndoEx2 = Obtato.Elvevio.Presentation.UIComponents.UndoEx2;
namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
	/// <summary>
	/// 帳票パーツのビューモデルの抽象クラス
	/// </summary>
	public abstract class FormItemViewModel
		: LayoutControlViewModel,
		ILayout,
		ISelectable
	{
		/// <summary>
		/// タブインデックス
		/// </summary>
		private int _tabIndex;

		/// <summary>
		/// 最小の高さ
		/// </summary>
		private double _minHeight;

		/// <summary>
		/// 最小の幅
		/// </summary>
		private double _minWidth;

		/// <summary>
		/// x座標
		/// </summary>
		private double _x;

		/// <summary>
		/// y座標
		/// </summary>
		private double _y;

		/// <summary>
		/// Z順列
		/// </summary>
		private int _z;

		/// <summary>
		/// 高さ
		/// </summary>
		private double _height;

		/// <summary>
		/// 幅
		/// </summary>
		private double _width;

		/// <summary>
		/// 先頭ページのみに表示するか
		/// </summary>
		private bool _isFirstPageOnly;

		/// <summary>
		/// 末尾ページのみに表示するか
		/// </summary>
		private bool _isLastPageOnly;

		/// <summary>
		/// The five IsUse* flags start true and are neither loaded nor saved in this class, so they
		/// change only through their setters.
		/// </summary>
		private bool _isUseLayout = true;

		private bool _isUseCoordinate = true;

		private bool _isUseHeight = true;

		private bool _isUseWidth = true;

		private bool _isUsePageOnly = true;

		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		protected FormItemViewModel()
		{
		}

		/// <summary>
		/// 表示のための値
		/// </summary>
		public int ScreenZIndex
		{
			get
			{
				// When IsSupplyForm is true, the part gets the lowest possible display z-index and
				// sorts below any part with a normal Z. Otherwise the stored Z is used as is.
				if (IsSupplyForm)
				{
					return int.MinValue;
				}
				else
				{
					return Z;
				}
			}
		}

		/// <summary>
		/// ScreenZIndex has no setter, so its notification is raised by hand from the Z setter and
		/// from OnIsSupplyFormChanged, the two inputs it is computed from.
		/// </summary>
		private static PropertyChangedEventArgs _screenZIndexChangeArgs =
			ObservableHelper
			.CreateArgs<FormItemViewModel>(
			x => x.ScreenZIndex);

		/// <summary>
		/// コントロールのタブインデックスを取得または設定します。
		/// </summary>
		public int TabIndex
		{
			get
			{
				return _tabIndex;
			}

			set
			{
				if (_tabIndex != value)
				{
					_tabIndex = value;
					NotifyPropertyChanged(_tabIndexChangeArgs);
				}
			}
		}

		/// <summary>
		/// 配置の有効/無効のフラグを取得または設定します。
		/// </summary>
		public bool IsUseLayout
		{
			get
			{
				return _isUseLayout;
			}

			set
			{
				if (_isUseLayout != value)
				{
					_isUseLayout = value;
					NotifyPropertyChanged(_isUseLayoutChangeArgs);
				}
			}
		}

		/// <summary>
		/// 座標の有効/無効のフラグを取得または設定します。
		/// </summary>
		public bool IsUseCoordinate
		{
			get
			{
				return _isUseCoordinate;
			}

			set
			{
				if (_isUseCoordinate != value)
				{
					_isUseCoordinate = value;

					NotifyPropertyChanged(
						_isUseCoordinateChangeArgs);
				}
			}
		}

		/// <summary>
		/// 高さの有効/無効のフラグを取得または設定します。
		/// </summary>
		public bool IsUseHeight
		{
			get
			{
				return _isUseHeight;
			}

			set
			{
				if (_isUseHeight != value)
				{
					_isUseHeight = value;

					NotifyPropertyChanged(
						_isUseHeightChangeArgs);
				}
			}
		}

		/// <summary>
		/// 幅の有効/無効のフラグを取得または設定します。
		/// </summary>
		public bool IsUseWidth
		{
			get
			{
				return _isUseWidth;
			}

			set
			{
				if (_isUseWidth != value)
				{
					_isUseWidth = value;

					NotifyPropertyChanged(
						_isUseWidthChangeArgs);
				}
			}
		}

		/// <summary>
		/// 印字対象ページの有効/無効のフラグを取得または設定します。
		/// </summary>
		public bool IsUsePageOnly
		{
			get
			{
				return _isUsePageOnly;
			}

			set
			{
				if (_isUsePageOnly != value)
				{
					_isUsePageOnly = value;

					NotifyPropertyChanged(
						_isUsePageOnlyChangeArgs);
				}
			}
		}

		/// <summary>
		/// 最小の高さを取得または設定します。
		/// </summary>
		public double MinHeight
		{
			get
			{
				return _minHeight;
			}

			set
			{
				if (_minHeight != value)
				{
					_minHeight = value;

					NotifyPropertyChanged(_minHeightChangeArgs);
				}
			}
		}

		/// <summary>
		/// 最小の幅を取得または設定します。
		/// </summary>
		public double MinWidth
		{
			get
			{
				return _minWidth;
			}

			set
			{
				if (_minWidth != value)
				{
					_minWidth = value;

					NotifyPropertyChanged(_minWidthChangeArgs);
				}
			}
		}

		/// <summary>
		/// x座標
		/// </summary>
		[UndoEx2.Hierarchy(StatusType = UndoEx2.TargetType.Stop)]
		public double X
		{
			get
			{
				return _x;
			}

			set
			{
				if (_x != value)
				{
					_x = value;
					// The field is updated and announced before the page margin is recalculated,
					// so the recalculation runs against the new coordinate.
					NotifyPropertyChanged(_xChangeArgs);
					InfomControlPositionChangeToPage();
				}
			}
		}

		/// <summary>
		/// y座標
		/// </summary>
		[UndoEx2.Hierarchy(StatusType = UndoEx2.TargetType.Stop)]
		public double Y
		{
			get
			{
				return _y;
			}

			set
			{
				if (_y != value)
				{
					_y = value;
					NotifyPropertyChanged(_yChangeArgs);
					InfomControlPositionChangeToPage();
				}
			}
		}

		/// <summary>
		/// Z順列
		/// </summary>
		[UndoEx2.Hierarchy(StatusType = UndoEx2.TargetType.Stop)]
		public int Z
		{
			get
			{
				return _z;
			}

			set
			{
				if (_z != value)
				{
					_z = value;
					NotifyPropertyChanged(_zChangeArgs);
					// Z feeds ScreenZIndex, so both notifications are needed for bindings to the
					// display value to update.
					NotifyPropertyChanged(_screenZIndexChangeArgs);
					InfomControlPositionChangeToPage();
				}
			}
		}

		/// <summary>
		/// 高さ
		/// </summary>
		[UndoEx2.Hierarchy(StatusType = UndoEx2.TargetType.Stop)]
		public double Height
		{
			get
			{
				return _height;
			}

			set
			{
				if (_height != value)
				{
					_height = value;
					NotifyPropertyChanged(_heightChangeArgs);
					InfomControlPositionChangeToPage();
				}
			}
		}

		/// <summary>
		/// 幅
		/// </summary>
		[UndoEx2.Hierarchy(StatusType = UndoEx2.TargetType.Stop)]
		public double Width
		{
			get
			{
				return _width;
			}

			set
			{
				if (_width != value)
				{
					_width = value;
					NotifyPropertyChanged(_widthChangeArgs);
					InfomControlPositionChangeToPage();
				}
			}
		}

		/// <summary>
		/// 先頭ページのみに表示する
		/// </summary>
		[UndoEx2.Hierarchy(StatusType = UndoEx2.TargetType.Stop)]
		public bool IsFirstPageOnly
		{
			get
			{
				return _isFirstPageOnly;
			}

			set
			{
				if (_isFirstPageOnly != value)
				{
					_isFirstPageOnly = value;
					// Unlike the position and size setters, the page-only flags request no margin
					// recalculation.
					NotifyPropertyChanged(_isFirstPageOnlyChangeArgs);
				}
			}
		}

		private static PropertyChangedEventArgs _isFirstPageOnlyChangeArgs =
			ObservableHelper
			.CreateArgs<FormItemViewModel>(
			x => x.IsFirstPageOnly);

		/// <summary>
		/// 末尾ページのみに表示する
		/// </summary>
		[UndoEx2.Hierarchy(StatusType = UndoEx2.TargetType.Stop)]
		public bool IsLastPageOnly
		{
			get
			{
				return _isLastPageOnly;
			}

			set
			{
				if (_isLastPageOnly != value)
				{
					_isLastPageOnly = value;
					NotifyPropertyChanged(_isLastPageOnlyChangeArgs);
				}
			}
		}

		private static PropertyChangedEventArgs _isLastPageOnlyChangeArgs =
			ObservableHelper
			.CreateArgs<FormItemViewModel>(
			x => x.IsLastPageOnly);

		/// <summary>
		/// コントロールを初期化する
		/// </summary>
		/// <param name="controlType">
		/// 帳票パーツの種別
		/// </param>
		public override void Initialize(LayoutControlType controlType)
		{
			// Base initialization runs first, and the defaults below are applied after it.
			base.Initialize(controlType);

			IsFirstPageOnly = false;
			IsLastPageOnly = false;
			// Minimum height and width are fixed at 0.5 cm each, converted to pixels. Load applies
			// the same minimums.
			MinHeight = DoubleHelper.CmToPixcel(0.5);
			MinWidth = DoubleHelper.CmToPixcel(0.5);
			// Default size comes from the control type, so each kind of part starts with its own
			// height and width. These setters also request a margin recalculation if the part
			// already has a page.
			Height = LayoutControlTypeHelper.ToControlHeight(controlType);
			Width = LayoutControlTypeHelper.ToControlWidth(controlType);
		}

		/// <summary>
		/// 帳票パーツの情報を方眼に保存する
		/// </summary>
		public override void Save()
		{
			// Without a Model there is nothing to write, and base.Save is skipped too.
			// ImageViewModel avoids this by creating a model before calling here.
			if (Model == null)
			{
				return;
			}

			base.Save();

			// Only position, Z and the page flags are written here. Width and height are left to
			// derived classes such as ImageViewModel.
			Model.X = X;
			Model.Y = Y;
			Model.Z = Z;
			Model.ShowOnlyFirstPage = IsFirstPageOnly;
			Model.ShowOnlyLastPage = IsLastPageOnly;
		}

		/// <summary>
		/// 帳票パーツのビューモデルを読み込む
		/// </summary>
		protected override void Load()
		{
			// Model is dereferenced below without a null check, so Load must run only once a model
			// is attached.
			base.Load();

			// Each assignment goes through its setter. X, Y and Z therefore each raise a
			// notification and, when a page is present, trigger a separate margin recalculation.
			X = Model.X;
			Y = Model.Y;
			Z = Model.Z;
			IsFirstPageOnly = Model.ShowOnlyFirstPage;
			IsLastPageOnly = Model.ShowOnlyLastPage;
			// Minimums are reset on every load rather than read from Model.
			MinHeight = DoubleHelper.CmToPixcel(0.5);
			MinWidth = DoubleHelper.CmToPixcel(0.5);
		}

		protected override void OnIsSupplyFormChanged()
		{
			// ScreenZIndex depends on IsSupplyForm, so its notification is raised whenever that
			// flag changes.
			base.OnIsSupplyFormChanged();
			NotifyPropertyChanged(_screenZIndexChangeArgs);
		}

		/// <summary>
		/// 帳票パーツに変更があったことをページに伝える
		/// </summary>
		/// <remarks>
		/// マージンを再計算させるために伝える。
		/// </remarks>
		private void InfomControlPositionChangeToPage()
		{
			// A part not yet attached to content or to a current page is skipped silently. This
			// lets the setters run during Initialize or Load before the part is attached.
			if ((ParentContent == null) ||
				(ParentContent.CurrentPage == null))
			{
				return;
			}

			ParentContent.CurrentPage.RecalcMargin();
		}

		/// <summary>
		/// Cached event arguments shared by all instances, built once from property expressions.
		/// </summary>
		private static PropertyChangedEventArgs _tabIndexChangeArgs =
			ObservableHelper
			.CreateArgs<FormItemViewModel>(
			x => x.TabIndex);

		private static PropertyChangedEventArgs _isUseLayoutChangeArgs =
			ObservableHelper
			.CreateArgs<FormItemViewModel>(
			x => x.IsUseLayout);

		private static PropertyChangedEventArgs _isUseCoordinateChangeArgs =
			ObservableHelper
			.CreateArgs<FormItemViewModel>(
			x => x.IsUseCoordinate);

		private static PropertyChangedEventArgs _isUseHeightChangeArgs =
			ObservableHelper
			.CreateArgs<FormItemViewModel>(
			x => x.IsUseHeight);

		private static PropertyChangedEventArgs _isUseWidthChangeArgs =
			ObservableHelper
			.CreateArgs<FormItemViewModel>(
			x => x.IsUseWidth);

		private static PropertyChangedEventArgs _isUsePageOnlyChangeArgs =
			ObservableHelper
			.CreateArgs<FormItemViewModel>(
			x => x.IsUsePageOnly);

		private static PropertyChangedEventArgs _minHeightChangeArgs =
			ObservableHelper
			.CreateArgs<FormItemViewModel>(
			x => x.MinHeight);

		private static PropertyChangedEventArgs _minWidthChangeArgs =
			ObservableHelper
			.CreateArgs<FormItemViewModel>(
			x => x.MinWidth);

		private static PropertyChangedEventArgs _xChangeArgs =
			ObservableHelper
			.CreateArgs<FormItemViewModel>(
			x => x.X);

		private static PropertyChangedEventArgs _yChangeArgs =
			ObservableHelper
			.CreateArgs<FormItemViewModel>(
			x => x.Y);

		private static PropertyChangedEventArgs _zChangeArgs =
			ObservableHelper
			.CreateArgs<FormItemViewModel>(
			x => x.Z);

		private static PropertyChangedEventArgs _heightChangeArgs =
			ObservableHelper
			.CreateArgs<FormItemViewModel>(
			x => x.Height);

		private static PropertyChangedEventArgs _widthChangeArgs =
			ObservableHelper
			.CreateArgs<FormItemViewModel>(
			x => x.Width);
	}
}
