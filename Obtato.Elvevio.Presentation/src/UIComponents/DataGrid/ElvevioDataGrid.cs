/*
 * Extends the Infragistics XamDataGrid with spreadsheet-like cell editing, header and cell context
 * menus, field visibility driven by comma-separated name lists, and sort handling that appends
 * secondary sort keys after each user sort. The private _isEditing flag mirrors the IsEditing
 * dependency property: StartEditMode and EndEditMode set both, and the property callback calls
 * them only when the two disagree, so a binding and the control's own code can both drive edit
 * mode without re-entering it. Handlers for Escape, F2, Enter, Tab and the arrow keys move the
 * active cell with GetEditTargetField and GetEditTargetRecord and restart edit mode at the new
 * cell. A single click on the one selected editable cell starts a delayed check on another thread,
 * which enters edit mode if no newer click arrived within 500 ms. The Loaded handler removes
 * itself after its first run; it applies HiddenFields, builds the header menu and re-applies the
 * current sort.
 */
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;

namespace Obtato.Elvevio.Presentation.UIComponents.DataGrid
{
    /// <summary>
    /// 羅針盤グリッドコントロールクラス
    /// </summary>
    public class ElvevioDataGrid : XamDataGrid
    {
        #region メンバ
        /// <summary>ソートキー文字列依存関係プロパティ</summary>
        public static readonly DependencyProperty SubsequentSortKeyProperty = DependencyProperty.Register("SubsequentSortKey", typeof(string), typeof(ElvevioDataGrid));
        /// <summary>非表示表項目文字列依存関係プロパティ</summary>
        public static readonly DependencyProperty HiddenFieldsProperty = DependencyProperty.Register("HiddenFields", typeof(string), typeof(ElvevioDataGrid));
        /// <summary>強制表示項目文字列依存関係プロパティ</summary>
        public static readonly DependencyProperty AlwaysShowFieldsProperty = DependencyProperty.Register("AlwaysShowFields", typeof(string), typeof(ElvevioDataGrid));
        /// <summary>強制非表示項目文字列依存関係プロパティ</summary>
        public static readonly DependencyProperty AlwaysHideFieldsProperty = DependencyProperty.Register("AlwaysHideFields", typeof(string), typeof(ElvevioDataGrid));
        /// <summary>全選択フラグ依存関係プロパティ</summary>
        public static readonly DependencyProperty IsAllSelectedProperty = DependencyProperty.Register("IsAllSelected", typeof(bool), typeof(ElvevioDataGrid));
        /// <summary>項目ヘッダコンテキストメニュー利用可否プロパティ</summary>
        public static readonly DependencyProperty IsFieldHeaderContextMenuEnabledProperty = DependencyProperty.Register("IsFieldHeaderContextMenuEnabled", typeof(bool), typeof(ElvevioDataGrid));
        /// <summary>セル(明細部)コンテキストメニュー依存関係プロパティ</summary>
        public static readonly DependencyProperty CellContextMenuProperty = DependencyProperty.Register("CellContextMenu", typeof(ContextMenu), typeof(ElvevioDataGrid));
        /// <summary>編集中フラグ依存関係プロパティ</summary>
        public static readonly DependencyProperty IsEditingProperty = DependencyProperty.Register("IsEditing", typeof(bool), typeof(ElvevioDataGrid), new PropertyMetadata(false, OnIsEditingChanged));
        /// <summary>選択されたレコード依存関係プロパティ</summary>
        public static readonly DependencyProperty SelectedRecordsProperty = DependencyProperty.Register("SelectedRecords", typeof(SelectedRecordCollection), typeof(ElvevioDataGrid));
        /// <summary>列の表示/非表示切替依存関係プロパティ</summary>
        public static readonly DependencyProperty ColumnVisibilityProperty = DependencyProperty.Register("ColumnVisibility", typeof(bool), typeof(ElvevioDataGrid), new PropertyMetadata(false, OnColumnVisibilityChanged));

        ///編集モード設定
        private bool _isEditing = false;

        /// <summary>コンテキストメニューコンポーネント</summary>
        private ContextMenu _fieldHeaderContextMenu = null;

        ///ソート
        private ListSortDirection _listSortDirection;

        ///クリックされたCELL
        CellValuePresenter _clickCell;
        ///クリックされた時間
        int _clickTimestamp;

        /// <summary>カラムの幅を調整するためのピクセル数</summary>
        private const double PixcelForAdjustWidth = 2.0;
        /// <summary>幅が変更中のカラムリスト</summary>
        private HashSet<Field> _changingFields = new HashSet<Field>();

        #endregion

        //
        // 初期化処理
        //

        /// <summary>コンストラクタ</summary>
        public ElvevioDataGrid()
        {
            // Commands are created before Loaded can run, because the Loaded handler binds Ctrl+A
            // to ChangeAllSelectionCommand and executes SortCommand, and
            // CreateFieldHeaderContextMenu assigns the resize and visibility commands to its menu
            // items.
            InitializeCommandFunction();

            // The Loaded handler unsubscribes itself, so later loads do not repeat the setup;
            // OnColumnVisibilityChanged calls it directly when the setup must be re-run.
            this.Loaded += ElvevioDataGrid_Loaded;
            // Resets IsAllSelected when the current record collection becomes empty; while records
            // exist the flag is maintained in OnSelectedItemsChanged.
            this.RecordManager.Current.CollectionChanged += ElvevioDataGrid_CollectionChanged;
            // Width handlers are attached per field layout, as each layout is initialized.
            this.FieldLayoutInitialized += ElvevioDataGrid_FieldLayoutInitialized;
        }

