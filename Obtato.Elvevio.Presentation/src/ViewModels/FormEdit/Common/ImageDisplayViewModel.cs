/*
 * Lets the user pick one image of a given use type from the images registered in the repository,
 * and add or remove such images. Setting UseType queries the records of that type and drops any
 * whose file cannot be decoded. It also preselects the record matching ImageID when it is visible
 * and appends the rest to ImageModels, so ImageID has to be assigned before UseType. Adding an
 * image copies the chosen file into the image folder under a new GUID name, saves a record keyed
 * by that GUID, and appends a row for it. OK and double-click copy the selection into
 * ReturnImageInfo before requesting close, while Cancel requests close without touching it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Input;
using log4net;
using Unity;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Data;
using Obtato.Elvevio.Data.DataManagement;
using Obtato.Elvevio.Data.ServiceAgent;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Dialog;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.Properties;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common
{
    internal class ImageDisplayViewModel : ChildViewModelBase
    {

        /// <summary>
        /// One row of the picker: the file URI built from the image folder and stored file name,
        /// plus the repository record it came from.
        /// </summary>
        public class ImageDisplayModel
        {
            public Uri ImageUri { get; set; }

            public ImageInfo Image { get; set; }

            public bool IsSelected { get; set; }
        }


        public string WindowTitle { get; private set; }

        private ImageDisplayModel _selectedImage;
        private static PropertyChangedEventArgs _selectedImageArgs = ObservableHelper.CreateArgs<ImageDisplayViewModel>(x => x.SelectedImage);
        public ImageDisplayModel SelectedImage
        {
            get { return _selectedImage; }
            set
            {
                if (_selectedImage != value)
                {
                    _selectedImage = value;
                    NotifyPropertyChanged(_selectedImageArgs);
                }
            }
        }

        /// <summary>
        /// Assigned only by OK or double-click with a selection, so the caller reads it after the
        /// dialog closes to get the chosen record.
        /// </summary>
        private ImageInfo _returnImageInfo;
        private static PropertyChangedEventArgs _returnImageInfoArgs = ObservableHelper.CreateArgs<ImageDisplayViewModel>(x => x.ReturnImageInfo);
        public ImageInfo ReturnImageInfo
        {
            get { return _returnImageInfo; }
            set
            {
                if (_returnImageInfo != value)
                {
                    _returnImageInfo = value;
                    NotifyPropertyChanged(_returnImageInfoArgs);
                }
            }
        }

        private ObservableCollection<ImageDisplayModel> _imageModels;
        private static PropertyChangedEventArgs _imageModelsArgs = ObservableHelper.CreateArgs<ImageDisplayViewModel>(x => x.ImageModels);
        public ObservableCollection<ImageDisplayModel> ImageModels
        {
            get { return _imageModels; }
            set
            {
                if (_imageModels != value)
                {
                    _imageModels = value;
                    NotifyPropertyChanged(_imageModelsArgs);
                }
            }
        }

        private bool _isNextFocused;
        private static PropertyChangedEventArgs _isNextFocusedChangeArgs =
            ObservableHelper.CreateArgs<ImageDisplayViewModel>(x => x.IsNextFocused);
        /// <summary>
        /// Hides a base member of the same name; OnShowReferDialog sets it to true and then false,
        /// so bindings see two changes in a row.
        /// </summary>
        public new bool IsNextFocused
        {
            get { return _isNextFocused; }
            set
            {
                if (_isNextFocused != value)
                {
                    _isNextFocused = value;
                    NotifyPropertyChanged(_isNextFocusedChangeArgs);
                }
            }
        }

        public ICommand LoadedWindowCommand { get; private set; }

        public SimpleCommand<object, object> CloseWindowCommand { get; set; }

        public SimpleCommand<object, object> AddImageDialogCommand { get; set; }

        public SimpleCommand<object, object> DeleteImageCommand { get; set; }

        public SimpleCommand<object, object> SettingImageCommand { get; set; }

        public SimpleCommand<object, object> ImageDoubleClickCommand { get; set; }

        private static PropertyChangedEventArgs _imageIDArgs = ObservableHelper.CreateArgs<ImageDisplayViewModel>(x => x.ImageID);
        private Guid? _imageID;

        public Guid? ImageID
        {
            get { return _imageID; }
            set
            {
                if (_imageID != value)
                {
                    _imageID = value;
                    NotifyPropertyChanged(_imageIDArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _useTypeArgs = ObservableHelper.CreateArgs<ImageDisplayViewModel>(x => x.UseType);
        private ImageUseType _useType;
        public ImageUseType UseType
        {
            get { return _useType; }
            set
            {
                // There is no equality check, so every assignment reloads, even with an unchanged
                // value, and uses whatever ImageID holds at that moment.
                _useType = value;
                ImageInitialize(ImageID, _useType);
                NotifyPropertyChanged(_useTypeArgs);
            }
        }

        private void ImageInitialize(Guid? imageId, ImageUseType useType)
        {
            var repo = UnitySingleton.Container.Resolve<IHanbaiImageRepository>();
            repo.RegisterToContext(UnitySingleton.Container.Resolve<IElvevioContext>());
            repo.ClearCache();
            var r = ContextHelper.TryList(repo.GetQuery());
            var v = r.Object.Where(m => m.UseType == useType);
            // When the query fails, an error is shown and ImageModels keeps its current content.
            if (!r.IsOk)
            {
                var ds = UnitySingleton.Container.Resolve<IDialogService>();
                ds.Show(Resources.MessageM008, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            foreach (var image in v)
            {
                var uri = new Uri(Path.Combine(ElvevioEnvironment.Image, image.FileName));
                var model = new ImageDisplayModel();
                model.ImageUri = uri;
                model.Image = image;
                // Each file is decoded once as a check, and records whose files are missing or
                // unreadable are logged and left out of the list.
                if (ImageHelper.ToBitmapImage(model.ImageUri) == null)
                {
                    Logger.Error("ファイルが読み込めませんでした。");
                    continue;
                }
                if(imageId != null)
                {
                    // Preselection needs both a matching ID and Visible; a hidden record is still
                    // listed but is never preselected, and SelectedImage keeps its earlier value.
                    if(image.ID == imageId && model.Image.Visible)
                    {
                        SelectedImage = model;
                    }
                }

                ImageModels.Add(model);
            }
        }

        public ImageDisplayViewModel()
        {
            // Created first because ImageInitialize appends into this collection whenever UseType
            // is set.
            ImageModels = new ObservableCollection<ImageDisplayModel>();
            LoadedWindowCommand = new SimpleCommand<object, object>(OnLoadedWindow);
            CloseWindowCommand = new SimpleCommand<object, object>(OnCancel);
            AddImageDialogCommand = new SimpleCommand<object, object>(OnShowReferDialog);
            DeleteImageCommand = new SimpleCommand<object, object>(OnDeleteImage);
            SettingImageCommand = new SimpleCommand<object, object>(OnOK);
            ImageDoubleClickCommand = new SimpleCommand<object, object>(OnImageDoubleClick);
            WindowTitle = Resources.ApplicationName;
        }

        private void OnShowReferDialog(object sender)
        {
            var dialogService = UnitySingleton.Container.Resolve<IDialogService>();
            var title = "ファイルを開く";
            var filter = "画像ファイル (*.bmp, *.jpeg, *.jpg, *.gif, *.png)" + "|*.bmp;*.jpeg;*.jpg;*.gif;*.png";
            string initialDirectory = string.Empty;

            var registoryService = UnitySingleton.Container.Resolve<IRegistoryService>();
            try
            {
                // If reading the saved folder throws, the key's default is used; after a selection
                // the chosen file's folder is written back so the next dialog opens there.
                initialDirectory = registoryService.ReadString(RegistoryKey.ImagePath);
            }
            catch (Exception)
            {
                initialDirectory = (string)RegistoryKey.ImagePath.Default;
            }
            OpenFileDialog dialog = dialogService.ShowFileSelectDialog(filter, title, initialDirectory);
            // With a null dialog result nothing is added, but the IsNextFocused pulse at the end
            // still runs.
            if(dialog != null)
            {
                try
                {
                    registoryService.WriteString(RegistoryKey.ImagePath, Path.GetDirectoryName(dialog.FileName));
                    var repo = UnitySingleton.Container.Resolve<IHanbaiImageRepository>();
                    var context = UnitySingleton.Container.Resolve<IElvevioContext>();
                    repo.RegisterToContext(context);

                    // The source is decoded before copying, so a file that cannot be read never
                    // reaches the image folder or the database.
                    if (ImageHelper.ToBitmapImage(new Uri(dialog.FileName)) == null)
                    {
                        Logger.Error("ファイルが読み込めませんでした。");
                        dialogService.Show(Resources.MessageM008, MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }

                    // ファイルのコピー
                    var fileName = CopyImageFile(dialog.FileName);
                    // CopyImageFile has already logged and shown its own error when it returns an
                    // empty name.
                    if (string.IsNullOrEmpty(fileName))
                    {
                        return;
                    }

                    // 画像ファイルの保存
                    var path = Path.Combine(ElvevioEnvironment.Image, fileName);

                    // DBへの画像情報の登録
                    var imageInfo = new ImageInfo();
                    imageInfo.FileName = fileName;
                    // The record ID parses the same GUID text that names the copied file, so the
                    // file and the record share one key.
                    imageInfo.ID = new Guid(fileName);
                    imageInfo.Name = Path.GetFileName(dialog.FileName);
                    // Tagged with the current UseType so that later loads of this use type list
                    // the record.
                    imageInfo.UseType = UseType;

                    repo.Add(imageInfo);
                    // Only a DataException from the repository or the save is caught below; it is
                    // reported with MessageM007.
                    context.SaveChanges();

                    //選択状態を追加画像とする

                    var model = new ImageDisplayModel();
                    model.ImageUri = new Uri(Path.GetFullPath(path));
                    model.Image = imageInfo;
                    // The row is flagged as selected, but SelectedImage is not changed, so
                    // ReturnImageInfo will not pick it up until the user selects it.
                    model.IsSelected = true;
                    ImageModels.Add(model);
                    
                }
                catch (DataException ex)
                {
                    Logger.Error(ex, "ファイルが書き込めませんでした。" + ex.Message);
                    dialogService.Show(Resources.MessageM007, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            // Two change notifications are raised, true then false, which leaves the property
            // false.
            IsNextFocused = true;
            IsNextFocused = false;
        }

        /// <summary>
        /// Returns the new GUID file name, or an empty string after logging and showing MessageM007
        /// when creating the folder or copying fails.
        /// </summary>
        private string CopyImageFile(string filePath)
        {
            string fileName = null;
            try
            {
                //ファイル名をGUIDに設定
                fileName = Guid.NewGuid().ToString();
                // The stored name has no extension, only the 36-character GUID text.
                var path = Path.Combine(ElvevioEnvironment.Image, fileName);
                //存在しない場合はフォルダ作成
                if (!Directory.Exists(ElvevioEnvironment.Image))
                {
                    Directory.CreateDirectory(ElvevioEnvironment.Image);
                }
                // File.Copy without the overwrite flag throws if the target exists, and the catch
                // below turns that into the empty-string result.
                File.Copy(filePath, path);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "ファイルが書き込めませんでした。" + ex.Message);
                var ds = UnitySingleton.Container.Resolve<IDialogService>();
                ds.Show(Resources.MessageM007, MessageBoxButton.OK, MessageBoxImage.Error);
                return string.Empty;
            }
            return fileName;
        }

        /// <summary>
        /// Deletes the selected image's record after confirmation: when SDKDoesUsingImage reports
        /// the image as used, the MessageM015 yes/no question is shown, otherwise the ShowG901
        /// confirmation for "画像".
        /// </summary>
        private void OnDeleteImage(object sender)
        {
            if (SelectedImage == null)
            {
                return;
            }
            Logger.Info("画像の削除");
            var repo = UnitySingleton.Container.Resolve<IHanbaiImageRepository>();
            var ds = UnitySingleton.Container.Resolve<IDialogService>();
            var context = UnitySingleton.Container.Resolve<IElvevioContext>();
            repo.RegisterToContext(context);
            // The full list is queried in this context so the record to delete is found and saved
            // through the same context.
            var r = ContextHelper.TryList(repo.GetQuery());

            if (!r.IsOk)
            {
                ds.Show(Resources.MessageM007, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            MessageBoxResult result;
            var sdkManager = UnitySingleton.Container.Resolve<IHanbaiSDKManager>();
            if (sdkManager.SDKDoesUsingImage(SelectedImage.Image.ID))
            {
                result = ds.Show(Resources.MessageM015, MessageBoxButton.YesNo, MessageBoxImage.Question);

            }
            else
            {
                //削除の確認
                result = ds.ShowG901("画像");
            }
            // Any answer other than Yes cancels the deletion.
            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            var m = r.Object.Where(image => image.ID == SelectedImage.Image.ID).FirstOrDefault();
            try
            {
                repo.Delete(m);
                m.Visible = false;
                // Visible is cleared together with Delete; if SaveChanges throws a DataException,
                // Visible is set back to true before the error is shown.
                context.SaveChanges();
                // The selection is cleared only after a successful save.
                SelectedImage = null;
            }
            catch(DataException ex)
            {
                m.Visible = true;
                Logger.Error(ex, "ファイルが書き込めませんでした。" + ex.Message);
                ds.Show(Resources.MessageM007, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }
        /// <summary>
        /// Closes whether or not an image is selected; with no selection, ReturnImageInfo keeps
        /// whatever value it already had.
        /// </summary>
        private void OnOK(object sender)
        {
            if(SelectedImage != null)
            {
                ReturnImageInfo = SelectedImage.Image;
            }

            RaiseCloseRequest(false);
        }
        /// <summary>
        /// Unlike OK, a double-click with nothing selected does nothing and keeps the dialog open.
        /// </summary>
        private void OnImageDoubleClick(object sender)
        {
            if (SelectedImage != null)
            {
                ReturnImageInfo = SelectedImage.Image;

                RaiseCloseRequest(false);
            }
        }

        /// <summary>
        /// Only logs; the images are loaded when UseType is set, not here.
        /// </summary>
        private void OnLoadedWindow(object args)
        {
            Logger.Info("画像の表示");
        }
        /// <summary>
        /// Uses the same RaiseCloseRequest(false) call as OK; the only difference is that
        /// ReturnImageInfo is not assigned.
        /// </summary>
        private void OnCancel(object sender)
        {
            RaiseCloseRequest(false);
        }
    }
}
