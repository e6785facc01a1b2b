/*
 * Base for the view models here. It implements property change notification and exposes Loaded,
 * Unloaded, Activated, Deactivated and Close commands that set matching flags through overridable
 * hooks. It also raises CloseRequest, ActivateRequest and CloseWorkSpace events for the view
 * layer. The first constructed instance runs a static setup that resolves IUIVisualizerService
 * from the shared Unity container and hands it to the SetupVisualizer callback. Handler failures
 * in the Raise methods and in that setup are logged when a logger can be resolved, then rethrown
 * as ApplicationException. Dispose runs OnDispose, which unregisters the instance from the shared
 * Mediator.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using Obtato.Elvevio.Presentation.Core.AttachedBehaviours.Commands;
using Obtato.Elvevio.Presentation.Dialog;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.UIComponents.CinchEx.Commands;
using Obtato.Seikyu.BizLogic.DI;
using Unity;

namespace Obtato.Elvevio.Presentation.ViewModels
{
    /// <summary>
    /// ViewModel 基底クラス
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged, IDisposable
    {
        #region Command関連

        #region Field

        /// <summary>
        /// These command fields are assigned only in the constructor and never replaced, so
        /// bindings to their getters stay valid for the instance's lifetime.
        /// </summary>
        SimpleCommand<object, object> closeActivePopUpCommand;

        SimpleCommand<object, object> activatedCommand;

        SimpleCommand<object, object> deactivatedCommand;

        SimpleCommand<object, object> loadedCommand;

        SimpleCommand<object, object> unloadedCommand;

        SimpleCommand<object, object> closeCommand;

        #endregion // Field

        #endregion // Command関連

        #region Constructor

        public ViewModelBase()
        {
            //Check whether DialogService has been initialised - if it has not, do this now using the setup method
            //provided by the client
            if (!isInitialised)
            {
                // The static setup runs in the first constructed instance and is repeated by later
                // instances only while it has not succeeded. SetupVisualizer must therefore be
                // assigned before the first view model is created, or its callback never runs. A
                // setup failure leaves this constructor as an ApplicationException.
                FetchCoreServiceTypes();
            }

            //Inter-view command interaction
            activatedCommand = new SimpleCommand<object, object>(x => true, x => OnWindowActivated());
            // Each command here always reports CanExecute true. Executing it only forwards to the
            // matching virtual hook or event raiser.
            deactivatedCommand = new SimpleCommand<object, object>(x => true, x => OnWindowDeactivated());
            loadedCommand = new SimpleCommand<object, object>(x => true, x => OnWindowLoaded());
            unloadedCommand = new SimpleCommand<object, object>(x => true, x => OnWindowUnloaded());
            closeCommand = new SimpleCommand<object, object>(x => true, x => OnWindowClose());
            closeWorkSpaceCommand = new SimpleCommand<object, object>(x => true, x => ExecuteCloseWorkSpaceCommand());
            closeActivePopUpCommand = new SimpleCommand<object, object>(x => true, x => OnCloseActivePopUp(x));
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised with a null result by RaiseCloseRequest(), and with a dialog result by
        /// RaiseCloseRequest(bool?) and CloseActivePopUpCommand.
        /// </summary>
        public event EventHandler<CloseRequestEventArgs> CloseRequest;

        public event EventHandler<EventArgs> ActivateRequest;

        #endregion

        #region Public methods

        public virtual void RaiseCloseRequest()
        {
            // The handler is copied to a local so an unsubscribe between the null check and the
            // call cannot leave a null delegate to invoke.
            EventHandler<CloseRequestEventArgs> handler = this.CloseRequest;
            if (handler != null)
            {
                try
                {
                    // A null dialog result means the close request carries no accepted or
                    // cancelled outcome.
                    handler(this, new CloseRequestEventArgs(null));
                }
                catch (Exception ex)
                {
                    // The exception is not swallowed: LogExceptionIfLoggerAvailable always
                    // rethrows as ApplicationException, so a throwing handler still fails the
                    // caller.
                    LogExceptionIfLoggerAvailable(ex);
                }
            }
        }

        /// <summary>
        /// Works like the parameterless overload but forwards dialogResult; for example,
        /// CloseActivePopUpCommand with no parameter passes true.
        /// </summary>
        public virtual void RaiseCloseRequest(bool? dialogResult)
        {
            EventHandler<CloseRequestEventArgs> handler = this.CloseRequest;
            if (handler != null)
            {
                try
                {
                    handler(this, new CloseRequestEventArgs(dialogResult));
                }
                catch (Exception ex)
                {
                    LogExceptionIfLoggerAvailable(ex);
                }
            }
        }

        /// <summary>
        /// Uses the same copy, invoke and rethrow-as-ApplicationException pattern as the close
        /// request methods.
        /// </summary>
        public virtual void RaiseActivateRequest()
        {
            EventHandler<EventArgs> handler = this.ActivateRequest;
            if (handler != null)
            {
                try
                {
                    handler(this, EventArgs.Empty);
                }
                catch (Exception ex)
                {
                    LogExceptionIfLoggerAvailable(ex);
                }
            }
        }

        protected virtual void OnWindowActivated()
        {
            // The lifecycle flags are set to true only in these four hooks and never reset here.
            // IsLoaded and IsUnloaded can therefore both be true, and an override that skips the
            // base call leaves its flag false.
            IsActivated = true;
        }

        protected virtual void OnWindowDeactivated()
        {
            IsDeactivated = true;
        }

        protected virtual void OnWindowLoaded()
        {
            IsLoaded = true;
        }

        protected virtual void OnWindowUnloaded()
        {
            IsUnloaded = true;
        }

        /// <summary>
        /// This is an empty hook run by CloseCommand; that command has an effect only through an
        /// override.
        /// </summary>
        protected virtual void OnWindowClose()
        {
        }
        #endregion Public methods

        #region Public Properties

        static Action<IUIVisualizerService> setupVisualizer;

        /// <summary>
        /// Static and shared by all view models. It is read only by FetchCoreServiceTypes, which
        /// passes it the container's IUIVisualizerService.
        /// </summary>
        public static Action<IUIVisualizerService> SetupVisualizer
        {
            get { return ViewModelBase.setupVisualizer; }
            set { ViewModelBase.setupVisualizer = value; }
        }

        private bool isCloseable = true;

        public bool IsCloseable
        {
            get { return isCloseable; }
            // This setter notifies on every assignment, even when the value is unchanged, as do
            // the four lifecycle flag setters below.
            set
            {
                isCloseable = value;
                NotifyPropertyChanged(isCloseableChangeArgs);
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification; ViewModelBaseEX overrides it with a
        /// notifying version.
        /// </summary>
        public virtual string DisplayName
        {
            get;
            set;
        }

        /// <summary>Activated状態を示す記号値を取得、設定する</summary>
        public bool IsActivated
        {
            get { return isActivated; }
            private set
            {
                isActivated = value;
                NotifyPropertyChanged(isActivatedChangeArgs);
            }
        }

        /// <summary>Deactived状態を示す記号値を取得、設定する</summary>
        public bool IsDeactivated
        {
            get { return isDeactivated; }
            private set
            {
                isDeactivated = value;
                NotifyPropertyChanged(isDeactivatedChangeArgs);
            }
        }

        /// <summary>Loaded状態を示す記号値を取得、設定する</summary>
        public bool IsLoaded
        {
            get { return isLoaded; }
            private set
            {
                isLoaded = value;
                NotifyPropertyChanged(isLoadedChangeArgs);
            }
        }

        /// <summary>Unloaded状態を示す記号値を取得、設定する</summary>
        public bool IsUnloaded
        {
            get { return isUnloaded; }
            private set
            {
                isUnloaded = value;
                NotifyPropertyChanged(isUnloadedChangeArgs);
            }
        }

        bool isUnloaded;
        bool isLoaded;
        bool isDeactivated;
        bool isActivated;

        /// <summary>Logger を取得、設定する</summary>
        [Unity.Dependency]
        public Slf.ILogger Logger { get; set; }

        /// <summary>Activated時に実行するCommandを取得する</summary>
        public SimpleCommand<object, object> ActivatedCommand
        {
            get { return activatedCommand; }
        }

        /// <summary>非Activated時に実行するCommandを取得する</summary>
        public SimpleCommand<object, object> DeactivatedCommand
        {
            get { return deactivatedCommand; }
        }

        /// <summary>Loaded時に実行するCommandを取得する</summary>
        public SimpleCommand<object, object> LoadedCommand
        {
            get { return loadedCommand; }
        }

        /// <summary>Unloaded時に実行するCommandを取得する</summary>
        public SimpleCommand<object, object> UnloadedCommand
        {
            get { return unloadedCommand; }
        }

        /// <summary>Close時に実行するCommandを取得する</summary>
        public SimpleCommand<object, object> CloseCommand
        {
            get { return closeCommand; }
        }

        /// <summary>ポップアップを閉じる時に実行するCommandを取得する</summary>
        public SimpleCommand<object, object> CloseActivePopUpCommand
        {
            get { return closeActivePopUpCommand; }
        }

        #endregion // Public Properties

        #region Workspace関連

        public event EventHandler<EventArgs> CloseWorkSpace;

        /// <summary>
        /// ワークスペースを閉じるコマンド
        /// </summary>
        public SimpleCommand<object, object> CloseWorkSpaceCommand
        {
            get
            {
                return closeWorkSpaceCommand;
            }
        }

        SimpleCommand<object, object> closeWorkSpaceCommand;

        /// <summary>
        /// Unlike the Raise methods, a handler exception here is swallowed and only written to the
        /// console, so the command's caller never sees it.
        /// </summary>
        private void ExecuteCloseWorkSpaceCommand()
        {
            var handler = CloseWorkSpace;
            if (handler != null)
            {
                try
                {
                    handler(this, EventArgs.Empty);
                }
                catch
                {
                    Console.WriteLine("Error firing CloseWorkSpace event");
                }
            }
        }

        #endregion // Workspace関連

        #region Static Private Methods

        /// <summary>
        /// isInitialised is reset first and set true only after the resolution and the optional
        /// callback both succeed. Any failure leaves it false, so the next constructor tries again.
        /// </summary>
        static void FetchCoreServiceTypes()
        {
            try
            {
                isInitialised = false;
                // Resolved from the process-wide Unity container, which must already know
                // IUIVisualizerService when the first view model is constructed.
                IUIVisualizerService visualizerService = Obtato.Seikyu.BizLogic.DI.UnitySingleton.Container.Resolve<IUIVisualizerService>();
                if(SetupVisualizer != null)
                {
                    SetupVisualizer(visualizerService);
                }
                isInitialised = true;
            }
            catch (Exception ex)
            {
                LogExceptionIfLoggerAvailable(ex);
            }
        }

        static bool isInitialised;

        #endregion // Static Private Methods

        #region Event Invocation Helper

        /// <summary>
        /// Converts the command parameter into a dialog result. A bool is used as is, and anything
        /// else is parsed from its string form, so "False" gives false. A null parameter, or text
        /// bool.TryParse rejects such as "yes", gives true.
        /// </summary>
        private void OnCloseActivePopUp(object param)
        {
            if (param is bool)
            {
                this.RaiseCloseRequest((bool)param);
            }
            else
            {
                bool result = true;
                if (param != null && bool.TryParse(param.ToString(), out result))
                {
                    this.RaiseCloseRequest(result);
                }
                else
                {
                    this.RaiseCloseRequest(true);
                }
            }
        }

        /// <summary>
        /// The logger comes from the container rather than the instance's Logger property because
        /// this method is static. A failed resolution is ignored and only skips logging.
        /// </summary>
        static void LogExceptionIfLoggerAvailable(Exception ex)
        {
            Slf.ILogger logger = null;
            try
            {
                logger = UnitySingleton.Container.Resolve<Slf.ILogger>();
            }
            catch
            {
            }

            if (logger != null)
            {
                logger.Error("An error occurred", new object[] { ex });
            }

            // This always throws, logged or not, carrying only the original message rather than
            // the exception itself, so callers never continue past this method.
            throw new ApplicationException(ex.Message);
        }

        #endregion // MyRegion

        #region Properties

        /// <summary>
        /// Cached event arguments, one per property, reused by the setters above instead of
        /// allocating a new one for each notification.
        /// </summary>
        private static PropertyChangedEventArgs isCloseableChangeArgs = ObservableHelper.CreateArgs<ViewModelBase>(x => x.IsCloseable);
        private static PropertyChangedEventArgs isActivatedChangeArgs = ObservableHelper.CreateArgs<ViewModelBase>(x => x.IsActivated);
        private static PropertyChangedEventArgs isDeactivatedChangeArgs = ObservableHelper.CreateArgs<ViewModelBase>(x => x.IsDeactivated);
        private static PropertyChangedEventArgs isLoadedChangeArgs = ObservableHelper.CreateArgs<ViewModelBase>(x => x.IsLoaded);
        private static PropertyChangedEventArgs isUnloadedChangeArgs = ObservableHelper.CreateArgs<ViewModelBase>(x => x.IsUnloaded);

        #endregion

        #region Debugging Aides

        #region Verify Property Name

        /// <summary>
        /// Warns the developer if this object does not have
        /// a public property with the specified name. This 
        /// method does not exist in a Release build.
        /// </summary>
        /// <param name="propertyName"></param>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            // Verify that the property name matches a real,  
            // public, instance property on this object.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                string msg = "Invalid property name: " + propertyName;

                // msg is used only when throwing; with ThrowOnInvalidPropertyName false, an
                // unknown name passes without any effect.
                if (this.ThrowOnInvalidPropertyName)
                    throw new Exception(msg);
            }
        }

        /// <summary>
        /// Returns whether an exception is thrown
        /// when an invalid property name is passed to the VerifyPropertyName method.
        /// The default value is false, but subclasses used by unit tests might 
        /// override this property's getter to return true.
        /// </summary>
        protected virtual bool ThrowOnInvalidPropertyName { get; private set; }

        #endregion // Verify Property Name

        #endregion // Debugging Aides

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(PropertyChangedEventArgs args)
        {
            // The local copy guards against the last subscriber detaching between the null check
            // and the call.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Returns null, not an empty array, when nothing is subscribed.
        /// </summary>
        public Delegate[] GetINPCSubscribers()
        {
            return PropertyChanged != null ? PropertyChanged.GetInvocationList() : null;
        }

        #endregion

        #region IDisposable のメンバー

        /// <summary>
        /// OnDispose runs first so that overrides can clean up. Overrides should call the base
        /// method to keep the Mediator unregistration.
        /// </summary>
        public void Dispose()
        {
            this.OnDispose();
            GC.SuppressFinalize(this);
        }

        protected virtual void OnDispose()
        {
            Mediator.Instance.Unregister(this);
        }

        #endregion
    }
}
