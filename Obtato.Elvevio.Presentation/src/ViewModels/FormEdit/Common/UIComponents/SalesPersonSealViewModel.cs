/*
 * Edits one salesperson seal, which shows either a picked image or a text string, and copies it to
 * and from a SalesPersonSeal model. Assigning Model runs Load, which pushes the model's values
 * through the Id, SealString and IsImage setters, so their change hooks run just as they do for
 * user edits. Choosing an Id marks the seal as an image, clears the text and looks up the image
 * file to build SealIconUri. Typing non-empty text switches IsImage off. Save writes the three
 * values back into the model, creating one if none was set.
 */
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Data.DataManagement;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Dialog;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;
using Obtato.Elvevio.Presentation.UIComponents.UndoEx2;
using ICommand = System.Windows.Input.ICommand;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Unity;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
   public class SalesPersonSealViewModel : FormEditChildViewModel
   {
      public SalesPersonSealViewModel()
      {
         // The command is created here so it exists before any view binds to it.
         InitializeCommandFunction();
      }

      #region command func

      public ICommand ShowImageSelectDialogComamnd { get; private set; }

      /// <summary>
      /// Passes the current Id to the image dialog for mark images. When the dialog returns null
      /// the Id is left unchanged; otherwise the returned ID goes through the Id setter and so
      /// triggers OnIdChanged.
      /// </summary>
      private void ShowImageSelectDialog(Object obj)
      {
         var info = UnitySingleton.Container.Resolve<IDialogService>().ShowImageDisplay(Id, ImageUseType.Mark);
         if (info != null)
            Id = info.ID;
      }

      #endregion

      #region oberve property

      protected SalesPersonSeal _model;
      public SalesPersonSeal Model
      {
         get { return _model; }
         set
         {
            // The reference check keeps Load from running again, and from overwriting edited
            // values, when the same model is assigned a second time.
            if (_model != value)
            {
               _model = value;
               Load();
               NotifyPropertyChanged(_modelChangeArgs);
            }
         }
      }

      private Guid? _id;
      [HierarchyAttribute(StatusType = TargetType.Advance)]
      public Guid? Id
      {
         get { return _id; }
         set
         {
            if (_id != value)
            {
               _id = value;
               // The hook runs before the notification, so listeners of Id already see the updated
               // IsImage, SealString and SealIconUri.
               OnIdChanged();
               NotifyPropertyChanged(_idChangeArgs);
            }
         }
      }

      private string _sealString;
      [HierarchyAttribute(StatusType = TargetType.Stop)]
      public string SealString
      {
         get { return _sealString; }
         set
         {
            if (_sealString != value)
            {
               _sealString = value;
               OnSealStringChanged();
               NotifyPropertyChanged(_sealStringChangeArgs);
            }
         }
      }

      private bool _isImage;
      [HierarchyAttribute(StatusType = TargetType.Stop)]
      public bool IsImage
      {
         get { return _isImage; }
         set
         {
            if (_isImage != value)
            {
               _isImage = value;
               NotifyPropertyChanged(_isImageChangeArgs);
            }
         }
      }

      private Uri _sealIconUri;
      [HierarchyAttribute(StatusType = TargetType.Advance)]
      public Uri SealIconUri
      {
         get { return _sealIconUri; }
         set
         {
            if (_sealIconUri != value)
            {
               _sealIconUri = value;
               NotifyPropertyChanged(_sealIconUriChangeArgs);
            }
         }
      }

      #endregion

      #region public method

      /// <summary>
      /// When no model exists, writing _model rather than Model skips the setter. That setter would
      /// run Load and overwrite the edited Id, SealString and IsImage with the empty model's values
      /// before they are copied.
      /// </summary>
      public void Save()
      {
         if (Model == null)
            _model = new SalesPersonSeal();

         Model.ImageID = this.Id;
         Model.SealString = this.SealString;
         Model.IsImage = this.IsImage;
      }

      #endregion
      #region protected method

      /// <summary>
      /// Order matters here. Setting Id first clears SealString and sets IsImage; SealString then
      /// turns IsImage off if it is non-empty; the final IsImage assignment makes the stored flag
      /// win. For example, a model with an ImageID, empty text and IsImage true ends with IsImage
      /// true. Expects Model to be set.
      /// </summary>
      protected void Load()
      {
         this.Id = Model.ImageID;
         this.SealString = Model.SealString;
         this.IsImage = Model.IsImage;
      }

      /// <summary>
      /// Only non-empty text flips the seal to text mode; clearing the text leaves IsImage as it
      /// is.
      /// </summary>
      protected virtual void OnSealStringChanged()
      {
         if (string.IsNullOrEmpty(SealString) == false)
            IsImage = false;
      }

      /// <summary>
      /// A null Id makes IsImage false and does nothing else. A non-null Id first clears the text,
      /// which leaves IsImage alone because the text is empty. It then looks up the image row by ID
      /// through a repository attached to the resolved context. When a row is found, the image
      /// folder and its file name are combined into SealIconUri; if no row matches, SealIconUri
      /// keeps its previous value.
      /// </summary>
      protected virtual void OnIdChanged()
      {
         IsImage = Id.HasValue;
         if (Id.HasValue)
         {
            SealString = string.Empty;

            IHanbaiImageRepository repository = UnitySingleton.Container.Resolve<IHanbaiImageRepository>();
            repository.RegisterToContext(UnitySingleton.Container.Resolve<IElvevioContext>());
            var target = ContextHelper.TryFirst(repository.GetQuery().Where(i => i.ID == Id));
            if (target.IsOk)
            {
               SealIconUri = new Uri(System.IO.Path.Combine(ElvevioEnvironment.Image, target.Object.FileName), UriKind.RelativeOrAbsolute);
            }
         }
      }
      #endregion
      #region private method
      private void InitializeCommandFunction()
      {
         ShowImageSelectDialogComamnd = new SimpleCommand<object, object>(ShowImageSelectDialog);
      }
      #endregion

      #region change args

      /// <summary>
      /// Event arguments are built once per class and reused for every notification of the matching
      /// property.
      /// </summary>
      private static PropertyChangedEventArgs _modelChangeArgs = ObservableHelper.CreateArgs<SalesPersonSealViewModel>(x => x.Model);
      private static PropertyChangedEventArgs _idChangeArgs = ObservableHelper.CreateArgs<SalesPersonSealViewModel>(x => x.Id);
      private static PropertyChangedEventArgs _sealStringChangeArgs = ObservableHelper.CreateArgs<SalesPersonSealViewModel>(x => x.SealString);
      private static PropertyChangedEventArgs _isImageChangeArgs = ObservableHelper.CreateArgs<SalesPersonSealViewModel>(x => x.IsImage);
      private static PropertyChangedEventArgs _sealIconUriChangeArgs = ObservableHelper.CreateArgs<SalesPersonSealViewModel>(x => x.SealIconUri);

      #endregion
   }
}
