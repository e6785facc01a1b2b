/*
 * Holds the bindable state of the layout property popup: table footer text, seal settings,
 * background and stripe colours, line colour and type, per-edge and corner borders, vertical and
 * table lines, their theme flags and text style. Each property keeps its value in a backing field
 * of the same class. Most setters ignore an assignment equal to the current value; otherwise they
 * store it, call a matching On...Changed (or On...Changing) hook for many of the properties, and
 * only then raise notification through NotifyPropertyChanged with that property's own args field.
 * Choice lists are exposed as the same collection instances on every read, and SystemFontFamilies
 * filters the installed fonts and caches the result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.LayoutEditor
{
    public partial class LayoutPropertyPopupViewModel : ChildViewModelBase
    {

        #region テーブル フッターテキスト

        /// <summary>
        /// Returns the backing collection itself, not a copy, so a bound selector follows items
        /// added to or removed from it through CollectionChanged; with no setter, the instance
        /// cannot be swapped through this property.
        /// </summary>
        public ObservableCollection<Domain.Model.ItemFooterType> TableItemFooterTypes
        {
            get
            {
                return _tableItemFooterTypes;
            }
        }

        /// <summary>
        /// Nullable, so no footer type may be selected; the lifted != treats null and any enum
        /// value as different, so both clearing a selection and choosing one from nothing pass the
        /// guard.
        /// </summary>
        public Domain.Model.ItemFooterType? TableItemFooterType
        {
            get
            {
                return _tableItemFooterType;
            }
            set
            {
                // The guard skips both the hook and the notification when the same value is
                // assigned again, so a two-way binding that writes back the value it just read
                // does not re-run OnTableItemFooterTypeChanged.
                if(_tableItemFooterType!=value)
                {
                    _tableItemFooterType = value;
                    // The hook runs after the field is updated and before listeners are notified,
                    // so it already reads the new value through the field or the property.
                    OnTableItemFooterTypeChanged();

                    NotifyPropertyChanged(_tableItemFooterTypeChangeArgs);
                }
            }
        }

        public string TableItemFooterText
        {
            get
            {
                return _tableItemFooterText;
            }
            set
            {
                // String != compares contents ordinally: an equal string held in another instance
                // is ignored, while null and an empty string count as different, so switching
                // between them calls OnTableItemFooterTextChanged.
                if(_tableItemFooterText!=value)
                {
                    _tableItemFooterText = value;
                    OnTableItemFooterTextChanged();

                    NotifyPropertyChanged(_tableItemFooterTextChangeArgs);
                }
            }
        }

        #endregion

        #region 割印

        /// <summary>
        /// 割印を使用するかどうか
        /// </summary>
        public bool IsUseSeal
        {
            get
            {
                return _isUseSeal;
            }
            // Like the other plain bool IsUse flags here, this setter only stores and notifies; it
            // calls no hook.
            set
            {
                if(_isUseSeal!=value)
                {
                    _isUseSeal = value;

                    NotifyPropertyChanged(_isUseSealChangeArgs);
                }
            }
        }

        /// <summary>
        /// 割印枚数リスト
        /// </summary>
        public ObservableCollection<int> SealCounts
        {
            // Same instance on every read; the chosen entry lives separately in SealCount, and no
            // setter here checks that SealCount is one of these items.
            get
            {
                return _sealCounts;
            }
        }

        /// <summary>
        /// 割印枚数
        /// </summary>
        public int? SealCount
        {
            get
            {
                return _sealCount;
            }
            set
            {
                // Lifted int? comparison: null to 0 counts as a change, so clearing the count and
                // setting it to zero are told apart and both reach OnSealCountChanged.
                if(_sealCount!=value)
                {
                    _sealCount = value;
                    OnSealCountChanged();

                    NotifyPropertyChanged(_sealCountChangeArgs);
                }
            }
        }

        /// <summary>
        /// 印字方向
        /// </summary>
        public Domain.Model.StringOrientation? StringOrientation
        {
            get
            {
                return _stringOrientation;
            }
            set
            {
                // A nullable enum like the footer type: null and any orientation differ, so
                // leaving or entering the unset state both run OnStringOrientationChanged before
                // the notification.
                if(_stringOrientation!=value)
                {
                    _stringOrientation = value;
                    OnStringOrientationChanged();

                    NotifyPropertyChanged(_stringOrientationChangeArgs);
                }
            }
        }
        #endregion

        #region 背景色

        public bool IsUseBackground
        {
            get
            {
                return _isUseBackground;
            }
            set
            {
                if(_isUseBackground!=value)
                {
                    _isUseBackground = value;

                    NotifyPropertyChanged(_isUseBackgroundChangeArgs);
                }
            }
        }

        public Brush Background
        {
            get
            {
                return _background;
            }
            set
            {
                // Brush does not overload the equality operators, so != compares object
                // references: a new brush instance with the same colour still counts as a change
                // and runs OnBackgroundChanged, while re-assigning the same instance does nothing.
                if(_background!=value)
                {
                    _background = value;
                    OnBackgroundChanged();

                    NotifyPropertyChanged(_backgroundChangeArgs);
                }
            }
        }


        public bool? IsUseBackgroundTheme
        {
            get
            {
                return _isUseBackgroundTheme;
            }
            // Unlike the other setters here, this one has no equality guard: every assignment,
            // even of the current value, calls OnIsUseBackgroundThemeChanged and raises the
            // notification, so a binding writing the same value back triggers both again.
            set
            {
                _isUseBackgroundTheme = value;
                OnIsUseBackgroundThemeChanged();

                NotifyPropertyChanged(_isUseBackgroundThemeChangeArgs);
            }
        }


        #endregion

        #region 縞々背景色

        public bool IsUseBackgroundStripe
        {
            get
            {
                return _isUseBackgroundStripe;
            }
            set
            {
                if(_isUseBackgroundStripe!=value)
                {
                    _isUseBackgroundStripe = value;

                    NotifyPropertyChanged(_isUseBackgroundStripeChangeArgs);
                }
            }
        }

        public bool? IsBackgroundStripe
        {
            get
            {
                return _isBackgroundStripe;
            }
            set
            {
                // bool? lets the stripe choice hold null besides true and false; under the lifted
                // comparison null to false, for example, passes the guard and calls
                // OnIsBackgroundStripeChanged.
                if(_isBackgroundStripe!=value)
                {
                    _isBackgroundStripe = value;
                    OnIsBackgroundStripeChanged();

                    NotifyPropertyChanged(_isBackgroundStripeChangeArgs);
                }
            }
        }

        public Brush BackgroundStripe
        {
            get
            {
                return _backgroundStripe;
            }
            set
            {
                // Same reference comparison as Background: any different brush instance reaches
                // OnBackgroundStripeChanged before listeners hear of it.
                if(_backgroundStripe!=value)
                {
                    _backgroundStripe = value;
                    OnBackgroundStripeChanged();

                    NotifyPropertyChanged(_backgroundStripeChangeArgs);
                }
            }
        }

        #endregion

        #region 線色, 種別

        public bool IsUseLine
        {
            get
            {
                return _isUseLine;
            }
            set
            {
                if(_isUseLine!=value)
                {
                    _isUseLine = value;

                    NotifyPropertyChanged(_isUseLineChangeArgs);
                }
            }
        }

        public Brush LineBrush
        {
            get
            {
                return _lineBrush;
            }
            set
            {
                // The shared line brush has a hook, whereas the per-edge, corner, vertical and
                // table-line brushes further down only store and notify; a change here goes
                // through OnLineBrushChanged, a change to one edge's brush does not.
                if(_lineBrush!=value)
                {
                    _lineBrush = value;
                    OnLineBrushChanged();

                    NotifyPropertyChanged(_lineBrushChangeArgs);
                }
            }
        }


        /// <summary>
        /// 線色(テーマ適用済み)を使用するかを取得・設定する。
        /// </summary>
        public bool? IsUseLineTheme
        {
            get
            {
                return _isUseLineTheme;
            }
            set
            {
                // Guarded, unlike IsUseBackgroundTheme, so re-assigning the current value skips
                // OnIsUseLineThemeChanged; among the nullable theme flags only this one and
                // IsUseBackgroundTheme call a hook.
                if(_isUseLineTheme!=value)
                {
                    _isUseLineTheme = value;
                    OnIsUseLineThemeChanged();

                    NotifyPropertyChanged(_isUseLineThemeChangeArgs);
                }
            }
        }

        /// <summary>
        /// Shared choice list; LineType and every per-edge, corner and table-line *LineType
        /// property are separate LineType? fields, and none of their setters checks membership in
        /// this list.
        /// </summary>
        public ObservableCollection<Domain.Model.LineType> LineTypes
        {
            get
            {
                return _lineTypes;
            }
        }


        public Domain.Model.LineType? LineType
        {
            get
            {
                return _lineType;
            }
            set
            {
                // Null and any line type differ, so clearing or choosing a type from nothing both
                // run OnLineTypeChanged after the field is stored.
                if(_lineType!=value)
                {
                    _lineType = value;
                    OnLineTypeChanged();

                    NotifyPropertyChanged(_lineTypeChangeArgs);
                }
            }
        }

        #endregion

        #region 枠線

        #region 外枠

        /// <summary>
        /// 指定した枠線のプロパティを切り替えるためのフラグを取得・設定する。
        /// </summary>
        public bool IsUseBoxBorder
        {
            get
            {
                return _isUseBoxBorder;
            }
            set
            {
                // Only stores and notifies; the IsSet flags of the edges and corners below are
                // separate fields and are left unchanged when this flag changes.
                if(_isUseBoxBorder!=value)
                {
                    _isUseBoxBorder = value;

                    NotifyPropertyChanged(_isUseBoxBorderChangeArgs);
                }
            }
        }

        #region 左枠線

        /// <summary>
        /// Each edge and corner follows one pattern: an IsSet flag whose setter calls its own
        /// OnIsSet...Changed hook, plus a brush and a LineType? whose setters only store and
        /// notify. Changing the brush or the type alone therefore runs no hook; the flag's hook is
        /// the only per-edge point here where other state can react.
        /// </summary>
        public bool IsSetLeftLine
        {
            get
            {
                return _isSetLeftLine;
            }
            set
            {
                if(_isSetLeftLine!=value)
                {
                    _isSetLeftLine = value;
                    OnIsSetLeftLineChanged();

                    NotifyPropertyChanged(_isSetLeftLineChangeArgs);
                }
            }
        }

        public Brush LeftLineBrush
        {
            get
            {
                return _leftLineBrush;
            }
            set
            {
                // Reference comparison, as with Background; no hook, so the change is seen only
                // through the property and its notification.
                if(_leftLineBrush!=value)
                {
                    _leftLineBrush = value;

                    NotifyPropertyChanged(_leftLineBrushChangeArgs);
                }
            }
        }

        public Domain.Model.LineType? LeftLineType
        {
            get
            {
                return _leftLineType;
            }
            set
            {
                // Null and each line type differ under the lifted comparison; the value is stored
                // and announced without a hook.
                if(_leftLineType!=value)
                {
                    _leftLineType = value;

                    NotifyPropertyChanged(_leftLineTypeChangeArgs);
                }
            }
        }

        #endregion

        #region 上枠線

        public bool IsSetTopLine
        {
            get
            {
                return _isSetTopLine;
            }
            set
            {
                // Same store, hook, notify order as the left edge, with OnIsSetTopLineChanged
                // between the assignment and the notification.
                if(_isSetTopLine!=value)
                {
                    _isSetTopLine = value;
                    OnIsSetTopLineChanged();

                    NotifyPropertyChanged(_isSetTopLineChangeArgs);
                }
            }
        }

        public Brush TopLineBrush
        {
            get
            {
                return _topLineBrush;
            }
            set
            {
                if(_topLineBrush!=value)
                {
                    _topLineBrush = value;

                    NotifyPropertyChanged(_topLineBrushChangeArgs);
                }
            }
        }

        public Domain.Model.LineType? TopLineType
        {
            get
            {
                return _topLineType;
            }
            set
            {
                if(_topLineType!=value)
                {
                    _topLineType = value;

                    NotifyPropertyChanged(_topLineTypeChangeArgs);
                }
            }
        }

        #endregion

        #region 右枠線
        public bool IsSetRightLine
        {
            get
            {
                return _isSetRightLine;
            }
            set
            {
                // Right edge: OnIsSetRightLineChanged runs with the new flag already stored,
                // before listeners are notified.
                if(_isSetRightLine!=value)
                {
                    _isSetRightLine = value;
                    OnIsSetRightLineChanged();

                    NotifyPropertyChanged(_isSetRightLineChangeArgs);
                }
            }
        }

        public Brush RightLineBrush
        {
            get
            {
                return _rightLineBrush;
            }
            set
            {
                if(_rightLineBrush!=value)
                {
                    _rightLineBrush = value;

                    NotifyPropertyChanged(_rightLineBrushChangeArgs);
                }
            }
        }

        public Domain.Model.LineType? RightLineType
        {
            get
            {
                return _rightLineType;
            }
            set
            {
                if(_rightLineType!=value)
                {
                    _rightLineType = value;

                    NotifyPropertyChanged(_rightLineTypeChangeArgs);
                }
            }
        }

        #endregion

        #region 下枠線

        public bool IsSetBottomLine
        {
            get
            {
                return _isSetBottomLine;
            }
            set
            {
                // Bottom edge: same pattern; only this flag, not BottomLineBrush or
                // BottomLineType, triggers a hook.
                if(_isSetBottomLine!=value)
                {
                    _isSetBottomLine = value;
                    OnIsSetBottomLineChanged();

                    NotifyPropertyChanged(_isSetBottomLineChangeArgs);
                }
            }
        }

        public Brush BottomLineBrush
        {
            get
            {
                return _bottomLineBrush;
            }
            set
            {
                if(_bottomLineBrush!=value)
                {
                    _bottomLineBrush = value;

                    NotifyPropertyChanged(_bottomLineBrushChangeArgs);
                }
            }
        }

        public Domain.Model.LineType? BottomLineType
        {
            get
            {
                return _bottomLineType;
            }
            set
            {
                if(_bottomLineType!=value)
                {
                    _bottomLineType = value;

                    NotifyPropertyChanged(_bottomLineTypeChangeArgs);
                }
            }
        }

        #endregion

        #region 上左コーナー線

        public bool IsSetTopLeftCornerLine
        {
            get
            {
                return _isSetTopLeftCornerLine;
            }
            set
            {
                // The four corner groups, in the order top-left, top-right, bottom-right,
                // bottom-left, repeat the edge pattern: only each IsSet flag calls a hook.
                if(_isSetTopLeftCornerLine!=value)
                {
                    _isSetTopLeftCornerLine = value;
                    OnIsSetTopLeftCornerLineChanged();

                    NotifyPropertyChanged(_isSetTopLeftCornerLineChangeArgs);
                }
            }
        }

        public Brush TopLeftCornerLineBrush
        {
            get
            {
                return _topLeftCornerLineBrush;
            }
            set
            {
                if(_topLeftCornerLineBrush!=value)
                {
                    _topLeftCornerLineBrush = value;

                    NotifyPropertyChanged(_topLeftCornerLineBrushChangeArgs);
                }
            }
        }

        public Domain.Model.LineType? TopLeftCornerLineType
        {
            get
            {
                return _topLeftCornerLineType;
            }
            set
            {
                if(_topLeftCornerLineType!=value)
                {
                    _topLeftCornerLineType = value;

                    NotifyPropertyChanged(_topLeftCornerLineTypeChangeArgs);
                }
            }
        }

        #endregion

        #region 上右コーナー線

        public bool IsSetTopRightCornerLine
        {
            get
            {
                return _isSetTopRightCornerLine;
            }
            set
            {
                if(_isSetTopRightCornerLine!=value)
                {
                    _isSetTopRightCornerLine = value;
                    OnIsSetTopRightCornerLineChanged();

                    NotifyPropertyChanged(_isSetTopRightCornerLineChangeArgs);
                }
            }
        }

        public Brush TopRightCornerLineBrush
        {
            get
            {
                return _topRightCornerLineBrush;
            }
            set
            {
                if(_topRightCornerLineBrush!=value)
                {
                    _topRightCornerLineBrush = value;

                    NotifyPropertyChanged(_topRightCornerLineBrushChangeArgs);
                }
            }
        }

        public Domain.Model.LineType? TopRightCornerLineType
        {
            get
            {
                return _topRightCornerLineType;
            }
            set
            {
                if(_topRightCornerLineType!=value)
                {
                    _topRightCornerLineType = value;

                    NotifyPropertyChanged(_topRightCornerLineTypeChangeArgs);
                }
            }
        }

        #endregion

        #region 下右コーナー線

        public bool IsSetBottomRightCornerLine
        {
            get
            {
                return _isSetBottomRightCornerLine;
            }
            set
            {
                // As with the other corners, OnIsSetBottomRightCornerLineChanged sees the new
                // value before the notification is raised.
                if(_isSetBottomRightCornerLine!=value)
                {
                    _isSetBottomRightCornerLine = value;
                    OnIsSetBottomRightCornerLineChanged();

                    NotifyPropertyChanged(_isSetBottomRightCornerLineChangeArgs);
                }
            }
        }

        public Brush BottomRightCornerLineBrush
        {
            get
            {
                return _bottomRightCornerLineBrush;
            }
            set
            {
                if(_bottomRightCornerLineBrush!=value)
                {
                    _bottomRightCornerLineBrush = value;

                    NotifyPropertyChanged(_bottomRightCornerLineBrushChangeArgs);
                }
            }
        }

        public Domain.Model.LineType? BottomRightCornerLineType
        {
            get
            {
                return _bottomRightCornerLineType;
            }
            set
            {
                if(_bottomRightCornerLineType!=value)
                {
                    _bottomRightCornerLineType = value;

                    NotifyPropertyChanged(_bottomRightCornerLineTypeChangeArgs);
                }
            }
        }

        #endregion

        #region 下左コーナー線

        public bool IsSetBottomLeftCornerLine
        {
            get
            {
                return _isSetBottomLeftCornerLine;
            }
            set
            {
                if(_isSetBottomLeftCornerLine!=value)
                {
                    _isSetBottomLeftCornerLine = value;
                    OnIsSetBottomLeftCornerLineChanged();

                    NotifyPropertyChanged(_isSetBottomLeftCornerLineChangeArgs);
                }
            }
        }

        public Brush BottomLeftCornerLineBrush
        {
            get
            {
                return _bottomLeftCornerLineBrush;
            }
            set
            {
                if(_bottomLeftCornerLineBrush!=value)
                {
                    _bottomLeftCornerLineBrush = value;
                    NotifyPropertyChanged(_bottomLeftCornerLineBrushChangeArgs);
                }
            }
        }

        public Domain.Model.LineType? BottomLeftCornerLineType
        {
            get
            {
                return _bottomLeftCornerLineType;
            }
            set
            {
                if(_bottomLeftCornerLineType!=value)
                {
                    _bottomLeftCornerLineType = value;

                    NotifyPropertyChanged(_bottomLeftCornerLineTypeChangeArgs);
                }
            }
        }

        #endregion
        #endregion

        #region 縦線
        public bool IsSetVerticalLine
        {
            get
            {
                return _isSetVerticalLine;
            }
            set
            {
                // Vertical lines have both an IsSet flag with a hook and a separate
                // IsUseVerticalLine flag without one; the two are independent fields and neither
                // setter changes the other.
                if(_isSetVerticalLine!=value)
                {
                    _isSetVerticalLine = value;
                    OnIsSetVerticalLineChanged();

                    NotifyPropertyChanged(_isSetVerticalLineChangeArgs);
                }
            }
        }

        public bool IsUseVerticalLine
        {
            get
            {
                return _isUseVerticalLine;
            }
            set
            {
                if(_isUseVerticalLine!=value)
                {
                    _isUseVerticalLine = value;

                    NotifyPropertyChanged(_isUseVerticalLineChangeArgs);
                }
            }
        }

        public Brush VerticalLineBrush
        {
            get
            {
                return _verticalLineBrush;
            }
            set
            {
                if(_verticalLineBrush!=value)
                {
                    _verticalLineBrush = value;

                    NotifyPropertyChanged(_verticalLineBrushChangeArgs);
                }
            }
        }

        public Domain.Model.LineType? VerticalLineType
        {
            get
            {
                return _verticalLineType;
            }
            set
            {
                if(_verticalLineType!=value)
                {
                    _verticalLineType = value;

                    NotifyPropertyChanged(_verticalLineTypeChangeArgs);
                }
            }
        }
        #endregion

        #endregion

        #region テーブル線
        public bool IsUseTableBorder
        {
            get
            {
                return _isUseTableBorder;
            }
            set
            {
                // Stores and notifies only; the header-bottom, item-horizontal and footer-top
                // IsSet flags below keep their own values whatever this flag holds.
                if(_isUseTableBorder!=value)
                {
                    _isUseTableBorder = value;

                    NotifyPropertyChanged(_isUseTableBorderChangeArgs);
                }
            }
        }

        #region 見出し下線

        public bool IsSetHeaderBottomLine
        {
            get
            {
                return _isSetHeaderBottomLine;
            }
            set
            {
                // Table lines follow the edge pattern: the IsSet flag calls
                // OnIsSetHeaderBottomLineChanged, while its brush and type only store and notify.
                if(_isSetHeaderBottomLine!=value)
                {
                    _isSetHeaderBottomLine = value;
                    OnIsSetHeaderBottomLineChanged();

                    NotifyPropertyChanged(_isSetHeaderBottomLineChangeArgs);
                }
            }
        }

        public Brush HeaderBottomLineBrush
        {
            get
            {
                return _headerBottomLineBrush;
            }
            set
            {
                if(_headerBottomLineBrush!=value)
                {
                    _headerBottomLineBrush = value;

                    NotifyPropertyChanged(_headerBottomLineBrushChangeArgs);
                }
            }
        }

        public Domain.Model.LineType? HeaderBottomLineType
        {
            get
            {
                return _headerBottomLineType;
            }
            set
            {
                if(_headerBottomLineType!=value)
                {
                    _headerBottomLineType = value;

                    NotifyPropertyChanged(_headerBottomLineTypeChangeArgs);
                }
            }
        }

        #endregion

        #region 明細内区切り線

        public bool IsSetItemHorizontalLine
        {
            get
            {
                return _isSetItemHorizontalLine;
            }
            set
            {
                // Separator lines between detail rows use the same pattern, with
                // OnIsSetItemHorizontalLineChanged as the only hook of the group.
                if(_isSetItemHorizontalLine!=value)
                {
                    _isSetItemHorizontalLine = value;
                    OnIsSetItemHorizontalLineChanged();

                    NotifyPropertyChanged(_isSetItemHorizontalLineChangeArgs);
                }
            }
        }

        public Brush ItemHorizontalLineBrush
        {
            get
            {
                return _itemHorizontalLineBrush;
            }
            set
            {
                if(_itemHorizontalLineBrush!=value)
                {
                    _itemHorizontalLineBrush = value;

                    NotifyPropertyChanged(_itemHorizontalLineBrushChangeArgs);
                }
            }
        }

        public Domain.Model.LineType? ItemHorizontalLineType
        {
            get
            {
                return _itemHorizontalLineType;
            }
            set
            {
                if(_itemHorizontalLineType!=value)
                {
                    _itemHorizontalLineType = value;

                    NotifyPropertyChanged(_itemHorizontalLineTypeChangeArgs);
                }
            }
        }
        #endregion

        #region テーブルのフッター上境界線

        public bool IsSetFooterTopLine
        {
            get { return _isSetFooterTopLine; }
            // Written with a one-line getter but otherwise the same store, hook, notify order as
            // the other IsSet flags.
            set
            {
                if(_isSetFooterTopLine!=value)
                {
                    _isSetFooterTopLine = value;
                    OnIsSetFooterTopLineChanged();

                    NotifyPropertyChanged(_isSetFooterTopLineChangeArgs);
                }
            }
        }

        public Brush FooterTopLineBrush
        {
            get { return _footerTopLineBrush; }
            set
            {
                if(_footerTopLineBrush!=value)
                {
                    _footerTopLineBrush = value;

                    NotifyPropertyChanged(_footerTopLineBrushChangeArgs);
                }
            }
        }

        public Domain.Model.LineType? FooterTopLineType
        {
            get { return _footerTopLineType; }
            set
            {
                if(_footerTopLineType!=value)
                {
                    _footerTopLineType = value;

                    NotifyPropertyChanged(_footerTopLineTypeChangeArgs);
                }
            }
        }

        #endregion
        #endregion

        #region 枠線色(テーマ)

        /// <summary>
        /// The per-edge, corner, vertical and table-line theme flags are all bool? without hooks:
        /// each only stores and notifies when the value differs, with null counting as different
        /// from both true and false.
        /// </summary>
        public bool? IsUseLeftLineTheme
        {
            get
            {
                return _isUseLeftLineTheme;
            }
            set
            {
                if(_isUseLeftLineTheme!=value)
                {
                    _isUseLeftLineTheme = value;

                    NotifyPropertyChanged(_isUseLeftLineThemeChangeArgs);
                }
            }
        }

        public bool? IsUseTopLineTheme
        {
            get
            {
                return _isUseTopLineTheme;
            }
            set
            {
                if(_isUseTopLineTheme!=value)
                {
                    _isUseTopLineTheme = value;

                    NotifyPropertyChanged(_isUseTopLineThemeChangeArgs);
                }
            }
        }

        public bool? IsUseRightLineTheme
        {
            get
            {
                return _isUseRightLineTheme;
            }
            set
            {
                if(_isUseRightLineTheme!=value)
                {
                    _isUseRightLineTheme = value;

                    NotifyPropertyChanged(_isUseRightLineThemeChangeArgs);
                }
            }
        }

        public bool? IsUseBottomLineTheme
        {
            get
            {
                return _isUseBottomLineTheme;
            }
            set
            {
                if(_isUseBottomLineTheme!=value)
                {
                    _isUseBottomLineTheme = value;

                    NotifyPropertyChanged(_isUseBottomLineThemeChangeArgs);
                }
            }
        }

        public bool? IsUseTopLeftCornerLineTheme
        {
            get
            {
                return _isUseTopLeftCornerLineTheme;
            }
            set
            {
                if(_isUseTopLeftCornerLineTheme!=value)
                {
                    _isUseTopLeftCornerLineTheme = value;

                    NotifyPropertyChanged(_isUseTopLeftCornerLineThemeChangeArgs);
                }
            }
        }

        public bool? IsUseTopRightCornerLineTheme
        {
            get
            {
                return _isUseTopRightCornerLineTheme;
            }
            set
            {
                if(_isUseTopRightCornerLineTheme!=value)
                {
                    _isUseTopRightCornerLineTheme = value;

                    NotifyPropertyChanged(_isUseTopRightCornerLineThemeChangeArgs);
                }
            }
        }

        public bool? IsUseBottomRightCornerLineTheme
        {
            get
            {
                return _isUseBottomRightCornerLineTheme;
            }
            set
            {
                if(_isUseBottomRightCornerLineTheme!=value)
                {
                    _isUseBottomRightCornerLineTheme = value;

                    NotifyPropertyChanged(_isUseBottomRightCornerLineThemeChangeArgs);
                }
            }
        }

        public bool? IsUseBottomLeftCornerLineTheme
        {
            get
            {
                return _isUseBottomLeftCornerLineTheme;
            }
            set
            {
                if(_isUseBottomLeftCornerLineTheme!=value)
                {
                    _isUseBottomLeftCornerLineTheme = value;

                    NotifyPropertyChanged(_isUseBottomLeftCornerLineThemeChangeArgs);
                }
            }
        }

        public bool? IsUseVerticalLineTheme
        {
            get
            {
                return _isUseVerticalLineTheme;
            }
            set
            {
                if(_isUseVerticalLineTheme!=value)
                {
                    _isUseVerticalLineTheme = value;

                    NotifyPropertyChanged(_isUseVerticalLineThemeChangeArgs);
                }
            }
        }

        public bool? IsUseHeaderBottomLineTheme
        {
            get
            {
                return _isUseHeaderBottomLineTheme;
            }
            set
            {
                if(_isUseHeaderBottomLineTheme!=value)
                {
                    _isUseHeaderBottomLineTheme = value;

                    NotifyPropertyChanged(_isUseHeaderBottomLineThemeChangeArgs);
                }
            }
        }

        public bool? IsUseItemHorizontalLineTheme
        {
            get
            {
                return _isUseItemHorizontalLineTheme;
            }
            set
            {
                if(_isUseItemHorizontalLineTheme!=value)
                {
                    _isUseItemHorizontalLineTheme = value;

                    NotifyPropertyChanged(_isUseItemHorizontalLineThemeChangeArgs);
                }
            }
        }

        public bool? IsUseFooterTopLineTheme
        {
            get
            {
                return _isUseFooterTopLineTheme;
            }
            set
            {
                // The last theme flag, for the footer top line, matches the others: no hook, and
                // no link to IsSetFooterTopLine or IsUseLineTheme.
                if(_isUseFooterTopLineTheme!=value)
                {
                    _isUseFooterTopLineTheme = value;

                    NotifyPropertyChanged(_isUseFooterTopLineThemeChangeArgs);
                }
            }
        }

        #endregion

        #region テキストスタイル

        public bool IsUseTextStyle
        {
            get
            {
                return _isUseTextStyle;
            }
            set
            {
                // Only stores and notifies; FontFamily, FontSize and IsBold keep their own values
                // and hooks whatever this flag holds.
                if(_isUseTextStyle!=value)
                {
                    _isUseTextStyle = value;

                    NotifyPropertyChanged(_isUseTextStyleChangeArgs);
                }
            }
        }

        public FontFamily FontFamily
        {
            get
            {
                return _fontFamily;
            }
            set
            {
                // OnFontFamilyChanged runs with the new family already stored and before listeners
                // are notified.
                if(_fontFamily!=value)
                {
                    _fontFamily = value;
                    OnFontFamilyChanged();

                    NotifyPropertyChanged(_fontFamilyChangeArgs);
                }
            }
        }

        /// <summary>
        /// Lazily builds the list of installed families offered for selection and caches it in
        /// _systemFontFamilies; later reads return the cached list. Because the check is null or
        /// empty, a build that kept no fonts is repeated on every read.
        /// </summary>
        public IEnumerable<FontFamily> SystemFontFamilies
        {
            get
            {
                // Wraps WPFFonts as a read-only collection on every read, even when the cached
                // list is returned; it is consulted only for families whose glyph typeface cannot
                // be loaded.
                var fonts = Array.AsReadOnly(WPFFonts);

                if(_systemFontFamilies==null||!_systemFontFamilies.Any())
                {
                    var result = new List<FontFamily>();
                    // Enumerates the families WPF reports as installed, in the order it returns
                    // them; result keeps that order.
                    foreach(var font in Fonts.SystemFontFamilies)
                    {
                        try
                        {
                            // Probes with a normal-style, normal-weight, normal-stretch face; a
                            // family that fails this probe is then kept or dropped by the name
                            // check below.
                            Typeface typeface = new Typeface(font, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);

                            // A family is kept when WPF can load a glyph typeface for that face;
                            // the typeface itself is discarded.
                            if(typeface.TryGetGlyphTypeface(out _))
                            {
                                result.Add(font);
                            }
                            else if(fonts.Contains(font.FamilyNames.Values.ElementAt(0)))
                            {
                                // Otherwise the family is kept only if the first value of its
                                // FamilyNames dictionary is listed in WPFFonts: a family whose
                                // probe fails but whose first name is listed still appears, while
                                // an unlisted one is dropped.
                                result.Add(font);
                            }
                        }
                        catch(Exception)
                        {
                            // Any exception while probing one family, including ElementAt(0) on an
                            // empty name dictionary, skips only that family; the loop goes on with
                            // the next.
                            ;
                        }
                    }
                    // Assigned only after the whole loop, so the field goes from its previous
                    // value straight to the complete list.
                    _systemFontFamilies = result;
                }

                return _systemFontFamilies;
            }
        }

        public ObservableCollection<double> FontSizes
        {
            get
            {
                // Same instance on every read; FontSize is a separate double? and is not checked
                // against this list.
                return _fontSizes;
            }
        }

        public double? FontSize
        {
            get
            {
                return _fontSize;
            }
            set
            {
                // Lifted double? comparison: 10.5 to 10.5 is ignored, 10.5 to 11 passes, and null
                // to any size also passes.
                if(_fontSize!=value)
                {
                    // The one setter here with a Changing hook called before the assignment, given
                    // the current and incoming values, e.g. (10.5, 12); while it runs, _fontSize
                    // and FontSize still return 10.5.
                    OnFontSizeChanging(_fontSize, value);
                    _fontSize = value;

                    NotifyPropertyChanged(_fontSizeChangeArgs);
                }
            }
        }

        public bool? IsBold
        {
            get
            {
                return _isBold;
            }
            set
            {
                // bool? so null can be held besides true and false; under the lifted comparison
                // null to false passes the guard and calls OnIsBoldChanged before the
                // notification.
                if(_isBold!=value)
                {
                    _isBold = value;
                    OnIsBoldChanged();

                    NotifyPropertyChanged(_isBoldChangeArgs);
                }
            }
        }

        #endregion
    }
}
