/*
 * Lets the product call into the license manager installed on the machine by binding the manager's
 * public methods to delegate fields of one shared instance. The registry lookup for the manager's
 * startup directory must run first; every path built here comes from it. Initialize(string) then
 * binds instance methods of ProxyEntryPoint in YmStartupUI.dll, and Initialize() binds the static
 * web proxy lookup in YmCommon.dll. InitializeProvider creates the deauthorization loader in a
 * separate domain. The stored directory and product path are also used to launch YmUpdate.exe, and
 * one center-download callback can be stored and invoked later.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Obtato.YmActivateProxy.Managed;

namespace Obtato.YmActivateProxy
{
    internal class ProxyManager
    {
        /// <summary>
        /// These fields stay null until Initialize(string) binds them, and invoking one earlier
        /// throws NullReferenceException. Once bound, all of them forward to one ProxyEntryPoint
        /// instance.
        /// </summary>
        public Func2 DoLicenseAuth;
        public Func1 GetActivateStatus;
        public Func1 GetProductGrade;
        public Func1 GetLicenseCount;
        public Func1 GetProductID;
        public Func3 GetObtatoRegNo;
        public Func1 GetCustomerNumber;
        public Func5 GetProductCaption;
        public Func2 ShowVersionInfoWindow;
        public Func1 ShowRegistUserDialog;
        public Func4 ViewNetworkSettingDialog;
        public Func6 GetCenterAutoReload;
        public Func6 GetOnlineUpdateExec;
        public Func6 GetOnlineModuleExec;
        public Func6 GetShiwakeAdvisorMode;
        public Func6 GetTimeOutSec;
        public Func7 GetShowObtatoInfo;
        public Func7 GetShowAllInfo;
        public Func7 GetShowFAQ;
        public Func7 GetQuickNavigatorClassicalModeSetting;
        public Func9 StartCenterDownload;
        public Func11 StartCenterDownloadWithCallback;
        public Func8 CancelCenterDownload;
        public Func7 IsCenterDownloadExecuting;
        public Func6 GetLastStatusOnCenterDownload;
        public Func5 GetLastErrorUrl;
        public Func10 SetMainWindowHandle;
        /// <summary>
        /// Bound by Initialize() to a static method, so it does not depend on a ProxyEntryPoint
        /// instance.
        /// </summary>
        public GetWebProxyDelegate GetWebProxy;

        /// <summary>
        /// Null until InitializeProvider succeeds; after that, the first loader is kept and reused.
        /// </summary>
        private IDeauthProviderLoader m_dauthProvider;
        private InstalledModule m_startupModule;
        /// <summary>
        /// Executable path given to Initialize(string); ExecuteOnlineUpdate puts it, quoted, at the
        /// front of the update command line.
        /// </summary>
        private string m_productExePath;
        /// <summary>
        /// Each SetCenterDownloadCallback call replaces it; while it is null,
        /// CenterDownloadCallback does nothing.
        /// </summary>
        private Callback m_CenterDownloadCallback;

        private static ProxyManager m_instance = null;

        public static ProxyManager Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new ProxyManager();
                }
                return m_instance;
            }
        }

        public IDeauthProviderLoader DauthProvider
        {
            get
            {
                return m_dauthProvider;
            }
        }

        public void Initialize()
        {
            try
            {
                // Needs m_startupModule, so calling this alone before Initialize(string) throws
                // NotInstalledStartupException from GetYmStartupPath.
                string module = GetYmStartupPath("YmCommon.dll");
                AssemblyName assemblyName = new AssemblyName();
                assemblyName.CodeBase = module;
                // A missing ProxyConfig type gives null, so the GetMethod call in
                // LoadMethodInfo(Type) throws; that exception is wrapped below.
                Type type = Assembly.Load(assemblyName).GetType("Obtato.YmCommon.BizLogic.Proxy.ProxyConfig");
                LoadMethodInfo(type);
            }
            catch (NotInstalledStartupException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new NotInstalledStartupException("ProxyEntryPointが作成できません", e);
            }
        }

        /// <summary>
        /// Looks the manager up in the registry, binds its entry point for the product, then the
        /// web proxy lookup.
        /// </summary>
        public void Initialize(string productExePath)
        {
            m_productExePath = productExePath;
            // Must precede both path builds below, since each reads m_startupModule.
            m_startupModule = InstalledModule.LoadFromRegistry(HasModuleStartupPath).FirstOrDefault();
            // If this throws, the parameterless Initialize never runs and GetWebProxy stays
            // unbound.
            CreateProxyEntryPoint(GetYmStartupPath("YmStartupUI.dll"), productExePath);
            Initialize();
        }

        public void InitializeProvider()
        {
            try
            {
                // At most one loader is created; repeated calls only write a debug message.
                if (m_dauthProvider != null)
                {
                    Debug.WriteLine("DeauthProviderLoaderはすでに初期化されています。");
                }
                else
                {
                    // If the registry lookup has not run, m_startupModule is null, and the
                    // resulting exception is wrapped as NotInstalledStartupException.
                    m_dauthProvider = DeauthProviderLoader.CreateDeauthProviderLoaderFromOtherDomain(m_startupModule.StartupPath);
                }
            }
            catch (NotInstalledStartupException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new NotInstalledStartupException("DeauthStatusProviderが作成できません", e);
            }
        }

        public void ExecuteOnlineUpdate(
                string productExePath)
        {
            try
            {
                // The argument string is the quoted stored executable path, a space, then the
                // given text. For example, a stored p.exe with argument -u gives "p.exe" -u. The
                // quotes keep a path containing spaces as one argument.
                string executableProductExePath = string.Format("\"{0}\"", m_productExePath);
                productExePath = string.Join(" ", executableProductExePath, productExePath);
                string module = m_startupModule.StartupPath;
                module = Path.Combine(module, "YmUpdate.exe");
                ProcessStartInfo psInfo = new ProcessStartInfo(
                        module,
                        productExePath);
                psInfo.WindowStyle = ProcessWindowStyle.Normal;
                Process.Start(psInfo);
            }
            catch (Exception)
            {
                // Any failure, including a null startup module or a launch error, shows the
                // message box instead of propagating.
                ShowCannotStartupMessage();
            }
        }

        public void SetCenterDownloadCallback(Callback callback)
        {
            m_CenterDownloadCallback = callback;
        }

        public void CenterDownloadCallback(int id)
        {
            // With no stored callback, the id is dropped.
            if (null != m_CenterDownloadCallback)
            {
                m_CenterDownloadCallback(id);
            }
        }

        private static bool HasModuleStartupPath(
                InstalledModule module)
        {
            return !string.IsNullOrEmpty(module.StartupPath);
        }

        private string GetYmStartupPath(
                string fileName)
        {
            InstalledModule startupModule = m_startupModule;
            // Null means the registry lookup has not run or found no module with a startup path.
            if (startupModule == null)
            {
                throw new NotInstalledStartupException("Norvale ライセンス認証管理が取得できません。", null);
            }
            string startupPath = startupModule.StartupPath;
            if (startupPath != null)
            {
                return Path.Combine(startupPath, fileName);
            }
            throw new NotInstalledStartupException("レジストリキーが見つかりません。", null);
        }

        private void CreateProxyEntryPoint(string ymStartupPath,
                                           string ymStartupUIExePath)
        {
            try
            {
                // Here ymStartupPath is the full path of YmStartupUI.dll, and ymStartupUIExePath
                // is the product executable path from Initialize(string), which goes to the
                // ProxyEntryPoint constructor.
                Debug.WriteLine("ProxyManager::CreateProxyEntryPoint()");

                AssemblyName assemblyName = new AssemblyName();
                assemblyName.CodeBase = ymStartupPath;
                Type type = Assembly.Load(assemblyName).GetType("Obtato.YmActivate.ProxyEntryPoint");

                object[] args = new object[]
                {
                    ymStartupUIExePath
                };

                object instance = null;
                try
                {
                    // Needs a public constructor that takes one string. A missing type or
                    // constructor, or an exception thrown inside the constructor, is reported as a
                    // failed instance creation.
                    instance = Activator.CreateInstance(type, args);
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex);
                    throw new NotInstalledStartupException("インスタンスの生成が失敗しました", ex, true);
                }
                LoadMethodInfo(instance, type);
            }
            catch (NotInstalledStartupException)
            {
                throw;
            }
            catch (Exception e)
            {
                Debug.WriteLine(e);
                throw new NotInstalledStartupException("ProxyEntryPointが作成できません", e);
            }
        }

        private void LoadMethodInfo(object instance,
                                    Type type)
        {
            // Each method is looked up by name as public and instance. A missing method gives a
            // null MethodInfo, and that or a signature mismatch makes CreateDelegate throw, which
            // the caller wraps as NotInstalledStartupException.
            DoLicenseAuth = (Func2)Delegate.CreateDelegate(
                    typeof(Func2), instance, type.GetMethod("DoLicenseAuth", BindingFlags.Public | BindingFlags.Instance));

            GetActivateStatus = (Func1)Delegate.CreateDelegate(
                    typeof(Func1), instance, type.GetMethod("GetActivateStatus", BindingFlags.Public | BindingFlags.Instance));

            GetProductGrade = (Func1)Delegate.CreateDelegate(
                    typeof(Func1), instance, type.GetMethod("GetProductGrade", BindingFlags.Public | BindingFlags.Instance));

            GetLicenseCount = (Func1)Delegate.CreateDelegate(
                    typeof(Func1), instance, type.GetMethod("GetLicenseCount", BindingFlags.Public | BindingFlags.Instance));

            GetProductID = (Func1)Delegate.CreateDelegate(
                    typeof(Func1), instance, type.GetMethod("GetProductID", BindingFlags.Public | BindingFlags.Instance));

            GetObtatoRegNo = (Func3)Delegate.CreateDelegate(
                    typeof(Func3), instance, type.GetMethod("GetObtatoRegNo", BindingFlags.Public | BindingFlags.Instance));

            GetCustomerNumber = (Func1)Delegate.CreateDelegate(
                    typeof(Func1), instance, type.GetMethod("GetCustomerNumber", BindingFlags.Public | BindingFlags.Instance));

            GetProductCaption = (Func5)Delegate.CreateDelegate(
                    typeof(Func5), instance, type.GetMethod("GetProductCaption", BindingFlags.Public | BindingFlags.Instance));

            ShowVersionInfoWindow = (Func2)Delegate.CreateDelegate(
                    typeof(Func2), instance, type.GetMethod("ShowVersionInfoWindow", BindingFlags.Public | BindingFlags.Instance));

            ShowRegistUserDialog = (Func1)Delegate.CreateDelegate(
                    typeof(Func1), instance, type.GetMethod("ShowRegistUserDialog", BindingFlags.Public | BindingFlags.Instance));

            ViewNetworkSettingDialog = (Func4)Delegate.CreateDelegate(
                    typeof(Func4), instance, type.GetMethod("ViewNetworkSettingDialog", BindingFlags.Public | BindingFlags.Instance));

            GetCenterAutoReload = (Func6)Delegate.CreateDelegate(
                    typeof(Func6), instance, type.GetMethod("GetCenterAutoReload", BindingFlags.Public | BindingFlags.Instance));

            GetOnlineUpdateExec = (Func6)Delegate.CreateDelegate(
                    typeof(Func6), instance, type.GetMethod("GetOnlineUpdateExec", BindingFlags.Public | BindingFlags.Instance));

            GetOnlineModuleExec = (Func6)Delegate.CreateDelegate(
                    typeof(Func6), instance, type.GetMethod("GetOnlineModuleExec", BindingFlags.Public | BindingFlags.Instance));

            GetShiwakeAdvisorMode = (Func6)Delegate.CreateDelegate(
                    typeof(Func6), instance, type.GetMethod("GetShiwakeAdvisorMode", BindingFlags.Public | BindingFlags.Instance));

            GetTimeOutSec = (Func6)Delegate.CreateDelegate(
                    typeof(Func6), instance, type.GetMethod("GetTimeOutSec", BindingFlags.Public | BindingFlags.Instance));

            GetShowObtatoInfo = (Func7)Delegate.CreateDelegate(
                    typeof(Func7), instance, type.GetMethod("GetShowObtatoInfo", BindingFlags.Public | BindingFlags.Instance));

            GetShowAllInfo = (Func7)Delegate.CreateDelegate(
                    typeof(Func7), instance, type.GetMethod("GetShowAllInfo", BindingFlags.Public | BindingFlags.Instance));

            GetShowFAQ = (Func7)Delegate.CreateDelegate(
                    typeof(Func7), instance, type.GetMethod("GetShowFAQ", BindingFlags.Public | BindingFlags.Instance));

            GetQuickNavigatorClassicalModeSetting = (Func7)Delegate.CreateDelegate(
                    typeof(Func7), instance, type.GetMethod("GetQuickNavigatorClassicalModeSetting", BindingFlags.Public | BindingFlags.Instance));

            StartCenterDownload = (Func9)Delegate.CreateDelegate(
                    typeof(Func9), instance, type.GetMethod("StartCenterDownload", BindingFlags.Public | BindingFlags.Instance));

            StartCenterDownloadWithCallback = (Func11)Delegate.CreateDelegate(
                    typeof(Func11), instance, type.GetMethod("StartCenterDownloadWithCallback", BindingFlags.Public | BindingFlags.Instance));

            CancelCenterDownload = (Func8)Delegate.CreateDelegate(
                    typeof(Func8), instance, type.GetMethod("CancelCenterDownload", BindingFlags.Public | BindingFlags.Instance));

            IsCenterDownloadExecuting = (Func7)Delegate.CreateDelegate(
                    typeof(Func7), instance, type.GetMethod("IsCenterDownloadExecuting", BindingFlags.Public | BindingFlags.Instance));

            // The method returns an enum, which does not bind to int() everywhere: bind it in its
            // own return type and convert.
            MethodInfo lastStatusMethod = type.GetMethod("GetLastStatusOnCenterDownload", BindingFlags.Public | BindingFlags.Instance);
            // Func<T> over the declared return type requires the method to take no parameters, or
            // CreateDelegate throws.
            Delegate lastStatus = Delegate.CreateDelegate(
                    typeof(Func<>).MakeGenericType(lastStatusMethod.ReturnType), instance, lastStatusMethod);
            // DynamicInvoke boxes the enum value, and Convert.ToInt32 returns its underlying
            // number; for example, a member declared as 2 gives 2. The reflection call is repeated
            // on every invocation.
            GetLastStatusOnCenterDownload = () => Convert.ToInt32(lastStatus.DynamicInvoke());

            GetLastErrorUrl = (Func5)Delegate.CreateDelegate(
                    typeof(Func5), instance, type.GetMethod("GetLastErrorUrl", BindingFlags.Public | BindingFlags.Instance));

            SetMainWindowHandle = (Func10)Delegate.CreateDelegate(
                    typeof(Func10), instance, type.GetMethod("SetMainWindowHandle", BindingFlags.Public | BindingFlags.Instance));
        }

        private void LoadMethodInfo(Type type)
        {
            // The null target binds ProxyConfig's static GetProxy.
            GetWebProxy = (GetWebProxyDelegate)Delegate.CreateDelegate(
                typeof(GetWebProxyDelegate), null, type.GetMethod("GetProxy", BindingFlags.Public | BindingFlags.Static));
        }

        private void ShowCannotStartupMessage()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("Norvale製品を起動することができません。");
            builder.AppendLine("（製品の認証状態を確認するためのコンポーネントが存在しません）");
            builder.AppendLine("Norvale ライセンス認証管理の再インストールを行って下さい。");
            builder.AppendLine();
            // The box is modal, with one OK button and the Hand icon; the call returns once the
            // user closes it.
            MessageBox.Show(
                    builder.ToString(),
                    "ライセンス認証",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
        }
    }
}