        /// <summary>グリッド初期化時に発生するイベント</summary>
        private void ElvevioDataGrid_FieldLayoutInitialized(object sender, FieldLayoutInitializedEventArgs e)
        {
            // Attaches a PropertyChanged handler to one field. The handler reacts only to
            // CellWidthResolved and rewrites Width to the wider of the label and cell widths plus
            // PixcelForAdjustWidth.
            Action<Field> setSizeChengedCallback = (f) =>
            {
                f.PropertyChanged += (s, arg) =>
                {
                    if (arg.PropertyName == "CellWidthResolved")
                    {// カラムの表示領域が変更された場合

                        // The field stays in _changingFields while Width is being assigned below,
                        // and those assignments change CellWidthResolved again; this check makes
                        // the nested notifications return instead of recursing.
                        if (_changingFields.Contains(f))
                        {//すでに、変更中ならば、そのまま
                            return;
                        }
                        // 変更が終わったら本要素を変更する必要があるのでリストに登録
                        _changingFields.Add(f);
                        // 設定した幅
                        var width = Math.Max(f.LabelWidthResolved, f.CellWidthResolved);
                        // Example: a label width of 80 and a cell width of 60 give a width of 80;
                        // if Width is unset or its value is not 80, it is first reset to 0 and
                        // then set to 82 pixels.
                        if (!f.Width.HasValue || f.Width.Value.Value != width)
                        {// 値が違う場合

                            // リセット
                            f.Width = new FieldLength(0);
                            // 改めて設定し直す
                            f.Width = new FieldLength(width + PixcelForAdjustWidth, FieldLengthUnitType.Pixel);
                        }
                        // 変更が終わったのでカラムリストから削除
                        _changingFields.Remove(f);
                    }
                };
            };

            // Only fields that exist when the layout is initialized get the width handler.
            foreach (var f in e.FieldLayout.Fields)
            {
                setSizeChengedCallback(f);
            }
        }

        #region プロパティ

        /// <summary>ソートキー文字列</summary>
        public string SubsequentSortKey
        {
            // Comma-separated entries, each either a field name or a field name, a single space
            // and "Desc"; OnSorted parses them into the secondary sort keys.
            get { return (string)GetValue(SubsequentSortKeyProperty); }
            set { SetValue(SubsequentSortKeyProperty, value); }
        }

        /// <summary>非表示項目文字列</summary>
        public string HiddenFields
        {
            // Comma-separated field names that SetFieldsVisibility collapses; every field not
            // listed is made visible. Names are compared exactly, with no trimming.
            get { return (string)GetValue(HiddenFieldsProperty); }
            set { SetValue(HiddenFieldsProperty, value); }
        }

        /// <summary>強制表示項目文字列</summary>
        public string AlwaysShowFields
        {
            // Comma-separated field names whose header-menu item is disabled, so they cannot be
            // hidden from the menu.
            get { return (string)GetValue(AlwaysShowFieldsProperty); }
            set { SetValue(AlwaysShowFieldsProperty, value); }
        }

        /// <summary>強制非表示項目文字列</summary>
        public string AlwaysHideFields
        {
            // Comma-separated field names left out of the header menu entirely.
            get { return (string)GetValue(AlwaysHideFieldsProperty); }
            set { SetValue(AlwaysHideFieldsProperty, value); }
        }

        /// <summary>全選択フラグ</summary>
        public bool IsAllSelected
        {
            // Set by OnSelectedItemsChanged when the selected record count equals the record
            // count, and cleared when the record collection becomes empty.
            get { return (bool)GetValue(IsAllSelectedProperty); }
            set { SetValue(IsAllSelectedProperty, value); }
        }

        /// <summary>項目ヘッダコンテキストメニュー利用可否</summary>
        public bool IsFieldHeaderContextMenuEnabled
        {
            // Read in the Loaded handler and in OnContextMenuOpening; when false, a right-click on
            // a field header shows no header menu.
            get { return (bool)GetValue(IsFieldHeaderContextMenuEnabledProperty); }
            set { SetValue(IsFieldHeaderContextMenuEnabledProperty, value); }
        }

        /// <summary>セル(明細部)コンテキストメニュー</summary>
        public ContextMenu CellContextMenu
        {
            // Shown when a right-click lands inside a record's cell area; a null value shows no
            // menu there.
            get { return (ContextMenu)GetValue(CellContextMenuProperty); }
            set { SetValue(CellContextMenuProperty, value); }
        }
        /// <summary>編集中かどうか</summary>
        /// <remarks>True:編集状態、False:編集中でない</remarks>
        public bool IsEditing
        {
            // Assigning this runs OnIsEditingChanged, which starts or ends edit mode when the
            // value differs from _isEditing.
            get { return (bool)GetValue(IsEditingProperty); }
            set { SetValue(IsEditingProperty, value); }
        }
        /// <summary>選択されているレコード</summary>
        public SelectedRecordCollection SelectedRecords
        {
            // The Loaded handler assigns the grid's own SelectedItems.Records collection here, so
            // adding to SelectedRecords, as OnEditModeStarting does, changes the grid's selection.
            get { return (SelectedRecordCollection)GetValue(SelectedRecordsProperty); }
            set { SetValue(SelectedRecordsProperty, value); }
        }

        /// <summary>
        /// 編集開始/編集終了可否の状態が変更される場合に呼び出されます。
        /// </summary>
        /// <param name="depObj"></param>
        /// <param name="e"></param>
        private static void OnIsEditingChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            // Within this control, StartEditMode and EndEditMode assign _isEditing before
            // IsEditing in their chained assignments, so when they trigger this callback the two
            // already agree and nothing is called again.
            ElvevioDataGrid datagrid = depObj as ElvevioDataGrid;
            if ((bool)e.NewValue)
            {
                // StartEditMode may decline (no selected record or no visible editable field) and
                // set IsEditing back to false.
                if (datagrid._isEditing == false)
                    datagrid.StartEditMode();
            }
            else
            {
                // EndEditMode commits the edit and clears both flags.
                if (datagrid._isEditing == true)
                    datagrid.EndEditMode();
            }
        }
        #endregion

        #region 依存プロパティ
        /// <summary>
        /// Raised by OnColumnVisibilityChanging after a field's Visibility has been toggled,
        /// carrying the field and its old and new Visibility.
        /// </summary>
        public event FieldVisibilityChangedEventHandler FieldVisibilityChanged;
        #endregion

        #region スプレッドヘッダダブルクリックイベント対応
        /// <summary>
        /// Raised from OnPreviewMouseDoubleClick for a left double-click inside a record's cell
        /// area while not editing.
        /// </summary>
        public event MouseButtonEventHandler CellDoubleClick;
        #endregion

        /// <summary>列の表示/非表示の状態を指定します。</summary>
        public bool ColumnVisibility
        {
            get { return (bool)GetValue(ColumnVisibilityProperty); }
            set { SetValue(ColumnVisibilityProperty, value); }
        }

