/*
 * View model for an image part on a form. On top of the base position and size it keeps an image
 * Id, the resolved image URI and name, the bitmap's natural size, a box border and line settings.
 * Assigning Id drives image loading: the setter calls OnIdChanged, which looks the Id up in the
 * image repository, builds a file URI under the image folder, decodes the bitmap and records its
 * size, or falls back to an error icon. RestoreImageSizeCommand and RestoreImageSize reset Width
 * and Height to that recorded size. Save and Load copy size, Id and the eight border lines to and
 * from an ImagePanel model.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using Unity;
using Obtato.Elvevio.Data;
using Obtato.Elvevio.Data.DataManagement;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Properties;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Seikyu.BizLogic.DI;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
	/// <summary>
	/// 画像のビューモデル
	/// </summary>
	public class ImageViewModel
		: FormItemViewModel,
		IBoxBorder,
		ILineStyle,
		IImage
	{
		/// <summary>
		/// ファイル名
		/// </summary>
		private Uri _imageUri;

		/// <summary>
		/// 画像名
		/// </summary>
		private string _imageName;

		/// <summary>
		/// 枠線情報
		/// </summary>
		private BoxBorderArgsViewModel _boxBorder;

		/// <summary>
		/// 画像取得ID
		/// </summary>
		private Guid _id = new Guid("00000000-0000-0000-0000-000000000001");

		/// <summary>
		/// 枠線の有無
		/// </summary>
		private bool _isUseLine = true;

		/// <summary>
		/// 枠線情報
		/// </summary>
		private LineArgsViewModel _lineArgs;

		/// <summary>
		/// Natural height and width of the last decoded bitmap, filled by OnIdChanged and used by
		/// RestoreImageSize.
		/// </summary>
		private double _baseHeight;

		private double _baseWidth;

		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		public ImageViewModel()
		{
			// The command is created in the constructor, so it exists before any binding reads it.
			InitializeCommand();
		}

		/// <summary>
		/// 表示するファイルの名前を取得する。
		/// </summary>
		public Uri ImageUri
		{
			get
			{
				return _imageUri;
			}

			set
			{
				if (_imageUri != value)
				{
					_imageUri = value;
					NotifyPropertyChanged(_imageUriChangeArgs);
				}
			}
		}

		/// <summary>
		/// 画像名を取得あるいは設定する
		/// </summary>
		public string ImageName
		{
			get
			{
				return _imageName;
			}

			set
			{
				if (_imageName != value)
				{
					_imageName = value;
					NotifyPropertyChanged(_imageNameChangeArgs);
				}
			}
		}

		/// <summary>
		/// 画像が読み込み成功したか
		/// </summary>
		public bool IsSuccessBitmap
		{
			get;
			// Set without a change notification. Every path through OnIdChanged assigns it, and
			// RestoreImageSize uses it as its guard.
			private set;
		}

		/// <summary>
		/// 枠線情報を取得または設定します。
		/// </summary>
		public BoxBorderArgsViewModel BoxBorder
		{
			get
			{
				return _boxBorder;
			}

			set
			{
				if (_boxBorder != value)
				{
					_boxBorder = value;
					NotifyPropertyChanged(_boxBorderChangeArgs);
				}
			}
		}

		/// <summary>
		/// 画像ID
		/// </summary>
		public Guid Id
		{
			get
			{
				return _id;
			}

			set
			{
				if (_id != value)
				{
					_id = value;
					// OnIdChanged runs before the Id notification, so by the time listeners see
					// the new Id, the URI, name and base size already reflect it.
					OnIdChanged();
					NotifyPropertyChanged(_idChangeArgs);
				}
			}
		}

		/// <summary>
		/// 枠線の有無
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
		/// 枠線情報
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

		public double BaseHeight
		{
			get
			{
				return _baseHeight;
			}

			set
			{
				if (_baseHeight != value)
				{
					_baseHeight = value;
					NotifyPropertyChanged(_baseHeightChangeArgs);
				}
			}
		}

		public double BaseWidth
		{
			get
			{
				return _baseWidth;
			}

			set
			{
				if (_baseWidth != value)
				{
					_baseWidth = value;
					NotifyPropertyChanged(_baseWidthChangeArgs);
				}
			}
		}

		#region 画像サイズ復元コマンド
		/// <summary>
		/// 画像サイズ復元コマンド
		/// </summary>
		public SimpleCommand<object, object> RestoreImageSizeCommand
		{
			get; private set;
		}

		#endregion

		public override void Initialize(LayoutControlType controlType)
		{
			base.Initialize(controlType);
			// New images start with a thin black line and a border whose sides and corners are all
			// black with line type None.
			LineArgs = CreateLineArgs();
			BoxBorder = CreateBoxBorder();
			// Assigning Id goes through the setter, so an image lookup runs whenever the value
			// differs from the current one.
			Id = Guid.Empty;
		}

		public override void Save()
		{
			// A new ImagePanel is created when no model exists, so the base Save does not return
			// early and the values below have somewhere to go.
			if (Model == null)
			{
				_model = new ImagePanel();
			}

			base.Save();

			ImagePanel model = Model as ImagePanel;

			// If Model is of another type, the base values are still saved but the image-specific
			// ones are not.
			if (model == null)
			{
				return;
			}

			model.Width = Width;
			model.Height = Height;
			model.ID = Id;

			// BoxBorder must already be set, by Initialize or Load, because each side and corner
			// is read from it. VerticalLineArgs is not written.
			model.LeftLine = BoxBorder.LeftLineArgs.ToLine();
			model.TopLine = BoxBorder.TopLineArgs.ToLine();
			model.RightLine = BoxBorder.RightLineArgs.ToLine();
			model.BottomLine = BoxBorder.ButtomLineArgs.ToLine();
			model.LeftTopArcLine =
				BoxBorder.TopLeftCornerLineArgs.ToLine();

			model.RightTopArcLine =
				BoxBorder.TopRightCornerLineArgs.ToLine();

			model.RightBottomArcLine =
				BoxBorder.ButtomRightCornerLineArgs.ToLine();

			model.LeftBottomArcLine =
				BoxBorder.ButtomLeftCornerLineArgs.ToLine();
		}

		public void RestoreImageSize()
		{
			// Without a successfully decoded bitmap, BaseHeight and BaseWidth hold earlier values
			// or zero, so the size is left unchanged.
			if (!IsSuccessBitmap)
			{
				return;
			}

			// For example, a bitmap decoded at 200 wide by 100 high sets Height to 100 and Width
			// to 200. Each setter also requests a page margin recalculation.
			Height = BaseHeight;
			Width = BaseWidth;
		}

		protected override void Load()
		{
			base.Load();
			ImagePanel model = Model as ImagePanel;

			if (model == null)
			{
				return;
			}

			// The type is set to Image on every load, whatever the base load produced.
			LayoutControlType = LayoutControlType.Image;
			Width = model.Width;
			Height = model.Height;
			// Assigning Id triggers OnIdChanged, so loading a model also looks up and decodes its
			// image.
			Id = model.ID;
			// LineArgs is not read from the model and is recreated with defaults. The border is
			// rebuilt side by side and corner by corner from the model's lines.
			LineArgs = CreateLineArgs();
			BoxBorder = new BoxBorderArgsViewModel();
			BoxBorder.LeftLineArgs = model.LeftLine.ToLineArgsViewModel();
			BoxBorder.TopLineArgs = model.TopLine.ToLineArgsViewModel();
			BoxBorder.RightLineArgs =
				model.RightLine.ToLineArgsViewModel();

			BoxBorder.ButtomLineArgs =
				model.BottomLine.ToLineArgsViewModel();

			BoxBorder.TopLeftCornerLineArgs =
				model.LeftTopArcLine.ToLineArgsViewModel();

			BoxBorder.TopRightCornerLineArgs =
				model.RightTopArcLine.ToLineArgsViewModel();

			BoxBorder.ButtomRightCornerLineArgs =
				model.RightBottomArcLine.ToLineArgsViewModel();

			BoxBorder.ButtomLeftCornerLineArgs =
				model.LeftBottomArcLine.ToLineArgsViewModel();
		}

		/// <summary>
		/// IDが変更されたときに呼ばれます。
		/// </summary>
		protected virtual void OnIdChanged()
		{
			Action setErrorIcon =
				() =>
				{
					ImageUri =
						new Uri(
							"/Resources/Images/" + Resources.ErrorIconName,
							UriKind.RelativeOrAbsolute);

					IsSuccessBitmap = false;
				};

			// Context and repository are resolved from the container on each call, and the
			// repository is registered to the context before it is queried.
			IElvevioContext context =
				UnitySingleton.Container.Resolve<IElvevioContext>();

			IHanbaiImageRepository imageRepository =
				UnitySingleton.Container
				.Resolve<IHanbaiImageRepository>();

			imageRepository.RegisterToContext(context);

			// The first image whose ID equals Id is taken. TryFirst wraps the outcome in a Maybe,
			// whose IsOk and Exception are read below.
			Maybe<ImageInfo> imageInfoTry =
				(from p in imageRepository.GetQuery()
				 where p.ID == Id
				 select p)
				.TryFirst();

			if (imageInfoTry.IsOk)
			{
				// The file URI is the image folder combined with the stored file name.
				ImageUri =
					new Uri(
						Path.Combine(
							ElvevioEnvironment.Image,
							imageInfoTry.Object.FileName));

				ImageName = imageInfoTry.Object.Name;
			}
			else
			{
				// Only a not-found failure is logged. Any other failure still falls back to the
				// error icon, with no log entry.
				if (imageInfoTry.Exception is DataNotFoundException)
				{
					Logger.Error("ファイルが見つかりませんでした。");
				}

				// Returning here stops before decoding, so BaseHeight and BaseWidth keep their
				// previous values.
				setErrorIcon();
				return;
			}

			BitmapImage imageBitmap = ImageUri.ToBitmapImage();

			// A null bitmap is handled like a missing record: it is logged and replaced by the
			// error icon.
			if (imageBitmap == null)
			{
				Logger.Error("ファイルが読み込めませんでした。");
				setErrorIcon();
				return;
			}

			// BitmapImage reports Height and Width in device-independent units, and these become
			// the restore size.
			BaseHeight = imageBitmap.Height;
			BaseWidth = imageBitmap.Width;
			IsSuccessBitmap = true;
		}

		private void InitializeCommand()
		{
			RestoreImageSizeCommand =
				new SimpleCommand<object, object>(
					OnRestoreImageSizeExecuted);
		}

		private void OnRestoreImageSizeExecuted(object arg)
		{
			RestoreImageSize();
		}

		private static BoxBorderArgsViewModel CreateBoxBorder()
		{
			BoxBorderArgsViewModel boxBorder =
				new BoxBorderArgsViewModel();

			// The factory creates a new instance for each side and corner, so the lines do not
			// share one object.
			Func<LineArgsViewModel> createBorderLineArgs =
				() =>
					new LineArgsViewModel()
					{
						LineBrush = System.Windows.Media.Brushes.Black,
						LineType = LineType.None
					};

			boxBorder.LeftLineArgs = createBorderLineArgs();
			boxBorder.TopLineArgs = createBorderLineArgs();
			boxBorder.RightLineArgs = createBorderLineArgs();
			boxBorder.ButtomLineArgs = createBorderLineArgs();
			// The vertical line is left null, and Save does not write it.
			boxBorder.VerticalLineArgs = null;
			boxBorder.TopLeftCornerLineArgs = createBorderLineArgs();
			boxBorder.TopRightCornerLineArgs = createBorderLineArgs();
			boxBorder.ButtomRightCornerLineArgs = createBorderLineArgs();
			boxBorder.ButtomLeftCornerLineArgs = createBorderLineArgs();
			return boxBorder;
		}

		private static LineArgsViewModel CreateLineArgs()
		{
			return new LineArgsViewModel()
			{
				LineBrush = System.Windows.Media.Brushes.Black,
				LineType = LineType.Thin
			};
		}

		/// <summary>
		/// Cached event arguments shared by all instances, built once from property expressions.
		/// </summary>
		private static PropertyChangedEventArgs _imageUriChangeArgs =
			ObservableHelper.CreateArgs<ImageViewModel>(
				x => x.ImageUri);

		private static PropertyChangedEventArgs _imageNameChangeArgs =
			ObservableHelper.CreateArgs<ImageViewModel>(
				x => x.ImageName);

		private static PropertyChangedEventArgs _boxBorderChangeArgs =
			ObservableHelper.CreateArgs<ImageViewModel>(
				x => x.BoxBorder);

		private static PropertyChangedEventArgs _idChangeArgs =
			ObservableHelper.CreateArgs<ImageViewModel>(
				x => x.Id);

		private static PropertyChangedEventArgs _isUseLineChangeArgs =
		ObservableHelper.CreateArgs<ImageViewModel>(
			x => x.IsUseLine);

		private static PropertyChangedEventArgs _lineArgsChangeArgs =
			ObservableHelper.CreateArgs<ImageViewModel>(
				x => x.LineArgs);

		private static PropertyChangedEventArgs _baseHeightChangeArgs =
			ObservableHelper
			.CreateArgs<ImageViewModel>(
				x => x.BaseHeight);

		private static PropertyChangedEventArgs _baseWidthChangeArgs =
			ObservableHelper
			.CreateArgs<ImageViewModel>(
				x => x.BaseWidth);
	}
}
