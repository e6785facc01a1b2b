/*
 * Binds operation-log methods of an OperationLogger18 object from the manager's YmCommon.dll and
 * exposes them through one shared instance. Initialize looks up the first registered module that
 * has a startup path and loads YmCommon.dll from that directory. It then creates the logger with
 * its parameterless constructor and binds four of its instance methods. Initialize must succeed
 * before SetProductType, WriteOpeLogString or FlushOpeLog are called. Any initialization failure
 * reaches the caller as NotInstalledStartupException.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Obtato.YmActivateProxy
{
    /// <summary>
    /// Singleton bridge to OperationLogger18 in the manager's YmCommon.dll; delegates stay null
    /// until Initialize binds them.
    /// </summary>
    internal class OpeLogProxyManager17
    {
        public LogFunc7_17 FlushOpeLog;
        public LogFunc1_17 SetProductTypeDelegate;
        private LogFunc2_17 AttachProxyManagerFunctionsDelegate;
        private LogFunc3_17 WriteOpeLogStringDelegate;
        private InstalledModule m_startupModule;

        private static OpeLogProxyManager17 m_instance = null;

        public static OpeLogProxyManager17 Instance
        {
            get
            {
                // The first access creates the instance; later accesses return that same object.
                if (m_instance == null)
                {
                    m_instance = new OpeLogProxyManager17();
                }

                return m_instance;
            }
        }

        public void SetProductType(uint productType)
        {
            // Passes 0 as the logger's second argument, then calls AttachProxyManagerFunctions
            // with all three arguments null. Both delegates must already be bound.
            SetProductTypeDelegate(productType, 0);
            AttachProxyManagerFunctionsDelegate(null, null, null);
        }

        public void WriteOpeLogString(string key, string value)
        {
            WriteOpeLogStringDelegate(key, value);
        }

        #region Private Method

        private static bool HasModuleStartupPath(
                InstalledModule module)
        {
            // Registry filter: a module counts only when StartupPath is non-empty, so Initialize
            // never picks an entry without a directory.
            return !string.IsNullOrEmpty(module.StartupPath);
        }

        public void Initialize()
        {
            try
            {
                // No match leaves the field null, and GetYmStartupPath then throws
                // NotInstalledStartupException.
                m_startupModule = InstalledModule.LoadFromRegistry(HasModuleStartupPath).FirstOrDefault();
                string ProxyEntryPointPath = GetYmStartupPath("YmCommon.dll");
                CreateProxyEntryPoint(ProxyEntryPointPath);
            }
            catch (NotInstalledStartupException)
            {
                // Exceptions that are already specific pass through unchanged; anything else is
                // wrapped, so callers need to catch only NotInstalledStartupException.
                throw;
            }
            catch (Exception e)
            {
                throw new NotInstalledStartupException("OperationLogger17が作成できません", e);
            }
        }

        private string GetYmStartupPath(
                string fileName)
        {
            InstalledModule module = m_startupModule;
            if (module == null)
            {
                throw new NotInstalledStartupException("Norvale ライセンス認証管理が取得できません。", null);
            }

            // ライセンス認証管理のスタートアップパスを取得
            string startupPath = module.StartupPath;
            if (startupPath != null)
            {
                return Path.Combine(startupPath, fileName);
            }

            throw new NotInstalledStartupException("レジストリキーが見つかりません。", null);
        }

        private void CreateProxyEntryPoint(
                string modulePath)
        {
            try
            {
                AssemblyName assemblyName = new AssemblyName();
                // With only CodeBase set, Assembly.Load loads the assembly from that file path.
                assemblyName.CodeBase = modulePath;
                // A missing type yields null here, which makes Activator.CreateInstance throw;
                // that failure is reported as a failed instance creation.
                Type type = Assembly.Load(assemblyName).GetType("Obtato.YmCommon.OpeLog.OperationLogger18");

                object instance = null;
                try
                {
                    instance = Activator.CreateInstance(type);
                }
                catch (Exception ex)
                {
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
                throw new NotInstalledStartupException("OperationLogger17が作成できません", e);
            }
        }

        /// <summary>
        /// Method names must match OperationLogger18's public instance methods, or CreateDelegate
        /// throws and the load is reported as not installed.
        /// </summary>
        private void LoadMethodInfo(
                object instance,
                Type type)
        {
            // Every delegate is bound to the one created instance, so all calls reach the same
            // logger object.
            SetProductTypeDelegate = (LogFunc1_17)Delegate.CreateDelegate(
                    typeof(LogFunc1_17), instance, type.GetMethod("SetProductType", BindingFlags.Public | BindingFlags.Instance));

            AttachProxyManagerFunctionsDelegate = (LogFunc2_17)Delegate.CreateDelegate(
                    typeof(LogFunc2_17), instance, type.GetMethod("AttachProxyManagerFunctions", BindingFlags.Public | BindingFlags.Instance));

            WriteOpeLogStringDelegate = (LogFunc3_17)Delegate.CreateDelegate(
                    typeof(LogFunc3_17), instance, type.GetMethod("WriteOpeLogString", BindingFlags.Public | BindingFlags.Instance));

            FlushOpeLog = (LogFunc7_17)Delegate.CreateDelegate(
                    typeof(LogFunc7_17), instance, type.GetMethod("FlushOpeLog", BindingFlags.Public | BindingFlags.Instance));
        }

        #endregion
    }
}
