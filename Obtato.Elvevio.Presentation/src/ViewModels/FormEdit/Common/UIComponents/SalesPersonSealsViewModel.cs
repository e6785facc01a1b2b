/*
 * Backs the salesperson-seals layout item: a box holding SealCount seal cells, each a
 * SalesPersonSealViewModel, with a background brush, a text orientation and border lines. The
 * lines cover each side, the vertical dividers and the four corners. Initialize fills defaults for
 * a new item, Load rebuilds the view model from a SalesPersonSealLayout, and Save copies size,
 * count, orientation, background and every border line back into that layout. Assigning Seals pads
 * the collection with initialized children until it holds SealCount entries, so SealCount should
 * be set before Seals is assigned.
 */
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
   public class SalesPersonSealsViewModel : FormItemViewModel, ISeal, IBackground, IBoxBorder, ILineStyle
   {
      #region observe property

      private int _sealCount;
      private StringOrientation _stringOrientation;
      /// <summary>
      /// _isUseBackground and _isUseLine start true; the other flags start false, and the reference
      /// fields stay null until Initialize or Load fills them.
      /// </summary>
      private bool _isUseBackground = true;
      private Brush _background;
      private bool _isUseBackgroundTheme;
      private bool _isUseLine = true;
      private BoxBorderArgsViewModel _boxBorder;
      private ObservableCollection<SalesPersonSealViewModel> _seals;
      private LineArgsViewModel _lineArgs;

      /// <summary>
      /// Number of seal cells. It is saved as the layout's Count and read by OnSealsChanged, but
      /// changing it alone adds no cells to Seals.
      /// </summary>
      public int SealCount
      {
         get { return _sealCount; }
         set
         {
            if (_sealCount != value)
            {
               _sealCount = value;
               NotifyPropertyChanged(_sealCountChangeArgs);
            }
         }
      }

      public StringOrientation StringOrientation
      {
         get { return _stringOrientation; }
         set
         {
            if (_stringOrientation != value)
            {
               _stringOrientation = value;
               NotifyPropertyChanged(_stringOrientationChangeArgs);
            }
         }
      }

      public bool IsUseBackground
      {
         get { return _isUseBackground; }
         set
         {
            if (_isUseBackground != value)
            {
               _isUseBackground = value;
               NotifyPropertyChanged(_isUseBackgroundChangeArgs);
            }
         }
      }

      public Brush Background
      {
         get { return _background; }
         set
         {
            if (_background != value)
            {
               _background = value;
               NotifyPropertyChanged(_backgroundChangeArgs);
            }
         }
      }

      public bool IsUseBackgroundTheme
      {
         get { return _isUseBackgroundTheme; }
         set
         {
            if (_isUseBackgroundTheme != value)
            {
               _isUseBackgroundTheme = value;
               NotifyPropertyChanged(_isUseBackgroundThemeChangeArgs);
            }
         }
      }

      public bool IsUseLine
      {
         get { return _isUseLine; }
         set
         {
            if (_isUseLine != value)
            {
               _isUseLine = value;
               NotifyPropertyChanged(_isUseLineChangeArgs);
            }
         }
      }

      public BoxBorderArgsViewModel BoxBorder
      {
         get { return _boxBorder; }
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
      /// Replacing the collection runs OnSealsChanged before notifying, so bound views see the
      /// padded collection. Adding items to or removing them from the existing collection does not
      /// call it.
      /// </summary>
      public ObservableCollection<SalesPersonSealViewModel> Seals
      {
         get { return _seals; }
         set
         {
            if (_seals != value)
            {
               _seals = value;
               OnSealsChanged();
               NotifyPropertyChanged(_sealsChangeArgs);
            }
         }
      }

      public LineArgsViewModel LineArgs
      {
         get { return _lineArgs; }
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

      #region public method

      /// <summary>
      /// Defaults for a new item are one seal, vertical text, a transparent background and a thin
      /// black line style. The box's sides and vertical divider are thin black, while the corners
      /// use LineType.None. Seals is not created here.
      /// </summary>
      public override void Initialize(LayoutControlType controlType)
      {
         base.Initialize(controlType);

         SealCount = 1;
         StringOrientation = StringOrientation.Vertical;
         Background = Brushes.Transparent;
         LineArgs = CreateLineArgs();
         BoxBorder = CreateBoxBorder();
      }

      /// <summary>
      /// When no model exists, a new SalesPersonSealLayout is stored in the field before base.Save
      /// runs, so the base values and the values below land in the same object.
      /// </summary>
      public override void Save()
      {
         if (Model == null)
            _model = new SalesPersonSealLayout();

         base.Save();

         // A model of any other type gets only what base.Save writes.
         if (!(Model is SalesPersonSealLayout item))
            return;

         // Only size, count, orientation, background and the nine lines are stored;
         // IsUseBackground, IsUseBackgroundTheme, IsUseLine, LineArgs and Seals are not written
         // here.
         item.Height = Height;
         item.Width = Width;
         item.Count = SealCount;
         item.StringOrientation = StringOrientation;
         item.Background = BrushHelper.ToColorInfo(Background);
         // Each BoxBorder line is converted by LineArgsViewModelHelper, so BoxBorder must be
         // non-null. Initialize and a Load from a SalesPersonSealLayout both set it.
         item.LeftLine = LineArgsViewModelHelper.ToLine(BoxBorder.LeftLineArgs);
         item.TopLine = LineArgsViewModelHelper.ToLine(BoxBorder.TopLineArgs);
         item.RightLine = LineArgsViewModelHelper.ToLine(BoxBorder.RightLineArgs);
         item.BottomLine = LineArgsViewModelHelper.ToLine(BoxBorder.ButtomLineArgs);
         item.VerticalLine = LineArgsViewModelHelper.ToLine(BoxBorder.VerticalLineArgs);
         item.LeftTopArcLine = LineArgsViewModelHelper.ToLine(BoxBorder.TopLeftCornerLineArgs);
         item.RightTopArcLine = LineArgsViewModelHelper.ToLine(BoxBorder.TopRightCornerLineArgs);
         item.RightBottomArcLine = LineArgsViewModelHelper.ToLine(BoxBorder.ButtomRightCornerLineArgs);
         item.LeftBottomArcLine = LineArgsViewModelHelper.ToLine(BoxBorder.ButtomLeftCornerLineArgs);

      }

      #endregion
      #region protected method

      /// <summary>
      /// Runs base.Load first, then restores type, size, count, orientation and background, but
      /// only for a SalesPersonSealLayout.
      /// </summary>
      protected override void Load()
      {
         base.Load();
         if (!(Model is SalesPersonSealLayout item))
            return;

         // The control type is set in code rather than read from the model, so a loaded layout
         // always shows as SalesPersonSeals.
         LayoutControlType = LayoutControlType.SalesPersonSeals;
         Height = item.Height;
         Width = item.Width;
         SealCount = item.Count;
         StringOrientation = item.StringOrientation;
         Background = ColorInfoHelper.ToBrush(item.Background);
         // LineArgs is reset to the default thin black style instead of being read from the model.
         LineArgs = CreateLineArgs();
         // A fresh BoxBorder is built and each side is filled from the stored lines. The vertical
         // divider is switched on regardless of what was saved.
         BoxBorder = new BoxBorderArgsViewModel();
         BoxBorder.LeftLineArgs = LineHelper.ToLineArgsViewModel(item.LeftLine);
         BoxBorder.TopLineArgs = LineHelper.ToLineArgsViewModel(item.TopLine);
         BoxBorder.RightLineArgs = LineHelper.ToLineArgsViewModel(item.RightLine);
         BoxBorder.ButtomLineArgs = LineHelper.ToLineArgsViewModel(item.BottomLine);
         BoxBorder.VerticalLineArgs = LineHelper.ToLineArgsViewModel(item.VerticalLine);
         BoxBorder.TopLeftCornerLineArgs = LineHelper.ToLineArgsViewModel(item.LeftTopArcLine);
         BoxBorder.TopRightCornerLineArgs = LineHelper.ToLineArgsViewModel(item.RightTopArcLine);
         BoxBorder.ButtomRightCornerLineArgs = LineHelper.ToLineArgsViewModel(item.RightBottomArcLine);
         BoxBorder.ButtomLeftCornerLineArgs = LineHelper.ToLineArgsViewModel(item.LeftBottomArcLine);
         BoxBorder.IsUseVerticalLine = true;
      }

      /// <summary>
      /// Only grows the collection. With SealCount 3 and a two-item Seals, one new child is
      /// initialized and added; with SealCount 1 and three items, nothing is removed. A null
      /// collection is ignored.
      /// </summary>
      protected virtual void OnSealsChanged()
      {
         if (Seals == null)
            return;

         while (Seals.Count < SealCount)
         {
            // Each added cell goes through InitializeChild before it joins the collection.
            var item = new SalesPersonSealViewModel();
            InitializeChild(item);
            Seals.Add(item);
         }

      }

      #endregion

      #region private method

      /// <summary>
      /// Each side gets its own LineArgsViewModel from the factory, so editing one side does not
      /// change another. The sides and the vertical divider are thin black, and the corner arcs use
      /// LineType.None.
      /// </summary>
      private static BoxBorderArgsViewModel CreateBoxBorder()
      {
         var lineFunc = new System.Func<LineArgsViewModel>(() =>
         new LineArgsViewModel
         {
            LineBrush = Brushes.Black,
            LineType = LineType.Thin,
         });

         var arcLineFunc = new System.Func<LineArgsViewModel>(() =>
            new LineArgsViewModel
            {
               LineBrush = Brushes.Black,
               LineType = LineType.None,
            });

         return new BoxBorderArgsViewModel()
         {
            LeftLineArgs = lineFunc(),
            TopLineArgs = lineFunc(),
            RightLineArgs = lineFunc(),
            ButtomLineArgs = lineFunc(),
            VerticalLineArgs = lineFunc(),

            TopLeftCornerLineArgs = arcLineFunc(),
            TopRightCornerLineArgs = arcLineFunc(),
            ButtomRightCornerLineArgs = arcLineFunc(),
            ButtomLeftCornerLineArgs = arcLineFunc(),

            IsUseVerticalLine = true,
         };
      }

      /// <summary>
      /// Default line style, also used by Load because Load does not read a line style from the
      /// model.
      /// </summary>
      private static LineArgsViewModel CreateLineArgs()
      {
         return new LineArgsViewModel
         {
            LineBrush = Brushes.Black,
            LineType = LineType.Thin,
         };
      }

      #endregion

      #region change args

      /// <summary>
      /// Shared event arguments, built once per class and reused for every notification of the
      /// matching property.
      /// </summary>
      private static PropertyChangedEventArgs _sealCountChangeArgs = ObservableHelper.CreateArgs<SalesPersonSealsViewModel>(x => x.SealCount);
      private static PropertyChangedEventArgs _stringOrientationChangeArgs = ObservableHelper.CreateArgs<SalesPersonSealsViewModel>(x => x.StringOrientation);
      private static PropertyChangedEventArgs _isUseBackgroundChangeArgs = ObservableHelper.CreateArgs<SalesPersonSealsViewModel>(x => x.IsUseBackground);
      private static PropertyChangedEventArgs _backgroundChangeArgs = ObservableHelper.CreateArgs<SalesPersonSealsViewModel>(x => x.Background);
      private static PropertyChangedEventArgs _isUseBackgroundThemeChangeArgs = ObservableHelper.CreateArgs<SalesPersonSealsViewModel>(x => x.IsUseBackgroundTheme);
      private static PropertyChangedEventArgs _isUseLineChangeArgs = ObservableHelper.CreateArgs<TableContentViewModel>(x => x.IsUseLine);
      private static PropertyChangedEventArgs _boxBorderChangeArgs = ObservableHelper.CreateArgs<SalesPersonSealsViewModel>(x => x.BoxBorder);
      private static PropertyChangedEventArgs _sealsChangeArgs = ObservableHelper.CreateArgs<SalesPersonSealsViewModel>(x => x.Seals);
      private static PropertyChangedEventArgs _lineArgsChangeArgs = ObservableHelper.CreateArgs<SalesPersonSealsViewModel>(x => x.LineArgs);

      #endregion
   }
}
