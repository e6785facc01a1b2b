/*
 * Drives the layout import screen. Choosing a file reads the last-used folder from the registry,
 * extracts the selected archive into a temporary folder and reads the exported layout information.
 * It then shows the layout's name, form type and comment, and fills the target list with a
 * new-layout entry followed by one overwrite entry per existing layout of that form type.
 * Selecting a target enables OK. OK saves the extracted images, inserts or updates the layout
 * through IHanbaiSDKManager, and closes the screen on success. ImportTarget and
 * ImportDirectoryPath, set during file selection, are the state the OK step reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

using Unity;

using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Data.DataManagement;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.Dialog;
using Obtato.Elvevio.Presentation.Properties;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;
using Obtato.Elvevio.Data.ServiceAgent;
using System.Collections.ObjectModel;

namespace Obtato.Elvevio.Presentation.ViewModels.Menu.Import
{
    /// <summary>
    /// レイアウトのインポートを行う画面のViewModel
    /// </summary>
    class LayoutImportViewModel : ViewModelBaseEX
    {
        #region フィールド

        private string _importFile;                                                  // ハンバイインポート情報ファイル(パス付き)
        private string _layoutName;                                                  // インポートした登録名(プレビュー表示用)
        private FormType _formType;                                                  // インポートした帳票の種類(プレビュー表示用)
        private string _comment;                                                     // インポートした注釈(プレビュー表示用)
        private ObservableCollection<ImportListInfo> _layoutImportList;              // インポート先指定リスト
        private ImportListInfo _selectedItem;                                        // 選択項目
        /// <summary>
        /// Starts false, so OK stays disabled until a target is selected.
        /// </summary>
        private bool _isEnableOKButton = false;                                      // OKボタンの有効フラグ

        /// <summary>
        /// Created once and reused by the property setters, so no notification allocates new
        /// arguments.
        /// </summary>
        private static readonly PropertyChangedEventArgs _importFileChangedArgs = ObservableHelper.CreateArgs<LayoutImportViewModel>(x => x.ImportFile);
        private static readonly PropertyChangedEventArgs _layoutNameChangedArgs = ObservableHelper.CreateArgs<LayoutImportViewModel>(x => x.LayoutName);
        private static readonly PropertyChangedEventArgs _formTypeChangedArgs = ObservableHelper.CreateArgs<LayoutImportViewModel>(x => x.FormType);
        private static readonly PropertyChangedEventArgs _commentChangedArgs = ObservableHelper.CreateArgs<LayoutImportViewModel>(x => x.Comment);
        private static readonly PropertyChangedEventArgs _layoutImportListChangedArgs = ObservableHelper.CreateArgs<LayoutImportViewModel>(x => x.LayoutImportList);
        private static readonly PropertyChangedEventArgs _selectedItemChangedArgs = ObservableHelper.CreateArgs<LayoutImportViewModel>(x => x.SelectedItem);
        private static readonly PropertyChangedEventArgs _isEnableOKButtonChangedArgs = ObservableHelper.CreateArgs<LayoutImportViewModel>(x => x.IsEnableOKButton);

        #endregion フィールド

        #region プロパティ

        /// <summary>
        /// ハンバイインポート情報ファイル(パス付き)
        /// </summary>
        public string ImportFile
        {
            get
            {
                return _importFile;
            }
            set
            {
                // An equal string returns early, so an unchanged path raises no notification.
                if (_importFile == value)
                    return;
                _importFile = value;
                NotifyPropertyChanged(_importFileChangedArgs);
            }
        }

        /// <summary>
        /// インポートした登録名
        /// </summary>
        public string LayoutName
        {
            get
            {
                return _layoutName;
            }
            set
            {
                if (_layoutName == value)
                    return;
                _layoutName = value;
                NotifyPropertyChanged(_layoutNameChangedArgs);
            }
        }

        /// <summary>
        /// インポートした印刷帳票の種類
        /// </summary>
        public FormType FormType
        {
            get
            {
                return _formType;
            }
            set
            {
                if (_formType == value)
                    return;
                _formType = value;
                NotifyPropertyChanged(_formTypeChangedArgs);
            }
        }

        /// <summary>
        /// インポートした注釈
        /// </summary>
        public string Comment
        {
            get
            {
                return _comment;
            }
            set
            {
                if (_comment == value)
                    return;
                _comment = value;
                NotifyPropertyChanged(_commentChangedArgs);
            }
        }

        /// <summary>
        /// インポート先指定リスト
        /// SDKから取得して設定したリスト
        /// </summary>
        public ObservableCollection<ImportListInfo> LayoutImportList
        {
            get
            {
                return _layoutImportList;
            }
            set
            {
                if (_layoutImportList != value)
                {
                    _layoutImportList = value;
                    NotifyPropertyChanged(_layoutImportListChangedArgs);
                }
            }
        }

        /// <summary>
        /// インポート先指定リストの選択項目
        /// 新規の場合はSerialIDに0をセットする
        /// </summary>
        public ImportListInfo SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                if (_selectedItem != value)
                {
                    _selectedItem = value;
                    NotifyPropertyChanged(_selectedItemChangedArgs);
                    // A null selection disables OK again, and any non-null item enables it.
                    IsEnableOKButton = _selectedItem != null;   // 項目選択時に入力を可能にする
                }
            }
        }

        /// <summary>
        /// OKボタンの有効フラグ
        /// </summary>
        public bool IsEnableOKButton
        {
            get
            {
                return _isEnableOKButton;
            }
            set
            {
                if (_isEnableOKButton != value)
                {
                    _isEnableOKButton = value;
                    NotifyPropertyChanged(_isEnableOKButtonChangedArgs);
                }
            }
        }

        /// <summary>
        /// インポート対象の書き出し情報
        /// </summary>
        HanbaiExportLayoutInfo ImportTarget { get; set; }

        /// <summary>
        /// インポート対象のディレクトリパス
        /// </summary>
        private string ImportDirectoryPath { get; set; }

        /// <summary>
        /// OKボタンのコマンド
        /// </summary>
        public ICommand OKButtonCommand { get; private set; }

        /// <summary>
        /// キャンセルボタンのコマンド
        /// </summary>
        public ICommand CancelButtonCommand { get; private set; }

        /// <summary>
        /// 選択ボタンのコマンド
        /// </summary>
        public ICommand SelectButtonCommand { get; private set; }

        /// <summary>
        /// ヘルプを開くボタンのコマンド
        /// </summary>
        public ICommand ShowHelpCommand { get; private set; }

        #endregion プロパティ

        #region コンストラクタ

        /// <summary>
        /// LayoutImportViewModelのコンストラクタ
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public LayoutImportViewModel()
        {
            // Initialize only builds the commands. The help command reads Topic when it runs, so
            // assigning Topic afterwards still takes effect.
            Initialize();

            // The list instance is created once here; DisplayImportList later clears and refills
            // it, so a view bound to it keeps the same collection.
            LayoutImportList = new ObservableCollection<ImportListInfo>();
            Topic = HelpTopic.ImportLayout;
        }

        private void Initialize()
        {
            // 初期化
            this.OKButtonCommand = new SimpleCommand<object, object>(x => ImportExecute());
            this.CancelButtonCommand = new SimpleCommand<object, object>(x => WindowCloseExecute(x));
            this.SelectButtonCommand = new SimpleCommand<object, object>(x => OpenFileDialogPopupExecute());
            // The help service is resolved each time the command runs, not when the command is
            // built.
            this.ShowHelpCommand = new SimpleCommand<object, object>(x => UnitySingleton.Container.Resolve<IHelpService>().ShowHelp(Topic));
        }

        #endregion コンストラクタ

        #region メソッド

        /// <summary>
        /// OKボタンのコマンド実行メソッド
        /// ハンバイインポートで行う最終処理を実行する
        /// </summary>
        private void ImportExecute()
        {
            Logger.Info("インポート処理を実行します。");

            IDialogService dialogService = UnitySingleton.Container.Resolve<IDialogService>();
            // Both services are resolved before the try block, so the dialog service is available
            // to report an SDK failure.
            IHanbaiSDKManager iHanbaiSDKManager = UnitySingleton.Container.Resolve<IHanbaiSDKManager>();

            try
            {
                // imageID collects every image Id followed by a semicolon. For images with Ids 3
                // and 7 it becomes "3;7;", and it is passed to the insert or update call.
                string imageID = string.Empty;
                // Each image is read from a file named by its Id inside the extracted folder. All
                // images are saved before the insert or update call, so an SDK failure here stops
                // the import before that call is made.
                foreach (var item in ImportTarget.Images)
                {
                    // 取り込むデータから画像情報を作成
                    iHanbaiSDKManager.SDKSaveUserLayoutImage(System.IO.Path.Combine(ImportDirectoryPath, item.Id.ToString()), item.Id, item.ImageFileName);
                    imageID = string.Concat(imageID, item.Id.ToString() + ";");
                }

                // IsInsert comes from the chosen list entry. The new-layout entry inserts, and
                // every other entry updates the layout with its SerialId.
                if (SelectedItem.IsInsert)
                {
                    // 新規挿入
                    iHanbaiSDKManager.SDKInsertFormData(System.IO.Path.Combine(ImportDirectoryPath, ImportTarget.FileName), ImportTarget.FormType, ImportTarget.LayoutTemplateName, ImportTarget.Comment, imageID);
                }
                else
                {
                    // 更新
                    iHanbaiSDKManager.SDKUpdateFormData(System.IO.Path.Combine(ImportDirectoryPath, ImportTarget.FileName), SelectedItem.SerialId, ImportTarget.FormType, ImportTarget.LayoutTemplateName, ImportTarget.Comment, imageID);
                }
            }
            catch (Data.SdkException ex)
            {
                // Only SdkException is handled here: the error message is shown and the screen
                // stays open. Other exceptions propagate to whoever runs the command.
                Logger.Error("レイアウトデータの保存に失敗しました。", ex.Message);
                dialogService.Show(Resources.MessageM005, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // This is reached only when every SDK call succeeded; the success message is shown
            // before the screen is asked to close.
            dialogService.Show(Resources.MessageM006, MessageBoxButton.OK, MessageBoxImage.Asterisk);

            WindowCloseExecute(null);
        }

        /// <summary>
        /// ファイル選択ダイアログを表示する
        /// </summary>
        private void OpenFileDialogPopupExecute()
        {
            Logger.Info("ファイル選択ダイアログを表示します。");
            var dialogService = UnitySingleton.Container.Resolve<IDialogService>();
            string filter = Resources.LayoutImportExport_Filter;
            string title = Resources.LayoutImport_FileSelect_Title;

            string exchangepath = string.Empty;
            var registoryService = UnitySingleton.Container.Resolve<IRegistoryService>();
            try
            {
                // Any failure while reading the stored folder falls back to the key's default
                // value.
                exchangepath = registoryService.ReadString(RegistoryKey.ExchangePath);
            }
            catch (Exception)
            {
                exchangepath = (string)RegistoryKey.ExchangePath.Default;
            }

            var ofd = dialogService.ShowFileSelectDialog(filter, title, exchangepath);

            // A null result ends the method and leaves the current import state unchanged.
            if (ofd == null)
                return;

            // 一時フォルダにフォルダを作成
            string formsDirPath = System.IO.Path.Combine(HanbaiTempFolderHelper.HanbaiTempFolder, "HanbaiImportFolder");
            // The folder path is computed before the folder is created. If creation fails, nothing
            // is extracted and the error message is shown.
            if (!HanbaiTempFolderHelper.CreateHanbaiAddTempFolder("HanbaiImportFolder"))
            {
                Logger.Error("インポートフォルダの作成に失敗しました。");
                dialogService.Show(Resources.MessageM004, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            try
            {
                // The chosen file's folder is stored for the next dialog before extraction, so it
                // is kept even if the file later fails to import.
                registoryService.TryWriteString(RegistoryKey.ExchangePath, System.IO.Path.GetDirectoryName(ofd.FileName));

                // An extraction failure arrives here as a plain Exception from ExportFileExtract
                // and ends in the catch below.
                ExportFileExtract(ofd.FileName, formsDirPath);
                // The archive is expected to contain a HanbaiExportFile folder, which holds the
                // information file and the image files that ImportExecute reads.
                var tempDirPath = System.IO.Path.Combine(formsDirPath, "HanbaiExportFile");

                ImportDirectoryPath = tempDirPath;
                //書き出し情報データの取り出し
                var Infos = UnitySingleton.Container.Resolve<IHanbaiExportLayoutInfoService>().Read(System.IO.Path.Combine(ImportDirectoryPath, Resources.HanbaiExportFormsFileName));
                var Infoslist = new List<HanbaiExportLayoutInfo>();
                foreach (var item in Infos)
                {
                    Infoslist.Add(item);
                }
                // Only the first entry is imported. An empty information file throws here and is
                // reported through the catch below.
                ImportTarget = Infoslist[0];

                // インポート情報表示処理
                ImportFile = ofd.FileName;
                // DisplayImportFileInfo sets the FormType property, which DisplayImportList then
                // reads, so these two calls must stay in this order.
                DisplayImportFileInfo(ImportTarget);

                DisplayImportList(FormType);

            }
            catch (Exception ex)
            {
                // Every failure in extracting, reading or displaying leads to the same message.
                Logger.Error("帳票情報ファイルの読み込みに失敗しました。", ex.StackTrace);
                dialogService.Show(Resources.MessageM004, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
        }

        /// <summary>
        /// インポートファイルの解凍
        /// </summary>
        /// <param name="file">インポートファイル</param>
        /// <param name="dirPath">解凍先パス</param>
        /// <returns>なし</returns>
        private void ExportFileExtract(string file , string dirPath)
        {
            Logger.Info("インポートファイルを解凍します。");

            try
            {
                // インポートファイルを解凍
                UnitySingleton.Container.Resolve<IDotNetZipService>().Extract(file, dirPath);
            }
            catch (Exception ex)
            {
                // The inner exception is logged and a new plain Exception is thrown, so callers
                // learn only that extraction failed.
                Logger.Error("インポートファイルの解凍に失敗しました。", ex.InnerException);
                throw new Exception();
            }
        }

        /// <summary>
        /// インポート対象のレイアウト情報を表示する
        /// </summary>
        /// <param name="info">インポートするレイアウト情報</param>
        private void DisplayImportFileInfo(HanbaiExportLayoutInfo info)
        {
            Logger.Info("レイアウト情報を表示します。");
            // Each assignment raises a change notification only when the value differs.
            LayoutName = info.LayoutTemplateName;
            FormType = info.FormType;
            Comment = info.Comment;
        }

        /// <summary>
        /// インポート先指定リストの取得を実行し、コンボボックスに表示するコレクションを作成
        /// </summary>
        /// <param name="type">インポート対象の帳票種類</param>
        private void DisplayImportList(FormType type)
        {
            // Clearing first means each file selection replaces the list instead of adding to it.
            LayoutImportList.Clear();

            // 新規指定変更
            var newItem = new ImportListInfo();
            // The insert entry always comes first, with SerialId 0 and IsInsert true. It stays in
            // the list even if the SDK call below fails.
            newItem.Name = @"新規に取り込む";
            newItem.SerialId = 0;
            newItem.IsInsert = true;
            LayoutImportList.Add(newItem);

            try
            {
                // インポート先指定リストの取得
                var ImportlistInfos = UnitySingleton.Container.Resolve<IHanbaiSDKManager>().SDKGetNewLayouterUserLayoutList(type);
                // Layouter用コレクションを作成
                foreach (var item in ImportlistInfos)
                {
                    var tempItem = new ImportListInfo();
                    // Each existing layout of the given form type becomes an overwrite entry that
                    // carries its SerialID; a layout named A is shown as Aに上書き.
                    tempItem.Name = item.LayoutName + "に上書き";
                    tempItem.SerialId = item.SerialID;
                    tempItem.IsInsert = false;
                    LayoutImportList.Add(tempItem);
                }
            }
            catch (Data.SdkException ex)
            {
                // The SDK error is only logged, which leaves a list with just the insert entry, so
                // importing as a new layout is still possible.
                Logger.Error("インポート先指定リストの取得に失敗しました。", ex.Message);
            }
        }

        /// <summary>
        /// 次画面呼び出し時、ウィンドウを閉じるために呼び出されるコマンド
        /// </summary>
        /// <param name="sender"></param>
        private void WindowCloseExecute(object sender)
        {
            // The sender is not used; Cancel and a successful OK close the screen the same way.
            RaiseCloseRequest(false);
        }

        #endregion メソッド
    }

    /// <summary>
    /// インポート先指定リストの要素クラス
    /// </summary>
    public class ImportListInfo
    {
        /// <summary>
        /// 表示名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// シリアルID
        /// 新規登録の場合は0、上書きの場合は上書きするレイアウトのシリアルID
        /// </summary>
        public int SerialId { get; set; }

        /// <summary>
        /// 新規かどうか
        /// </summary>
        public bool IsInsert { get; set; }
    }

}