        /// <summary>
        /// 表示／非表示を切り替えた際に呼び出されます。
        /// </summary>
        /// <param name="depObj"></param>
        /// <param name="e"></param>
        private static void OnColumnVisibilityChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            //カラムの表示非表示によって、カラムの文字数の変更を行う。
            ElvevioDataGrid datagrid = depObj as ElvevioDataGrid;
            // Re-runs the load setup: reapplies HiddenFields, which makes every unlisted field
            // visible again, rebuilds the header menu when enabled, and re-applies the sort.
            datagrid.ElvevioDataGrid_Loaded(null, null);
            // Setting the value back to false makes the property act as a pulse: a later
            // assignment of true is again a change and reaches this callback.
            datagrid.SetValue(ColumnVisibilityProperty, false);
        }

        #region メソッド

        /// <summary>ロード時 全選択コマンドの定義とフープ項目の表示設定を行う</summary>
        private void ElvevioDataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // Exposes the grid's selected record collection itself through SelectedRecords for
            // binding.
            SelectedRecords = this.SelectedItems.Records;
            // Ctrl+A passes true to OnChangeAllSelection, which adds every unselected record to
            // the selection.
            this.InputBindings.Add(new KeyBinding(this.ChangeAllSelectionCommand, Key.A, ModifierKeys.Control) { CommandParameter = true });

            // Visibility is applied before the header menu is built, so each menu item's check
            // mark reflects the configured visibility.
            SetFieldsVisibility();

            if (IsFieldHeaderContextMenuEnabled)
            {
                _fieldHeaderContextMenu = CreateFieldHeaderContextMenu();
                // Stays null if CreateFieldHeaderContextMenu found no field layouts.
                this.ContextMenu = _fieldHeaderContextMenu;
            }

            // ここでソートを実施しておく
            this.SortCommand.Execute(null);

            // グリッドのLoadの時はもう要らないので、ロードイベントを削除
            this.Loaded -= ElvevioDataGrid_Loaded;
        }

        /// <summary>コレクションに変更が加えられた場合に処理</summary>
        private void ElvevioDataGrid_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Without this, a header check box bound to IsAllSelected could stay checked after the
            // grid is emptied.
            if (Records.Count == 0)
            {
                IsAllSelected = false;
            }
        }

        /// <summary>
        /// コマンドを初期化する
        /// </summary>
        private void InitializeCommandFunction()
        {
            //コマンド　初期化
            ChangeAllSelectionCommand = new SimpleCommand<object, bool>(x => this.OnChangeAllSelection(x));
            // The parameter is a field name set by OnContextMenuOpening from the clicked header;
            // only fields of the first field layout whose Name matches exactly are auto-sized, and
            // an unknown name does nothing.
            ResizeColumnCommand =
                new SimpleCommand<object, string>(
                    x =>
                    {
                        foreach (var fld in FieldLayouts[0].Fields)
                        {
                            if (x == fld.Name)
                            {
                                fld.PerformAutoSize();
                            }
                        }
                    });
            // Auto-sizes every field of the first field layout; the parameter is ignored.
            ResizeAllColumnsCommand =
                new SimpleCommand<object, object>(
                    x =>
                    {
                        foreach (var fld in FieldLayouts[0].Fields)
                        {
                            fld.PerformAutoSize();
                        }
                    });
            // Toggles the named field's visibility; the header menu supplies field.Name as the
            // parameter.
            ChangeColumnVisibilityCommand = new SimpleCommand<object, string>(x => this.OnColumnVisibilityChanging(x));
            // The parameter is ignored; OnSort re-applies the current sort descriptions.
            SortCommand = new SimpleCommand<object, string>(x => this.OnSort());
        }

        /// <summary>全選択状態が変更された場合</summary>
        private void OnChangeAllSelection(bool isChecked)
        {
            // When true, adds only records not yet selected; ToArray evaluates the filter fully
            // before the selection collection is modified.
            if (isChecked)
            {//選択
                var targets = Records.Where(r => !SelectedItems.Records.Contains(r));
                SelectedItems.Records.AddRange(targets.ToArray());
            }
            else
            {// 未選択
                // When false, clears the whole selection through the grid's own command.
                DataPresenterCommands.ClearAllSelected.Execute(null, this);
            }
        }

        /// <summary>列の表示設定を変更</summary>
        private void OnColumnVisibilityChanging(string columnHeader)
        {
            // Matches on field Name, not on the header label, and searches only the first field
            // layout.
            foreach (var fld in FieldLayouts[0].Fields)
            {// 項目を走査
                if (columnHeader == fld.Name)
                {// 対象項目ならば

                    // Visible becomes Collapsed; any other value, including Hidden, becomes
                    // Visible.
                    Visibility changingBefore = fld.Visibility;
                    Visibility changingAfter =
                        changingBefore == System.Windows.Visibility.Visible ?
                        Visibility.Collapsed :
                        Visibility.Visible;
                    

                    //実際に設定を変更する
                    fld.Visibility = changingAfter;

                    //デリゲートリストにメソッドが追加されていれば呼び出す
                    if(FieldVisibilityChanged != null)
                    {
                        // Handlers receive the field with its old and new Visibility, after the
                        // change has already taken effect.
                        FieldVisibilityChanged(this, new FieldVisibilityChangedEventArgs(fld, changingBefore, changingAfter));
                    }
                }
            }
        }

        /// <summary>
        /// Re-applies the current sort by removing and re-adding the same descriptions in the same
        /// order, so the grid sorts again by its existing primary and secondary keys, for example
        /// after an edit.
        /// </summary>
        private void OnSort()
        {
            // Before the data has produced a field layout there is nothing to sort.
            if(FieldLayouts.Count == 0 ) { return; }

            //現在のソート条件を退避する。現在のソート条件に副次ソートがあり、
            //それが本ソートによって外されてしまうため
            FieldSortDescription[] fieldSortDescriptions =
                new FieldSortDescription[FieldLayouts[0].SortedFields.Count];
                
            // The descriptions are copied out because the collection is cleared next.
            FieldLayouts[0].SortedFields.CopyTo(fieldSortDescriptions, 0);

            FieldLayouts[0].SortedFields.Clear();
            // Re-adding in the saved order keeps the primary key first and the secondary keys
            // after it.
            for (int s = 0; s < fieldSortDescriptions.Length; s++)
            {
                FieldLayouts[0].SortedFields.Add(fieldSortDescriptions[s]);
            }
        }
        /// <summary>
        /// Bound to Ctrl+A in the Loaded handler; a true parameter selects all records and false
        /// clears the selection.
        /// </summary>
        public ICommand ChangeAllSelectionCommand { get; private set; }
        public ICommand ResizeColumnCommand { get; private set; }
        public ICommand ResizeAllColumnsCommand { get; private set; }
        public ICommand ChangeColumnVisibilityCommand { get; private set; }
        /// <summary>
        /// Unlike the other commands this one has a public setter, so a caller can replace it; the
        /// Loaded handler and OnEditModeEnded execute whatever command is set here.
        /// </summary>
        public ICommand SortCommand { get; set; }

        /// <summary>セルの編集開始（endEditコマンドを使用）</summary>
        public void StartEditMode()
        {

            // Edit mode needs at least one selected record and a visible, editable field in the
            // first layout; otherwise both flags are set to false, which also pushes a bound
            // IsEditing back to false.
            if (_isEditing)
            {// 編集中ならば呼び出されても何もしない
                return;
            }

            // 選択行がある場合、セルにイベントを発生
            if (SelectedItems.Records.Count != 0)
            {
                // 表示されていて、編集可能なフィールドがある場合
                if (FieldLayouts[0].Fields.Where(x => x.AllowEditResolved && x.Visibility == Visibility.Visible).Any())
                {
                    // Activeセルが無い場合
                    if (ActiveCell == null)
                    {
                        // 対象のフィールドを取得
                        var target = GetEditTargetField(null, false);
                        // With no active cell, GetEditTargetField(null) returns the visible
                        // editable field with the lowest Index; its cell is taken from the active
                        // record if that record is selected, otherwise from the first selected
                        // record.
                        if (SelectedItems.Records.Contains(ActiveRecord))
                        {// アクティブ行がマルチ選択に入っていれば
                            ActiveCell = ((DataRecord)ActiveRecord).Cells[target];
                        }
                        else
                        {// アクティブ行がなければ
                            ActiveCell = ((DataRecord)SelectedItems.Records[0]).Cells[target];
                        }
                    }


                    // 編集開始実行
                    IsEditing = _isEditing = true;
                    // Both flags are set before the start command runs, because OnEditModeStarting
                    // cancels any edit that begins while IsEditing is false.
                    DataPresenterCommands.StartEditMode.Execute(null, this);
                    return;
                }
            }

            // 対象がなければ、編集不可にする。
            IsEditing = _isEditing = false;
        }

        /// <summary>編集終了</summary>
        public void EndEditMode()
        {
            // The commit command is sent only while editing; the flags are cleared either way, so
            // calling this outside edit mode just resets them.
            if (_isEditing)
            {// 編集モード中ならば

                // データプレゼンターに編集終了を通知
                DataPresenterCommands.EndEditModeAndCommitRecord.Execute(null, this);
            }

            // フラグ未編集状態
            IsEditing = _isEditing = false;
        }

        /// <summary>選択アイテムが変更された場合</summary>
        protected override void OnSelectedItemsChanged(SelectedItemsChangedEventArgs args)
        {
            // 親処理
            base.OnSelectedItemsChanged(args);

            //全選択フラグの変更
            IsAllSelected =
                Records.Count == SelectedItems.Records.Count;
        }

        /// <summary>コンテキストメニューを開く場合の処理</summary>
        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {

            // Cleared first so that a right-click outside both a header and a cell area opens no
            // menu.
            ContextMenu = null;

            //フィールドヘッダ用コンテキストメニューの様式設定			
            LabelPresenter eventTarget = DependencyObjectHelper.GetParentObject<LabelPresenter>((DependencyObject)e.OriginalSource);
            // The header is found by walking up from the element actually clicked.
            if (eventTarget != null && IsFieldHeaderContextMenuEnabled)
            {
                // Built here on demand when the Loaded handler could not build it because no field
                // layout existed yet.
                if (_fieldHeaderContextMenu == null)
                {
                    _fieldHeaderContextMenu = CreateFieldHeaderContextMenu();
                }
                ContextMenu = _fieldHeaderContextMenu;
                // Only the single-column resize item gets the clicked header's field name; the
                // visibility items keep the names assigned when the menu was built.
                foreach (var item in ContextMenu.Items)
                {
                    var menuItem = item as MenuItem;
                    if (menuItem != null && menuItem.Command == ResizeColumnCommand)
                    {
                        menuItem.CommandParameter = eventTarget.Field.Name;
                    }
                }
            }


            //セル用コンテキストメニュー表示設定	
            DataRecordCellArea targetCell = DependencyObjectHelper.GetParentObject<DataRecordCellArea>((DependencyObject)e.OriginalSource);
            // This check runs after the header check, so when both match, the cell menu replaces
            // the header menu.
            if (targetCell != null)
            {
                // When CellContextMenu is null, no menu is shown for cells.
                ContextMenu = CellContextMenu;

                // 選択していないレコードならば、そのレコードのみを選択状態にする。
                if (!(SelectedItems.Records.Contains(targetCell.Record)))
                {
                    // Right-clicking an unselected record replaces the selection with that record,
                    // so the cell menu acts on the clicked row; right-clicking a selected record
                    // keeps a multi-row selection.
                    SelectedItems.Records.Clear();
                    SelectedItems.Records.Add(targetCell.Record);
                }
            }

            // The base runs after ContextMenu has been chosen, so it opens the menu picked here.
            base.OnContextMenuOpening(e);
        }

        /// <summary>並び替えが実行される前に行う処理</summary>
        protected override void OnSorting(SortingEventArgs args)
        {
            //ソートされる前の処理
            base.OnSorting(args);

            // Only records the direction that OnSorted will use for the primary key.
            if (this.FieldLayouts[0].SortedFields.Count != 0)
            {// 主キー項目が存在すれば

                // Clicking a field other than the current primary key starts in ascending order;
                // clicking the same field takes the direction carried by the event's sort
                // description, or ascending when there is none.
                if (this.FieldLayouts[0].SortedFields[0].Field != args.Field)
                {// 主キー項目と違うのであれば(今回初めて昇順ソートをするのであれば)

                    //昇順ソートとして記憶しとく
                    _listSortDirection = ListSortDirection.Ascending;
                }
                else
                {
                    //現在のソート状態を記憶（昇順、降順）
                    _listSortDirection = (args.SortDescription != null) ?
                        args.SortDescription.Direction : ListSortDirection.Ascending;
                }
            }
            else
            {// まだ主キー項目が設定されていないのであれば(初めから降順ソートだと全件が変な順番で検索されてしまうため)
                // 昇順ソートとして記憶しとく
                _listSortDirection = ListSortDirection.Ascending;
            }
        }

        /// <summary>並び替えが行われた場合の処理</summary>
        protected override void OnSorted(SortedEventArgs args)
        {
            // The base handling runs first, and its sort descriptions are then replaced by the
            // ones built below.
            base.OnSorted(args);
            // 並べ替えを行うが、ソートキー毎に２つ入る可能性があり、データグリッドの標準機能では実現で迄ないので
            // 上書きする。
            FieldLayouts[0].SortedFields.Clear(); //一度、並び順をクリアする
            // The clicked field becomes the only primary key, using the direction recorded in
            // OnSorting.
            FieldLayouts[0].SortedFields.Add(new FieldSortDescription { Direction = _listSortDirection, Field = args.Field });
            // Example: with "Code,Date Desc" and a click on Date, the keys become Date (primary),
            // then Code ascending; the Date entry is skipped because it matches the clicked field.
            // A null SubsequentSortKey adds nothing.
            foreach (var sortField in SubsequentSortKey != null ? SubsequentSortKey.Split(',') : new string[0])
            {
                // Name and direction are separated by one space; a leading space in an entry
                // leaves an empty first token.
                var fieldAndDirection = sortField.Split(' ');
                // An entry naming the clicked field is skipped so that the field is not sorted
                // twice.
                if (fieldAndDirection[0] != args.Field.Name)
                {
                    //1フィールドのみ
                    if (fieldAndDirection.Length == 1)
                    {
                        // An entry without a direction sorts ascending.
                        FieldLayouts[0].SortedFields.Add(new FieldSortDescription { FieldName = fieldAndDirection[0], Direction = ListSortDirection.Ascending });
                    }
                    //フィールド＋昇順・降順
                    else
                    {
                        // Only the exact token "Desc" gives descending; any other second token,
                        // such as "desc", sorts ascending.
                        FieldLayouts[0].SortedFields.Add(new FieldSortDescription { FieldName = fieldAndDirection[0], Direction = fieldAndDirection[1] == "Desc" ? ListSortDirection.Descending : ListSortDirection.Ascending });
                    }
                }
            }
        }
        #endregion
        /// <summary>マウスのプレビュー状態(ダウン位置の座標)で処理</summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {

            // Every left press records the cell under the pointer (null outside a cell) and the
            // event timestamp; WaitEditMode compares against these to detect a newer click.
            _clickCell = DependencyObjectHelper.GetParentObject<CellValuePresenter>(e.OriginalSource as DependencyObject);
            _clickTimestamp = e.Timestamp;

            // Ctrl and Shift clicks are left to extend the selection, and ClickCount 1 excludes
            // the second press of a double-click, so neither starts editing.
            if ((Keyboard.Modifiers & ModifierKeys.Control) != ModifierKeys.Control && (Keyboard.Modifiers & ModifierKeys.Shift) != ModifierKeys.Shift && _isEditing == false && e.ClickCount == 1)
            {
                // shiftもctrlも押していない、編集中でない且つ1クリックであるならば
                // そのセルが選択中で、選択している行がそのセルのみ、かつそのセルの項目が編集可能なら編集モード開始を予約する。
                if (_clickCell != null && _clickCell.Record.IsSelected && SelectedItems.Records.Count == 1 && _clickCell.Field.AllowEditResolved)
                {
                    // The clicked record must already be the only selected one, so a first click
                    // selects the row and a later single click on an editable cell schedules
                    // editing; WaitEditMode runs asynchronously off the UI thread.
                    new ElvevioDataGrid.CellClickCallback(WaitEditMode).BeginInvoke(_clickCell, _clickTimestamp, null, null);
                }
            }
            // The base press handling always runs, whether or not editing was scheduled.
            base.OnPreviewMouseLeftButtonDown(e);
        }

        #region スプレッドヘッダダブルクリックイベント対応
        /// <summary>マウスのダブルクリック時の処理(セル上ならばセルダブルクリックイベントを通知)</summary>
        protected override void OnPreviewMouseDoubleClick(MouseButtonEventArgs e)
        {
            // Fires only for the left button, outside edit mode, with at least one subscriber, and
            // when the double-click lands inside a record's cell area.
            if (e.ChangedButton == MouseButton.Left && _isEditing == false && CellDoubleClick != null
                && DependencyObjectHelper.GetParentObject<DataRecordCellArea>(e.OriginalSource as DependencyObject) != null)
            {
                // The grid's own double-click handling still runs afterwards through the base
                // call.
                CellDoubleClick(this, e);
            }
            base.OnPreviewMouseDoubleClick(e);
        }
        #endregion

        #region キーハンドリング

        /// <summary>プレビュー中にキーボードが押下された場合の処理</summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Outside edit mode any key press clears the active cell, so a later StartEditMode
            // (for example from F2) picks the first visible editable field rather than a stale
            // cell.
            if (_isEditing == false && ActiveCell != null)
            {
                ActiveCell = null;
            }
            // keyで分岐して、対象の処理を呼ぶ
            switch (e.Key)
            {
                // Escape cancels the data item's edit when editing; the key then continues to the
                // base handler.
                case Key.Escape:
                    OnEscapeKeyDown(e);
                    break;
                // F2 starts editing only when exactly one record is selected.
                case Key.F2:
                    //編集対象が1行でなければ何もしない（複数行にまたがって編集周りの流用は極めて複雑になる）
                    if (SelectedItems.Records.Count != 1)
                    {
                        // Returning here skips the base handler and leaves the key unhandled.
                        return;
                    }

                    //編集開始
                    StartEditMode();

                    // Ctrl+F2 also starts editing but returns before the base handler, leaving the
                    // key unhandled.
                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        return;
                    }
                    // Plain F2 is marked handled so the grid does not process it again.
                    e.Handled = true;
                    break;
                // Enter commits the edit; it is marked handled only when editing was in progress.
                case Key.Return:
                    OnEnterKeyDown(e);
                    break;
                // Tab moves between editable cells while editing and moves focus otherwise.
                case Key.Tab:
                    OnTabKeyDown(e);
                    break;
                // Left, Up, Right and Down share one handler, which treats the horizontal and
                // vertical keys differently.
                case Key.Left:
                case Key.Up:
                case Key.Right:
                case Key.Down:
                    OnArrowKeyDown(e);
                    break;
                default:
                    break;
            }
            // Runs for every key except the F2 early returns above.
            base.OnPreviewKeyDown(e);
        }

        /// <summary>セルの編集開始時にイベントを処理</summary>
        protected override void OnEditModeStarting(EditModeStartingEventArgs args)
        {
            // IsEditing is false when edit mode starts without StartEditMode, for example when
            // SelectedRecords is changed directly from outside.
            if (!IsEditing)
            {// context_updateのボタンなどでSelectedRecordsを直接書き換えた場合にこの分岐に入る。
                // SelectedRecords is the grid's own selection collection, so this keeps the active
                // cell's record selected.
                SelectedRecords.Add((Record)ActiveCell.Record);
                // Cancelling means an editor opens only through StartEditMode, which sets the
                // flags first.
                args.Cancel = true;
                // The data item is not told to begin editing for a cancelled start.
                return;
            }

            //親処理
            base.OnEditModeStarting(args);
            //編集モードを設定...IsEditingがセットされるとBehaviorからCommandが実行され編集開始になる
            IsEditing = _isEditing = true;

            // 子要素への編集通知
            var editor = args.Cell.Record.DataItem as IEditableObject;
            // Only data items implementing IEditableObject are told about the edit; others are
            // edited without BeginEdit.
            if (editor != null)
            {
                // Pairs with CancelEdit in OnEditModeEnding and EndEdit in OnEditModeEnded.
                editor.BeginEdit();
            }

            // The edited record is kept in the selection.
            SelectedItems.Records.Add(args.Cell.Record);
        }

        /// <summary>セルの編集終了時にBehaviorからEndEditCommikrecord()コマンド実行により当メソッドが実行される</summary>
        protected override void OnEditModeEnding(EditModeEndingEventArgs args)
        {
            //参考.マルチ選択では、入力内容が同様であるとForeGroundが変化しないため、フォーカス取得で
            //背景色の変更を促す
            ((UIElement)this).Focus();

            //親処理
            base.OnEditModeEnding(args);

            //編集モードを終了
            IsEditing = _isEditing = false;

            // On cancellation the data item is told to roll back through CancelEdit.
            if (args.Cancel)
            {
                // 子供に編集キャンセル通知
                var editor = args.Cell.Record.DataItem as IEditableObject;
                if (editor != null)
                {
                    // Restores the data item's values from before BeginEdit in OnEditModeStarting.
                    editor.CancelEdit();
                }
                // Cancel is cleared after the rollback, so the ending proceeds instead of keeping
                // the editor open.
                args.Cancel = false;
            }
        }

        /// <summary>セルの編集開始終了時にイベントを処理</summary>
        protected override void OnEditModeEnded(EditModeEndedEventArgs args)
        {
            //親
            base.OnEditModeEnded(args);

            // 更新をした場合、ソート
            var editor = args.Cell.Record.DataItem as IEditableObject;
            // Data items implementing IEditableObject are told to commit the edit.
            if (editor != null)
            {
                // Completes the edit begun in OnEditModeStarting.
                editor.EndEdit();
            }
            // Re-applies the current sort so the edited record moves to its sorted position.
            SortCommand.Execute(null);
        }

        #endregion

        #region プライベートメソッド
        /// <summary>表示項目の設定</summary>
        private void SetFieldsVisibility()
        {
            // No field layout exists before data has been bound.
            if (FieldLayouts.Count == 0) { return; }

            // 表示設定処理
            System.Action<Field> visibilityChanged;
            // 非表示項目が設定されている場合
            if (HiddenFields != null)
            {
                // Names are matched exactly against field Name; "A, B" yields " B", which matches
                // no field named "B".
                string[] hideTheseColumns = HiddenFields.Split(',');
                visibilityChanged = (c) =>
                {
                    // Fields not listed are set to Visible, undoing any earlier hiding done from
                    // the header menu.
                    c.Visibility = hideTheseColumns.Contains(c.Name) ? Visibility.Collapsed : Visibility.Visible;
                };
            }
            else
            {// 非表示項目が設定されていない場合
                // With no HiddenFields, every field is made visible.
                visibilityChanged = (c) =>
                {
                    // Only the first field layout is visited below.
                    c.Visibility = Visibility.Visible;
                };
            }

            // フィールド分、実行
            foreach (var field in FieldLayouts[0].Fields)
            {
                // Applies the chosen rule to each field of the first layout.
                visibilityChanged(field);

            }
        }


        /// <summary>フィールドヘッダコンテキストメニューを準備</summary>
        private ContextMenu CreateFieldHeaderContextMenu()
        {
            // Returning null leaves ContextMenu null in the Loaded handler, and
            // OnContextMenuOpening builds the menu again when a header is clicked.
            if (FieldLayouts.Count == 0) { return null; }

            // Layout: two resize items, a separator, then one checkable visibility item per field.
            ContextMenu contextMenu = new ContextMenu();

            //列のサイズを自動的に変更
            MenuItem l_MenuItemAutoResize = new MenuItem();
            // The underscore in the header text marks the item's access key.
            l_MenuItemAutoResize.Header = "列のサイズを自動的に変更する(_S)";
            // Its command parameter is filled in by OnContextMenuOpening with the clicked header's
            // field name.
            l_MenuItemAutoResize.Command = ResizeColumnCommand;
            contextMenu.Items.Add(l_MenuItemAutoResize);

            //すべての列のサイズを自動的に変更
            MenuItem l_MenuItemAutoResizeAll = new MenuItem();
            l_MenuItemAutoResizeAll.Header = "すべての列のサイズを自動的に変更する(_A)";
            // No command parameter is needed; every field of the first layout is resized.
            l_MenuItemAutoResizeAll.Command = ResizeAllColumnsCommand;
            contextMenu.Items.Add(l_MenuItemAutoResizeAll);

            //セパレータ
            contextMenu.Items.Add(new Separator());

            //画面の列に対して表示切替メニューを追加
            string[] alwaysShowColumns = AlwaysShowFields == null ? new string[] { } : AlwaysShowFields.Split(',');
            // A null list means no field is excluded; the same rule applies to AlwaysShowFields.
            string[] alwaysHideColumns = AlwaysHideFields == null ? new string[] { } : AlwaysHideFields.Split(',');
            // One item per field of the first layout, in field collection order.
            foreach (var field in FieldLayouts[0].Fields)
            {
                //強制非表示項目は一覧に表示しない
                if (alwaysHideColumns.Contains(field.Name)) { continue; }

                MenuItem menuItem = new MenuItem();
                menuItem.Header = field.Label.ToString();
                // Items for primary fields are disabled, so primary fields cannot be hidden from
                // the menu.
                menuItem.IsEnabled = !field.IsPrimary; // 主キーならばOFFにしない
                //強制表示項目は切り替えできないので、編集不可
                if (menuItem.IsEnabled)
                {
                    // Fields in AlwaysShowFields are also disabled; the check is skipped when the
                    // item is already disabled.
                    menuItem.IsEnabled = !alwaysShowColumns.Contains(field.Name);
                }
                // IsCheckable lets the menu item flip its own check mark when clicked.
                menuItem.IsCheckable = true;
                // Set once when the menu is built; the menu is cached in _fieldHeaderContextMenu,
                // so later check marks come only from clicks on the items.
                menuItem.IsChecked = field.Visibility == Visibility.Visible ? true : false;
                // Clicking runs OnColumnVisibilityChanging for this field's name.
                menuItem.Command = ChangeColumnVisibilityCommand;
                // The field Name, not the label, identifies the field to toggle.
                menuItem.CommandParameter = field.Name;

                // Fields excluded by AlwaysHideFields never reach this point.
                contextMenu.Items.Add(menuItem);
            }
            // Assigned to _fieldHeaderContextMenu by the caller and reused for later header
            // right-clicks.
            return contextMenu;
        }

        /// <summary>
        /// One signature serves both the asynchronous WaitEditMode call and the dispatcher call to
        /// StartEditMode(cell, timestamp).
        /// </summary>
        private delegate void CellClickCallback(CellValuePresenter cell, int timestamp);
        //クリックされてからしばらくにして
        //変化していなければ、編集モードにする
        private void WaitEditMode(CellValuePresenter cell, int timestamp)
        {

            // Runs on a worker thread, so the 500 ms wait does not block the UI.
            Thread.Sleep(500);

            // A double-click or any later press overwrites _clickCell and _clickTimestamp, so a
            // stale wait finds a mismatch and does nothing.
            if (cell == _clickCell && timestamp == _clickTimestamp)
            {
                // Invoke runs StartEditMode on the cell's UI thread and blocks this worker until
                // it finishes.
                cell.Dispatcher.Invoke(new CellClickCallback(StartEditMode), new object[] { cell, timestamp });
            }
        }

        private void StartEditMode(CellValuePresenter cell, int timestamp)
        {

            // The conditions are checked again on the UI thread, because the click or selection
            // may have changed during the wait.
            if (cell == _clickCell && timestamp == _clickTimestamp && cell.Record.IsSelected && SelectedItems.Records.Count == 1 && cell.Field.AllowEditResolved)
            {
                // Setting the active cell to the clicked field makes StartEditMode edit that cell
                // instead of picking the first editable field.
                ActiveCell = cell.Record.Cells[cell.Field];
                // The parameterless overload checks for a selection and an editable field, then
                // sets both flags and starts editing.
                StartEditMode();
            }
        }

        /// <summary>ESCキーが押下された場合</summary>
        private void OnEscapeKeyDown(KeyEventArgs e)
        {
            //編集モードでない場合は編集終了処理を行わない
            if (!_isEditing)
                return;

            //マルチ選択背景変更用　フォーカス取得
            ((UIElement)this).Focus();

            //親のActiveRecordではなく、selectedRecordsを参照する。
            var editor = this.ActiveCell.Record.DataItem as IEditableObject;
            // Only a data item implementing IEditableObject is rolled back; the active cell's
            // record is assumed to exist while editing.
            if (editor != null)
            {
                // The key is not marked handled, so the base handler then processes Escape too.
                editor.CancelEdit();
            }
        }

        /// <summary>Returnキーが押下された場合</summary>
        private void OnEnterKeyDown(KeyEventArgs e)
        {
            // Enter outside edit mode stays unhandled and reaches the grid's default handling.
            e.Handled = _isEditing;
            // Commits the edit if one is in progress; the flags are cleared either way.
            EndEditMode();
        }

        /// <summary>Tabキーが押下された場合</summary>
        private void OnTabKeyDown(KeyEventArgs e)
        {
            // Ctrl+Tab is left entirely to the default handling.
            if ((e.KeyboardDevice.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                return;

            // forward is true when Shift is held; it selects the Previous focus direction and is
            // passed as the previous argument of GetEditTargetField and GetEditTargetRecord.
            bool forward = (e.KeyboardDevice.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;
            // The request is used when Tab moves focus instead of moving between cells.
            TraversalRequest traversalRequest = new TraversalRequest(forward ? FocusNavigationDirection.Previous : FocusNavigationDirection.Next);
            // While editing, Tab commits the current cell, moves to the next or previous editable
            // cell (possibly on another row) and starts editing there.
            if (_isEditing)
            {// 編集モード中ならば、終了して次のセルに移動して編集開始する
                EndEditMode();

                // バグ対応：仮想化により、常に現在のアクティブセルが含まれるとは限らないのでNull回避
                if (ActiveCell == null)
                {
                    //ActiveCellが可視領域外にあるときここに迷い込む。
                    //他の列を表示する設定を行い→可視領域外のセルに移動し→そこでタブを押すと発生する。
                    //移動する先が存在しないので、MoveFocusしちゃう
                    MoveFocus(System.Windows.Input.Keyboard.FocusedElement, traversalRequest);
                    // Marking Tab handled prevents the grid from applying its own Tab navigation
                    // as well.
                    e.Handled = true;
                    // No cell move is attempted when there is no active cell.
                    return;
                }

                // 現在の位置
                var activeRecodeIndex = Records.IndexOf(ActiveRecord);

                // 移動先カラムを取得して、アクティブ項目に設定する
                var nextField = GetEditTargetField(ActiveCell.Field, forward);
                // 対応レコードを取得する
                var nextRecord = GetEditTargetRecord(nextField, forward);

                // 移動先セルをアクティブセルに登録
                ActiveCell = ((DataRecord)nextRecord).Cells[nextField];

                //選択項目の移動
                BringCellIntoView(ActiveCell);

                // 次のセルを編集状態にする。
                StartEditMode();
                // The new cell is already active and in edit mode, so Tab is consumed.
                e.Handled = true;
                // Skips the focus move used outside edit mode.
                return;
            }

            // 編集モード中でなければ、普通にフォーカスを当てて終了
            MoveFocus(System.Windows.Input.Keyboard.FocusedElement, traversalRequest);
            // Outside edit mode Tab only moves keyboard focus, in the direction chosen above.
            e.Handled = true;
        }

        /// <summary>上下左右キーが押下された場合</summary>
        private void OnArrowKeyDown(KeyEventArgs e)
        {
            // Outside edit mode Left and Right are consumed and do nothing; while editing they
            // pass through to the editor. Up and Down outside edit mode fall through to the grid's
            // default handling.
            if (e.Key == Key.Left || e.Key == Key.Right)
            {
                //標準処理が上下キーの処理を勝手にやってしまうのを防止するために、編集中のみ勝手な動作が行われるようにする。
                e.Handled = _isEditing == false;
            }
            else if (_isEditing)
            {
                //一番上の行にいたら終了　そうでなければ、移動
                if (e.Key == Key.Up)
                {
                    // On the first record Up is consumed and editing continues in place.
                    if (Records.IndexOf(ActiveRecord) == 0)
                    {
                        //移動せずに、終わる
                        e.Handled = true;
                        return;
                    }
                    EndEditMode();
                    // Moves the active cell one row up in the same field after committing.
                    DataPresenterCommands.CellAbove.Execute(null, this);
                }
                //一番下の行にいたら終了　そうでなければ、移動
                else
                {
                    // On the last record Down is consumed and editing continues in place.
                    if (Records.IndexOf(ActiveRecord) == Records.Count - 1)
                    {
                        e.Handled = true;
                        return;
                    }
                    EndEditMode();
                    // Moves the active cell one row down in the same field after committing.
                    DataPresenterCommands.CellBelow.Execute(null, this);
                }
                //入力状態を解除して、下に移動して、その下で入力状態
                StartEditMode();
                // The new cell is in edit mode, so the key is consumed.
                e.Handled = true;
            }
        }

        /// <summary>編集対象のフィールドを取得</summary>
        /// <param name="field">現在のフィールド</param>
        /// <param name="previous">前のフィールド項目の取得かどうか</param>
        /// <returns>編集対象のフィールド</returns>
        private Field GetEditTargetField(Field field, bool previous)
        {
            // Requires at least one visible, editable field in the first layout; the result is
            // picked from that list sorted by Index.
            List<Field> targetFields = new List<Field>();

            //編集対象となる項目(かつ 表示されている項目)をリスト化する
            foreach (var fld in FieldLayouts[0].Fields)
            {
                // Hidden or read-only fields are skipped, so navigation never lands on them.
                if (fld.Visibility == Visibility.Visible
                    && fld.AllowEditResolved)
                {
                    // Collected in field collection order and sorted by Index next.
                    targetFields.Add(fld);
                }
            }

            //indexでソートする
            targetFields.Sort((x, y) => x.Index - y.Index);

            // インデックスを取得
            var targetIndex = targetFields.IndexOf(field);

            // 項目に無ければ、無条件で最初の項目へ
            if (targetIndex == -1)
            {
                // A null field, or one not in the list, gives the first editable field;
                // StartEditMode relies on this by passing null.
                return targetFields[0];
            }
            // 前の項目を探しているなら
            if (previous)
            {
                // Example with editable field indexes 1, 3 and 5: from 3 the previous field is 1,
                // and from 1 it wraps to 5.
                if (targetIndex != 0)
                {
                    // Steps back one editable field in Index order.
                    return targetFields[targetIndex - 1];
                }
                else
                {
                    // Wraps from the first editable field to the last.
                    return targetFields[targetFields.Count - 1];
                }
            }
            else
            {// 次の項目を探すならば
                // Example with editable field indexes 1, 3 and 5: from 3 the next field is 5, and
                // from 5 it wraps to 1.
                if (targetIndex != targetFields.Count - 1)
                {

                    // Steps forward one editable field in Index order.
                    return targetFields[targetIndex + 1];
                }
                else
                {
                    // Wraps from the last editable field to the first.
                    return targetFields[0];
                }
            }
        }

        /// <summary>
        /// 編集対象のレコードを取得
        /// </summary>
        /// <param name="targetField">移動先のフィールド</param>
        /// <param name="previous">前へ移動か</param>
        /// <returns></returns>
        private Record GetEditTargetRecord(Field targetField, bool previous)
        {
            // Uses the active record's position in Records; the caller guarantees an active cell.
            var currentRecordIndex = Records.IndexOf(ActiveRecord);

            // A change of row is detected by comparing field Index values: a move that wraps
            // around the field order also moves to another record.
            if (previous)
            {// 前へ戻る処理

                // Example: moving back from index 3 to 1 stays on the same record; moving back
                // from 1 to 5 wrapped, so it goes to the previous record.
                if (ActiveCell.Field.Index > targetField.Index)
                {// 移動元より、移動先が先であれば、同レコード
                    // The move stayed within the current row.
                    return ActiveRecord;
                }
                else
                {// 移動元より、移動先が先でなければ、前のレコードへ

                    // From the first record a backward wrap goes to the last record.
                    if (currentRecordIndex == 0)
                    {// 先頭ならば、末尾へ
                        // Wraps from the first record to the last.
                        return Records[Records.Count - 1];
                    }
                    else
                    {// 先頭でなければ、現在のレコード番号-1の番号を登録する
                        // Goes one record up.
                        return Records[currentRecordIndex - 1];
                    }
                }
            }
            else
            {// 次へ行く処理 移動元が移動先から見て前であれば、同じ行に留まる。そうでなければ、次の行へ

                // Example: moving forward from index 3 to 5 stays on the same record; moving from
                // 5 to 1 wrapped, so it goes to the next record.
                if (ActiveCell.Field.Index < targetField.Index)
                {
                    // 移動元が移動先から見て前であれば、同じ行に留まる
                    return ActiveRecord;
                }
                else
                {// 次の行へ
                    // From the last record a forward wrap returns to the first record.
                    if (currentRecordIndex != Records.Count - 1)
                    {// 末尾でなければ、次へ
                        // Goes one record down.
                        return Records[currentRecordIndex + 1];
                    }
                    else
                    {// 末尾ならば、最初へ
                        // Wraps from the last record to the first.
                        return Records[0];
                    }
                }
            }
        }

        /// <summary>
        /// 任意のタイミングでのフォーカスの受渡を行う
        /// </summary>
        private static void MoveFocus(IInputElement element, TraversalRequest request)
        {

            // エレメントが、フレームワークエレメントならば
            if (element is FrameworkElement)
            {

                // フレームワークエレメントでフォーカスを受渡す
                ((FrameworkElement)element).MoveFocus(request);

                // A FrameworkElement has moved focus, so the content-element case is skipped.
                return;
            }

            // Any other element type, or a null focused element, leaves focus where it is.
            if (element is FrameworkContentElement)
            {
                // フレームワークコンテンツでフォーカスを受渡す
                ((FrameworkContentElement)element).MoveFocus(request);
            }
        }

        #endregion プライベートメソッド
    }
}
