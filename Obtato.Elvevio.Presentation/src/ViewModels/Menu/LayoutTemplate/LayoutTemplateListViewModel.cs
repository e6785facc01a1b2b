/*
 * Backs the form-list screen: it gathers layout templates from three repository queries, wraps
 * each in a LayoutTemplateViewModel sorted by SerialID, and exposes the commands the grid binds to
 * for opening, exporting, importing, deleting and showing a form's internal number. Every action
 * on a single form reads the model from the first DataRecord in SelectedRecords. New-style layouts
 * open in a FormEditViewModel workspace and old-style ones in an external program. Export writes
 * the layout and its images to a temp folder, indexes them and zips that folder into the chosen
 * file. Deletion and refresh travel as mediator messages that this class also subscribes to, so
 * its own list updates the same way other listeners do.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using Infragistics.Windows.DataPresenter;
using Unity;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Data;
using Obtato.Elvevio.Data.DataAccess.Parser;
using Obtato.Elvevio.Data.DataManagement;
using Obtato.Elvevio.Data.ServiceAgent;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Helpers;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Dialog;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.Properties;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;
using Obtato.Elvevio.Presentation.ViewModels.Arguments;
using Resources = Obtato.Elvevio.Presentation.Properties.Resources;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit;
using Application = System.Windows.Forms.Application;
using FormTypeHelper = Obtato.Elvevio.Domain.Helpers.FormTypeHelper;

namespace Obtato.Elvevio.Presentation.ViewModels.Menu.LayoutTemplate
{

    /// <summary>
    /// 帳票一覧を管理するViewModelです。
    /// </summary>
    public class LayoutTemplateListViewModel : ChildViewModelBase
    {
        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LayoutTemplateListViewModel()
        {
            // InitializeUISetting runs first so IsChecked and HanbaiGrade already hold their
            // values when the first load calls InitializeLayoutList and InitializeHiddenColumns.
            InitializeUISetting();
            InitializeCommandFunction();

            // 削除メッセージの購読の開始
            Mediator.Instance.RegisterHandler<List<HanbaiLayoutTemplateInfo>>(
                "RemoveLayoutMessage", RemoveLayoutViewModel);
            // Both handlers are registered on this instance, so a "RemoveLayoutMessage" sent by
            // this class's own delete command also comes back here and removes the rows from
            // LayoutList.
            Mediator.Instance.RegisterHandler<object>("RefreshLayoutMessage", RefreshLayoutViewModel);
        }
        /// <summary>
        /// コマンドの初期化
        /// </summary>
        private void InitializeCommandFunction()
        {
            // Loadedコマンド
            LoadedCommand = new SimpleCommand<object, EventToCommandArgs>(x => OnLoaded(x));
            // FieldVisibilityChangedコマンド
            FieldVisibilityChangedCommand = new SimpleCommand<object, EventToCommandArgs>(x => FieldVisibilityChanged(x));
            // EditModeEndingコマンド
            EditModeEndingCommand = new SimpleCommand<object, EventToCommandArgs>(x => EditModeEnding(x));
            // BeginEditコマンド
            BeginEditCommand = new SimpleCommand<object, object>(x => { IsEditing = true; });
            // OpenLayoutコマンド
            OpenLayoutCommand = new SimpleCommand<object, EventToCommandArgs>(x => OpenLayout(x));
            // ExportLayoutコマンド
            ExportLayoutCommand = new SimpleCommand<object, object>(x => LayoutExportPopup());
            // ImportLayoutコマンド
            ImportLayoutCommand = new SimpleCommand<object, object>(x => LayoutImportPopup());
            // CheckBoxCommandコマンド
            CheckBoxCommand = new SimpleCommand<object, object>(x => RefreshLayoutViewModel(x));
            // InnerNumberReferenceコマンド
            InnerNumberReferenceCommand = new SimpleCommand<object, object>(x => InnerNumberReference());
            // リスト再表示コマンド
            RefleshListCommand = new SimpleCommand<object, object>(x => RefreshLayoutViewModel(x));
            // 削除コマンド
            RemoveLayoutCommand = new SimpleCommand<object, object>(x =>
            {
                // Deletion needs at least one selected row; with none, the command does nothing.
                if (SelectedRecords == null || SelectedRecords.Count < 1)
                    return;
                // Only new-layouter items are deletable, and only when the item is also a user
                // form (next check); the first selected record alone decides both conditions for
                // the whole selection.
                if (!((LayoutTemplateViewModel)((DataRecord)SelectedRecords[0]).DataItem).Model.IsNewLayouter) return;
                if (((LayoutTemplateViewModel)((DataRecord)SelectedRecords[0]).DataItem).Model.IsUserForm)
                {
                    // Nothing is deleted unless the user answers Yes to the confirmation; any
                    // other answer leaves both the data and the list untouched.
                    if (UnitySingleton.Container.Resolve<IDialogService>()
                        .Show(Resources.MessageM003, MessageBoxButton.YesNo, MessageBoxImage.Question)
                        == MessageBoxResult.Yes)
                    {
                        // The list gathers the model of every selected row and becomes the payload
                        // of the removal message, whose handler matches rows by reference against
                        // these same model instances.
                        var list = new List<HanbaiLayoutTemplateInfo>();
                        foreach (DataRecord record in SelectedRecords)
                        {
                            list.Add(((LayoutTemplateViewModel)record.DataItem).Model);
                        }
                        // The message is sent only when RemoveLayoutList reports success, so the
                        // grid drops rows only after the SDK call has gone through.
                        if (RemoveLayoutList(list))
                            Mediator.Instance.NotifyColleagues("RemoveLayoutMessage", list);
                    }
                };
            });
        }
        #endregion

        #region Commands

        /// <summary>
        /// Loadedコマンド
        /// </summary>
        public ICommand LoadedCommand { get; private set; }
        /// <summary>
        /// FieldVisibilityChangedコマンド
        /// </summary>
        public ICommand FieldVisibilityChangedCommand { get; private set; }
        /// <summary>
        /// EditModeEndingコマンド
        /// </summary>
        public ICommand EditModeEndingCommand { get; private set; }
        /// <summary>
        /// BeginEditコマンド
        /// </summary>
        public ICommand BeginEditCommand { get; private set; }
        /// <summary>
        /// 削除の実行コマンド
        /// </summary>
        public ICommand RemoveLayoutCommand { get; private set; }
        /// <summary>
        /// 帳票の開くコマンド
        /// </summary>
        public ICommand OpenLayoutCommand { get; private set; }
        /// <summary>
        /// 帳票のエクスポート
        /// </summary>
        public ICommand ExportLayoutCommand { get; private set; }
        /// <summary>
        /// 帳票のインポート
        /// </summary>
        public ICommand ImportLayoutCommand { get; private set; }
        /// <summary>
        /// CheckBoxのCommand
        /// </summary>
        public ICommand CheckBoxCommand { get; private set; }
        /// <summary>
        /// 内部番号照会コマンド
        /// </summary>
        public ICommand InnerNumberReferenceCommand { get; private set; }
        /// <summary>
        /// リストを再表示するコマンド
        /// </summary>
        public ICommand RefleshListCommand { get; private set; }

        #endregion

        #region Properties
        /// <summary>
        /// Debugログを出力するかどうか
        /// </summary>
        public bool IsDebug { get { return _isDebug; } }
        /// <summary>
        /// 販売グレード
        /// </summary>
        public HanbaiGrade HanbaiGrade
        {
            // Plain field access with no change notification; the value is set once in
            // InitializeUISetting and later read by the list and hidden-column logic.
            get { return _hanbaiGrade; }
            set { _hanbaiGrade = value; }
        }

        /// <summary>
        /// 一覧表示用のデータリスト
        /// </summary>
        public ObservableCollection<LayoutTemplateViewModel> LayoutList
        {
            get { return _layoutList; }
            set
            {
                // Notification fires only for a different collection instance; adding to or
                // clearing the current collection does not go through this setter.
                if (_layoutList != value)
                {
                    _layoutList = value;
                    NotifyPropertyChanged(_layoutListChangedEventArgs);
                }
            }
        }
        /// <summary>
        /// 選択されているレコード
        /// </summary>
        public SelectedRecordCollection SelectedRecords
        {
            get { return _selectedRecords; }
            set
            {
                // The grid pushes its current selection through this setter, and every single-form
                // action reads index 0 of what it stores.
                if (_selectedRecords != value)
                {
                    _selectedRecords = value;
                    NotifyPropertyChanged(_selectedRecordsChangeArgs);
                }
            }
        }
        /// <summary>
        /// 非表示項目
        /// </summary>
        public string HiddenFields
        {
            get { return _hiddenFields; }
            set
            {
                // Holds a comma-separated list of grid field names, such as "SerialID,Layouter",
                // written by InitializeHiddenColumns.
                if (_hiddenFields != value)
                {
                    _hiddenFields = value;
                    NotifyPropertyChanged(_hiddenFieldsChangeArgs);
                }
            }
        }
        /// <summary>
        /// 編集中状態
        /// </summary>
        public bool IsEditing
        {
            get { return _isEditing; }
            set
            {
                if (_isEditing != value)
                {
                    _isEditing = value;
                    NotifyPropertyChanged(_isEditingChangeArgs);
                }
            }
        }

        /// <summary>
        /// ソートを更新
        /// </summary>
        public bool IsReSort
        {
            // Works as a one-shot pulse: a true value is visible only while PropertyChanged is
            // being raised.
            get { return _isReSort; }
            set
            {
                // The value is raised and then reset to false, so setting true twice in a row
                // still fires each time and later reads return false; listeners must react during
                // the notification.
                _isReSort = value;
                NotifyPropertyChanged(_isReSortChangedEventArgs);
                _isReSort = false;
            }
        }

        /// <summary>
        /// 列を更新
        /// </summary>
        public bool IsRemoveColumn
        {
            get { return _isRemoveColumn; }
            set
            {
                // Same pulse pattern as IsReSort: true is only observable inside the change
                // notification, after which the field is reset to false.
                _isRemoveColumn = value;
                NotifyPropertyChanged(_isRemoveColumnEventArgs);
                _isRemoveColumn = false;
            }
        }

        /// <summary>
        /// 旧、帳票を表示するかの判定
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // Raises PropertyChanged on every set, even when the value is unchanged; the list
                // itself is reloaded only by a refresh, for example through CheckBoxCommand.
                _isChecked = value;
                NotifyPropertyChanged(_isCheckedChangedEventArgs);
            }
        }
        #endregion

        #region 削除メッセージ
        /// <summary>
        /// 帳票をリストから削除する
        /// </summary>
        /// <param name="list"></param>
        private void RemoveLayoutViewModel(List<HanbaiLayoutTemplateInfo> list)
        {
            // Each message entry is matched against every row, and all rows whose model is that
            // same object are removed.
            foreach (HanbaiLayoutTemplateInfo layout in list)
            {
                // ReferenceEquals means a model that is equal in content but a different instance
                // is not removed; ToList takes a snapshot so LayoutList can be changed inside the
                // loop.
                foreach (var p in LayoutList.Where(p => ReferenceEquals(p.Model, layout)).ToList())
                {
                    LayoutList.Remove(p);
                }
            }
        }
        
        /// <summary>
        /// リストを再表示する
        /// </summary>
        /// <param name="args"></param>
        private void RefreshLayoutViewModel(object args)
        {
            // Reloads all data from the repositories and then pulses IsReSort so the view sorts
            // again after the collection is replaced.
            InitializeLayoutList();
            IsReSort = true;
        }
        #endregion

        #region ユーザーインターフェースの初期化設定
        /// <summary>
        /// ユーザーインターフェースの初期化設定を行います。
        /// </summary>
        private void InitializeUISetting()
        {
            // Starts checked, so old-format forms are included by default whenever the grade is
            // not Connect00.
            IsChecked = true;
            var sDKManager = UnitySingleton.Container.Resolve<IHanbaiSDKManager>();
            // The grade is read once here; later changes in the SDK are not seen until a new
            // instance is created.
            HanbaiGrade = sDKManager.SDKGetGrade();
        }
        #endregion
        #region イベント応答

        /// <summary>
        /// 画面ロード時のイベント応答メソッドです。
        /// </summary>
        /// <param name="args"></param>
        private void OnLoaded(EventToCommandArgs args)
        {
            // A screen that has already loaded ignores later Loaded events, so switching back to
            // it does not reload the list.
            if (IsLoaded)
            {
                return;
            }
            try
            {
                // The list is filled before OnWindowLoaded; an exception thrown by
                // InitializeLayoutList propagates to the caller and OnWindowLoaded is then
                // skipped.
                InitializeLayoutList();
                OnWindowLoaded();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 列の表示状態が変わった時のイベント応答メソッドです。
        /// </summary>
        /// <param name="args"></param>
        private static void FieldVisibilityChanged(EventToCommandArgs args)
        {
        }

        /// <summary>
        /// 編集モード終了時のイベント応答メソッドです。
        /// </summary>
        /// <param name="args"></param>
        private static void EditModeEnding(EventToCommandArgs args)
        {
        }

        #endregion
        #region リストの初期化
        /// <summary>
        /// リストを初期化します。
        /// </summary>
        private void InitializeLayoutList()
        {
            // Rebuilds the grid's rows from three sources in the order new templates, old-format
            // forms, user forms, then replaces LayoutList with a copy sorted by SerialID.
            Logger.Info("帳票一覧リストを初期化します。");
            // The existing collection is emptied first, so a failure further down leaves the grid
            // with no rows.
            LayoutList.Clear();
            // Hidden columns are recalculated on every reload because they depend on the current
            // IsChecked value.
            InitializeHiddenColumns();
            var result = new ObservableCollection<LayoutTemplateViewModel>();
            var dataAccess = UnitySingleton.Container.Resolve<IHanbaiLayoutTemplateInfoRepository>();
            var hanbaiLayoutTemplateInfoList = new List<HanbaiLayoutTemplateInfo>();
            string errList = string.Empty;
            // Each source is fetched in its own try so that one failing source does not stop the
            // others; only SdkException is caught, and any other exception leaves the method
            // immediately.
            try
            {
                var newTemplateList = dataAccess.GetNewLayoutTemplateList();
                hanbaiLayoutTemplateInfoList.AddRange(newTemplateList);
            }
            catch (SdkException sdkExce)
            {
                // Failures accumulate as bullet lines; for example, if the template list and user
                // list both fail, errList ends up as "・テンプレートリストデータ\n・ユーザー帳票リストデータ".
                errList += "・テンプレートリストデータ\n";
                Logger.Error("テンプレートリストデータの取得に失敗しました。", sdkExce.Message);
            }

            try
            {
                // Old-format forms are requested only when the grade is not Connect00 and
                // IsChecked is true, the same condition that keeps the Layouter column visible in
                // InitializeHiddenColumns.
                var templateList = dataAccess.GetOldLayoutList((HanbaiGrade != HanbaiGrade.Connect00) && IsChecked);
                hanbaiLayoutTemplateInfoList.AddRange(templateList);
            }
            catch (SdkException sdkExce)
            {
                errList += "・販売11形式リストデータ\n";
                Logger.Error("旧帳票のリストデータの取得に失敗しました。", sdkExce.Message);
            }

            try
            {
                List<HanbaiLayoutTemplateInfo> userLayoutList = dataAccess.GetNewLayouterUserLayoutList();
                hanbaiLayoutTemplateInfoList.AddRange(userLayoutList);
            }
            catch (SdkException sdkExce)
            {
                errList += "・ユーザー帳票リストデータ";
                Logger.Error("ユーザー帳票リストデータの取得に失敗しました。", sdkExce.Message);
            }

            // If any source failed, the combined message is thrown before any row is added, so
            // data from the sources that did succeed is discarded.
            if (!string.IsNullOrEmpty(errList))
            {
                throw new Exception(Resources.MessageM018 + errList);
            }

            foreach (var template in hanbaiLayoutTemplateInfoList)
            {
                // Each row view model is resolved from the container and given this list as Parent
                // and the template as Model.
                var layoutTemplateViewModel = UnitySingleton.Container.Resolve<LayoutTemplateViewModel>();
                layoutTemplateViewModel.Parent = this;
                layoutTemplateViewModel.Model = template;
                LayoutList.Add(layoutTemplateViewModel);
            }

            //SeriaIDでソートする
            foreach (var user in LayoutList.OrderBy(v => v.Model.SerialID).ToList())
            {
                result.Add(user);
            }
            // Assigning a new collection instance passes the inequality check in the LayoutList
            // setter and raises PropertyChanged, which rebinds the grid.
            LayoutList = result; //再生成とすることで画面にバインドさせる   
        }
        #endregion

        #region ダイアログ

        /// <summary>
        /// インポートダイアログを表示する
        /// </summary>
        private void LayoutImportPopup()
        {
            Logger.Info("インポートダイアログを表示します。");
            // Other workspaces are asked to close first; the import dialog opens only if exactly
            // one workspace remains afterwards, and otherwise the method returns without
            // importing.
            Mediator.Instance.NotifyColleagues("RemoveOtherWorkspaceMessage", GetWorkspaceViewModel());
            var viewModel = UnitySingleton.Container.Resolve<MainWindowViewModel>();
            if (viewModel.Workspaces.Count != 1)
                return;
            //ワークスペースに編集中と表示される時があるのでManagerで判定できなくなるからMediatorで対応
            var dialog = UnitySingleton.Container.Resolve<IDialogService>();
            // The dialog's outcome is not inspected; the list is reloaded after it closes whether
            // or not anything was imported.
            dialog.ShowLayoutImportDialog();
            RefreshLayoutViewModel(null);
        }

        /// <summary>
        /// エクスポートダイアログを表示する
        /// </summary>
        private void LayoutExportPopup()
        {
            // Export works only when exactly one row is selected; with none or several, nothing
            // happens.
            if (SelectedRecords == null || SelectedRecords.Count != 1)
                return;
            Logger.Info("エクスポートダイアログを表示します。");
            var dialog = UnitySingleton.Container.Resolve<IDialogService>();
            try
            {
                var registerDialog = UnitySingleton.Container.Resolve<IRegistoryService>();
                var selectedInfo = ((LayoutTemplateViewModel)((DataRecord)SelectedRecords[0]).DataItem).Model;
                // The suggested name is the form type's display string, an underscore, the layout
                // name and the export extension; a type shown as "A" with name "B" yields "A_B"
                // followed by that extension.
                var initFileName = FormTypeHelper.ToDisplayString(selectedInfo.FormType) + "_" + selectedInfo.LayoutName + Resources.HanbaiExportLayoutExt;
                var caption = Resources.LayoutExport_Title;
                var filter = Resources.LayoutImportExport_Filter;
                var savePath = string.Empty;
                try
                {
                    // The last used export folder comes from the registry; an empty value or any
                    // read error falls back to the key's default.
                    savePath =
                        registerDialog.ReadString(RegistoryKey.ExchangePath);
                    if (String.IsNullOrEmpty(savePath))
                    {
                        savePath = (string)RegistoryKey.ExchangePath.Default;
                    }
                }
                catch (Exception)
                {
                    savePath = (string)RegistoryKey.ExchangePath.Default;
                }

                var result = dialog.ShowLayoutExportDialog(filter, caption, savePath, initFileName);
                // A null result means the dialog was cancelled, so neither the registry nor the
                // file is touched.
                if (result == null)
                    return;

                // Only the directory of the chosen file is remembered, so the next export starts
                // in the same folder.
                registerDialog.TryWriteString(RegistoryKey.ExchangePath, System.IO.Path.GetDirectoryName(result.FileName));
                ExportExecute(selectedInfo, result);
            }
            catch (Exception ex)
            {
                // Errors from the dialog setup or the registry write are shown here; failures
                // inside ExportExecute and ExportFileArchive are handled and reported by those
                // methods themselves.
                Logger.Error(ex, "ファイルが書き込めませんでした。");
                dialog.ShowG903("レイアウトファイル", ex.Message);
            }
        }

        #endregion

        #region エクスポート・インポート処理


        /// <summary>
        /// エクスポートを実行する
        /// フォルダをエクスポートする
        /// </summary>
        /// <param name="layoutInfo"></param>
        /// <param name="result"></param>
        protected void ExportExecute(HanbaiLayoutTemplateInfo layoutInfo, SaveFileDialog result)
        {
            Logger.Info("エクスポート処理を実行します。");
            // All export content is staged in the fixed subfolder "HanbaiExportFile" under the
            // application's temp folder, and that folder is what gets archived.
            var path = System.IO.Path.Combine(HanbaiTempFolderHelper.HanbaiTempFolder, "HanbaiExportFile");
            try
            {
                #region 一時フォルダの作成
                HanbaiTempFolderHelper.CreateHanbaiAddTempFolder(path);
                #endregion

                #region レイアウトデータを一時フォルダへ書き込む
                // Writes the layout file and its image files into the staging folder and returns
                // the index entries that describe them.
                var layoutInfoXmlInfos = ParseLayoutFiles(layoutInfo, path);
                #endregion

                #region レイアウトデータをエクスポートする
                var layoutInfoXmlParser = UnitySingleton.Container.Resolve<IHanbaiExportLayoutInfoParser>();
                var tempFile = System.IO.Path.Combine(path, Resources.HanbaiExportFormsFileName);
                // The index is written next to the staged files under HanbaiExportFormsFileName,
                // so the archive holds the index together with the files it names.
                layoutInfoXmlParser.Write(layoutInfoXmlInfos, tempFile);
                #endregion
                
            }
            catch (NoImageFileException noImage)
            {
                // A missing image gets its own message (M020), distinct from the general failure
                // message (M009) used below.
                Logger.Error("帳票情報ファイルの作成に失敗しました。", noImage.Message);
                var dialog = UnitySingleton.Container.Resolve<IDialogService>();
                dialog.Show(Resources.MessageM020, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            catch (Exception ex)
            {
                Logger.Error("帳票情報ファイルの作成に失敗しました。", ex.Message);
                var dialog = UnitySingleton.Container.Resolve<IDialogService>();
                dialog.Show(Resources.MessageM009, MessageBoxButton.OK, MessageBoxImage.Error);
                // Returning here skips archiving, so no export file is created when staging fails.
                return;
            }


            // Runs only after staging and index writing have both succeeded.
            ExportFileArchive(result.FileName, path);
        }

        /// <summary>
        /// ファイルのアーカイブと一時フォルダの削除を行います。
        /// </summary>
        /// <param name="file">エクスポートファイル保存パス</param>
        /// <param name="path">一時フォルダ保存パス</param>
        protected void ExportFileArchive(string file, string path)
        {
            Logger.Info("エクスポートファイルを作成します。");
            try
            {
                //エクスポートファイルを作成
                var dotNetZipService = UnitySingleton.Container.Resolve<IDotNetZipService>();
                // Compresses the staging folder into the file chosen by the user; any failure is
                // logged and reported with M009 and is not rethrown.
                dotNetZipService.Archive(file, path);
            }
            catch (Exception ex)
            {
                Logger.Error("エクスポートファイルの圧縮に失敗しました。", ex.Message);
                var dialog = UnitySingleton.Container.Resolve<IDialogService>();
                dialog.Show(Resources.MessageM009, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion

        #region Windowに対するメソッド
        /// <summary>
        /// 帳票を開く
        /// </summary>
        /// <param name="args"></param>
        private void OpenLayout(EventToCommandArgs args)
        {
            // Needs exactly one selected row; the model's IsNewLayouter flag then picks the in-app
            // editor or the external old layouter.
            if (SelectedRecords == null || SelectedRecords.Count != 1)
                return;
            var layoutInfo = ((LayoutTemplateViewModel)((DataRecord)SelectedRecords[0]).DataItem).Model;
            if (layoutInfo.IsNewLayouter)
            {
                OpenNewLayouter(layoutInfo);
                return;
            }

            OpenOldLaouter(layoutInfo);
        }

        /// <summary>
        /// 新帳票レイアウタを起動の処理を行います。
        /// </summary>
        /// <param name="layoutInfo"></param>
        private void OpenNewLayouter(HanbaiLayoutTemplateInfo layoutInfo)
        {
            Logger.Info("新帳票レイアウタを起動します。");
            var dataAccess = UnitySingleton.Container.Resolve<IHanbaiLayoutTemplateRepository>();
            ILayout templateModel = null;
            // A fresh Guid is passed to the read and then assigned as the new layout's ID, so each
            // opening gets its own identity.
            var guid = Guid.NewGuid();
            try
            {
                templateModel = dataAccess.Read(guid, layoutInfo.SerialID);
            }
            catch (DataException ex)
            {
                Logger.Error("新帳票レイアウタのレイアウトデータ読み込みに失敗しました。", ex.Message);
                var dialog = UnitySingleton.Container.Resolve<IDialogService>();
                // A read failure reports M001 and stops before any workspace is created; only
                // DataException is caught here.
                dialog.Show(Resources.MessageM001, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // The editor works on a deep copy, so edits do not touch the object the repository
            // returned.
            var newLayout = DeepCopyHelper.DeepCopy(templateModel);
            newLayout.ID = guid;
            newLayout.CanChange = true;

            // Controls are collected recursively through the whole layout; the dialog appears only
            // when at least one is marked as a supply form.
            var supplyFormControls = Obtato.Elvevio.Presentation.Helpers.LayoutHelper.GetControlsAllWithRecursive(newLayout).Where(c => c.IsSupplyForm).ToList();
            if (supplyFormControls.Count != 0)
            {
                var result = UnitySingleton.Container.Resolve<IDialogService>().ShowSelectExclusivePaperDialog();
                switch (result)
                {
                    // Yes keeps the supply-form flags, No clears them on every such control, and
                    // Cancel aborts the opening; any other result falls through and the layout
                    // opens unchanged.
                    case SelectExclusivePaperResult.Yes:
                        break;
                    case SelectExclusivePaperResult.No:
                        foreach (var control in supplyFormControls)
                        {
                            control.IsSupplyForm = false;
                        }
                        break;
                    case SelectExclusivePaperResult.Cancel:
                        return;
                }
            }

            var p = UnitySingleton.Container.Resolve<FormEditViewModel>();
            // The layout info is also deep-copied, so the editor and the list row never share the
            // same model instance.
            p.InitializeEditLayout(newLayout, DeepCopyHelper.DeepCopy(layoutInfo));
            // The new editor is opened by a message carrying this screen's workspace together with
            // the editor view model.
            Mediator.Instance.NotifyColleagues("InsertWorkspaceMessage",
                new InsertWorkspaceArgs(GetWorkspaceViewModel(), p));
        }

        /// <summary>
        /// レイアウトファイルのパースを行います。
        /// </summary>
        /// <param name="layoutInfo"></param>
        protected ObservableCollection<HanbaiExportLayoutInfo> ParseLayoutFiles(HanbaiLayoutTemplateInfo layoutInfo, string path)
        {
            // Stages one layout for export: the layout data is saved under a new Guid file name,
            // and every image it references is copied beside it under the image's ID.
            Logger.Info("レイアウトファイルを一時保存フォルダに展開します。");
            ObservableCollection<HanbaiExportLayoutInfo> L_Datas = new ObservableCollection<HanbaiExportLayoutInfo>();
            try
            {
                //レイアウトファイルの一時保存へ保存を行います。
                var sdkmanager = UnitySingleton.Container.Resolve<IHanbaiSDKManager>();
                // A random file name avoids clashes in the staging folder; the index records this
                // bare name, not the full path.
                var saveFileName = System.Guid.NewGuid().ToString();
                var layoutFullPath = System.IO.Path.Combine(path, saveFileName);
                // The SDK writes the layout data to the given path and returns false on failure,
                // which is turned into SdkException.
                if (!sdkmanager.SDKGetUserLayoutData(layoutInfo.SerialID, layoutFullPath))
                {
                    Logger.Error("帳票レイアウトデータが取得できませんでした。");
                    throw new SdkException();
                }
                var repos = UnitySingleton.Container.Resolve<IHanbaiLayoutTemplateRepository>();
                // The saved file is read back as a layout so its image panels can be found.
                ILayout nLayout = repos.Read(layoutFullPath);

                HanbaiExportLayoutInfo info = new HanbaiExportLayoutInfo();
                info.FormType = layoutInfo.FormType;
                info.Comment = layoutInfo.Comment;
                info.LayoutTemplateName = layoutInfo.LayoutName;
                info.FileName = saveFileName;

                var temppath = HanbaiTempFolderHelper.HanbaiTempFolder;

                var images = new ObservableCollection<HanbaiExportImage>();

                // Image panel IDs are gathered recursively and deduplicated, so an image used
                // twice is copied and listed once.
                List<Guid> imageIds = Obtato.Elvevio.Presentation.Helpers.LayoutHelper.GetControlsAllWithRecursive(nLayout).OfType<ImagePanel>().Select(x => x.ID).Distinct().ToList();
                //全てのイメージファイルを取得
                List<ImageInfo> fileNameList = sdkmanager.SDKGetUserLayoutImageData(ElvevioEnvironment.Image);
                // With no image panels the loop never runs, so a layout without images stages
                // without consulting the image list.
                foreach (var imageId in imageIds)
                {
                    // An empty image list fails the export at the first image panel, even one
                    // whose ID is Guid.Empty, because this check comes before the skip below.
                    if (fileNameList.Count == 0)
                    {
                        throw new NoImageFileException();
                    }

                    var img = new HanbaiExportImage();
                    // Panels with an empty ID are skipped: they are neither listed nor copied.
                    if (imageId == Guid.Empty) continue;
                    img.Id = imageId;
                    img.ImageFileName = GetImageFileName(fileNameList, imageId);
                    images.Add(img);
                    // The source and target files are both named by the image ID, so the import
                    // side can find each file from the Id stored in the index.
                    System.IO.File.Copy(System.IO.Path.Combine(ElvevioEnvironment.Image, imageId.ToString()),
                        System.IO.Path.Combine(path, imageId.ToString()));
                }
                info.Images = images;

                // The returned collection holds exactly one entry, for the single layout passed
                // in.
                L_Datas.Add(info);
            }
            catch (NoImageFileException)
            {
                throw;
            }
            catch (SdkException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }

            return L_Datas;
        }

        /// <summary>
        /// Resolves an image's file name from its ID; both an empty list and an ID with no match
        /// end as NoImageFileException.
        /// </summary>
        private static string GetImageFileName(List<ImageInfo> list, Guid item)
        {
            if (list.Count == 0)
            {
                throw new NoImageFileException();
            }
            try
            {
                // First throws when nothing matches, and the catch below turns that into
                // NoImageFileException, so the export reports M020.
                return list.Where(x => x.ID == item).Select(x => x.Name).First();
            }
            catch (Exception)
            {
                throw new NoImageFileException();
            }
        }

        /// <summary>
        /// 旧帳票レイアウタを起動の処理を行います。
        /// </summary>
        /// <param name="layoutInfo"></param>
        private void OpenOldLaouter(HanbaiLayoutTemplateInfo layoutInfo)
        {
            Logger.Info("旧帳票レイアウタを起動します。");
            // The old layouter is an executable expected in the application's startup folder; if
            // the file is missing, the method returns without any message.
            var senderAndEvent = System.IO.Path.Combine(Application.StartupPath, Resources.OldHanbaiLayouterName);
            if (!System.IO.File.Exists(senderAndEvent))
            {
                return;
            }
            // The serial number is passed after the "/l" switch; SerialID 25 gives the arguments
            // "/l 25".
            var args = string.Format("/l {0}", layoutInfo.SerialID);
            try
            {
                // The process is only started, not awaited, so the list is not refreshed when the
                // external layouter closes.
                System.Diagnostics.Process.Start(senderAndEvent, args);
            }
            catch (Exception ex)
            {
                Logger.Error("旧帳票レイアウタの起動に失敗しました。", ex.Message);
                var dialog = UnitySingleton.Container.Resolve<IDialogService>();
                dialog.Show(Resources.MessageM001, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// 内部番号照会を行います。
        /// </summary>
        private void InnerNumberReference()
        {
            if (SelectedRecords == null || SelectedRecords.Count != 1)
                return;
            Logger.Info("内部番号を表示します。");
            var layoutInfo = ((LayoutTemplateViewModel)((DataRecord)SelectedRecords[0]).DataItem).Model;
            // Shows the selected form's SerialID, formatted into MessageM011, as its internal
            // number.
            var message = string.Format(Resources.MessageM011, layoutInfo.SerialID);
            var dialog = UnitySingleton.Container.Resolve<IDialogService>();
            dialog.Show(message, MessageBoxButton.OK, MessageBoxImage.None);
        }

        #endregion

        #region 共通メソッド
        /// <summary>
        /// 非表示カラム
        /// </summary>
        private void InitializeHiddenColumns()
        {
            // With old forms shown (grade other than Connect00 and IsChecked true) only SerialID
            // is hidden; otherwise the Layouter column is hidden too, since in that case the list
            // is fetched without old-format forms.
            if (HanbaiGrade != HanbaiGrade.Connect00 && IsChecked)
            {
                HiddenFields = "SerialID";
            }
            else
            {
                HiddenFields = "SerialID,Layouter";
            }
            // Pulses IsRemoveColumn so the view applies the new HiddenFields value.
            IsRemoveColumn = true;
        }

        /// <summary>
        /// Deletes a user layout through the SDK and reports success; only the first selected
        /// record's SerialID is passed, and the method proceeds only when exactly one row is
        /// selected.
        /// </summary>
        private bool RemoveLayoutList(List<HanbaiLayoutTemplateInfo> list)
        {
            if (SelectedRecords == null || SelectedRecords.Count != 1)
                return false;
            Logger.Info("レイアウトデータを削除します。");
            var selectedInfo = ((LayoutTemplateViewModel)((DataRecord)SelectedRecords[0]).DataItem).Model;
            var sdkmanager = UnitySingleton.Container.Resolve<IHanbaiSDKManager>();
            try
            {
                sdkmanager.SDKRemoveUserLayout(selectedInfo.SerialID);
            }
            catch (Exception ex)
            {
                Logger.Error("レイアウトデータの削除に失敗しました。", ex.Message);
                var dialog = UnitySingleton.Container.Resolve<IDialogService>();
                dialog.Show(Resources.MessageM017, MessageBoxButton.OK, MessageBoxImage.Error);
                // On failure the error is shown with M017 and false is returned, so the caller
                // sends no removal message and the row stays in the grid.
                return false;
            }
            return true;
        }
        #endregion

        #region Private
        /// <summary>
        /// 販売グレード
        /// </summary>
        private HanbaiGrade _hanbaiGrade;

        // PropertyChangedEventArgsのstatic
        private static PropertyChangedEventArgs _layoutListChangedEventArgs = ObservableHelper.CreateArgs<LayoutTemplateListViewModel>(x => x.LayoutList);
        /// <summary>
        /// Each property's PropertyChangedEventArgs is created once and shared by every instance,
        /// so the setters allocate nothing when they notify.
        /// </summary>
        private static PropertyChangedEventArgs _selectedRecordsChangeArgs = ObservableHelper.CreateArgs<LayoutTemplateListViewModel>(x => x.SelectedRecords);
        private static PropertyChangedEventArgs _hiddenFieldsChangeArgs = ObservableHelper.CreateArgs<LayoutTemplateListViewModel>(x => x.HiddenFields);
        private static PropertyChangedEventArgs _isEditingChangeArgs = ObservableHelper.CreateArgs<LayoutTemplateListViewModel>(x => x.IsEditing);
        private static PropertyChangedEventArgs _isReSortChangedEventArgs = ObservableHelper.CreateArgs<LayoutTemplateListViewModel>(x => x.IsReSort);
        private static PropertyChangedEventArgs _isRemoveColumnEventArgs = ObservableHelper.CreateArgs<LayoutTemplateListViewModel>(x => x.IsRemoveColumn);
        private static PropertyChangedEventArgs _isCheckedChangedEventArgs = ObservableHelper.CreateArgs<LayoutTemplateListViewModel>(x => x.IsChecked);
        /// <summary>
        /// デバッグ
        /// </summary>
        private bool _isDebug;
        /// <summary>
        /// 一覧に表示する用
        /// </summary>
        private ObservableCollection<LayoutTemplateViewModel> _layoutList = new ObservableCollection<LayoutTemplateViewModel>();
        /// <summary>
        /// 選択レコードを取得または設定する
        /// </summary>
        private SelectedRecordCollection _selectedRecords;
        /// <summary>
        /// 非表示フィールド
        /// </summary>
        private string _hiddenFields;
        /// <summary>
        /// 編集中
        /// </summary>
        private bool _isEditing;
        /// <summary>
        /// ソートの更新フラグ
        /// </summary>
        private bool _isReSort;
        /// <summary>
        /// カラムの削除
        /// </summary>
        private bool _isRemoveColumn;
        /// <summary>
        /// チェックボックスがチェック済みか判定用
        /// </summary>
        private bool _isChecked;

        #endregion
    }
}
