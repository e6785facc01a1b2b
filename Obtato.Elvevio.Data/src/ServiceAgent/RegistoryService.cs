/*
 * Reads and writes typed values in the Windows registry under a root key path, with each value
 * addressed by a RegistoryKey's optional subkey path and name. Every Read and Write method goes
 * through ReadRegistryValue or WriteRegistry and rethrows failures via HandleError. The TryRead
 * and TryWrite variants swallow those exceptions, returning false, plus the key's Default for
 * reads. Bools are kept as DWORD 0 or 1 and enums as strings. Subclasses change the hive through
 * HKey and the location through APPLICATION_ROOT_KEY_PATH, and InitializeRegistry seeds missing
 * values from defaults.
 */
using System;
using Microsoft.Win32;
using Slf;
using Unity;
using Obtato.Elvevio.Domain;

namespace Obtato.Elvevio.Data.ServiceAgent
{
    public class RegistoryService : IRegistoryService
    {
        /// <summary>
        /// Injected by Unity; HandleError logs through it, so it must be set before any call that
        /// can fail.
        /// </summary>
        [Dependency]
        public ILogger Logger { get; set; }

        private static readonly string READ_ERROR_MESSAGE = Properties.Resources.Log_RegReadError;
        private static readonly string WRITE_ERROR_MESSAGE = Properties.Resources.Log_RegWriteError;

        private Exception HandleError(Exception ex, string message)
        {
            // NotSupportedException passes through unlogged and unwrapped, so the out-of-range
            // value error from ReadBool keeps its type.
            if (ex is NotSupportedException)
            {
                return ex;
            }
            
            Logger.Error(ex, "{0}{1}", message, ex.Message);
            // Every other failure is logged with the message prefix and rethrown as
            // DataServiceException, with the original as the inner exception.
            return new DataServiceException(ex.Message, ex);
        }

        /// <summary>
        /// ベースとなるレジストリのキーのパス
        /// サブクラスではこれを変えて、利用方法を変えたりする
        /// </summary>
        protected virtual string APPLICATION_ROOT_KEY_PATH => String.Format(@"Software\Obtato\{0}\{1}\WPFLayouter", ElvevioEnvironment.Product, ElvevioEnvironment.VersionForReg);

        public string ReadString(RegistoryKey key)
        {
            try
            {
                // A missing value name yields null here without an exception; a missing root or
                // subkey makes ReadRegistryValue throw, and that error is wrapped.
                return ReadRegistryValue<string>(key);
            }
            catch (Exception ex)
            {
                throw HandleError(ex, READ_ERROR_MESSAGE);
            }
        }
        public int ReadInt(RegistoryKey key)
        {
            try
            {
                // For a missing value, unboxing null throws NullReferenceException; a value stored
                // as a kind other than DWORD fails the cast.
                return ReadRegistryValue<int>(key);
            }
            catch (Exception ex)
            {
                throw HandleError(ex, READ_ERROR_MESSAGE);
            }
        }
        public bool ReadBool(RegistoryKey key)
        {
            try
            {
                // Only 0 and 1 are accepted. A stored 2, for example, raises
                // NotSupportedException, which HandleError returns unchanged.
                int val = ReadRegistryValue<int>(key);
                if (val == 0)
                {
                    return false;
                }
                else if (val == 1)
                {
                    return true;
                }
                else
                {
                    throw new NotSupportedException(String.Format("Registry bool type Value : {0}", val.ToString()));
                }
            }
            catch (Exception ex)
            {
                throw HandleError(ex, READ_ERROR_MESSAGE);
            }
        }
        public T ReadEnum<T>(RegistoryKey key)
        {
            try
            {
                string val = ReadRegistryValue<string>(key);
                // Enum.Parse here is case-sensitive and throws on an unknown name or on null, as
                // with a missing value.
                return (T) Enum.Parse(typeof(T), val);
            }
            catch (Exception ex)
            {
                throw HandleError(ex, READ_ERROR_MESSAGE);
            }
        }
        public byte[] ReadBinary(RegistoryKey key)
        {
            try
            {
                byte[] val = ReadRegistryValue<byte[]>(key);
                return val;
            }
            catch (Exception ex)
            {
                throw HandleError(ex, READ_ERROR_MESSAGE);
            }
        }

        /// <summary>
        /// On any exception, val falls back to key.Default and the result is false; a missing
        /// string value reads as null and still returns true.
        /// </summary>
        public bool TryReadString(RegistoryKey key, out String val)
        {
            try
            {
                val = ReadString(key);
            }
            catch
            {
                val = key.Default as string;
                return false;
            }

            return true;
        }
        public bool TryReadInt(RegistoryKey key, out int val)
        {
            try
            {
                val = ReadInt(key);
            }
            catch
            {
                // Precondition: key.Default must be a boxed int, or this cast throws out of the
                // catch block.
                val = (int)key.Default;
                return false;
            }

            return true;
        }
        public bool TryReadBool(RegistoryKey key, out bool val)
        {
            try
            {
                val = ReadBool(key);
            }
            catch
            {
                val = (bool)key.Default;
                return false;
            }

            return true;
        }
        public bool TryReadEnum<T>(RegistoryKey key, out T val)
        {
            try
            {
                val = ReadEnum<T>(key);
            }
            catch
            {
                // The key must be a RegistoryKeyEnum of the same T for this cast to succeed.
                val = (T)key.Default;
                return false;
            }

            return true;
        }
        public bool TryReadBinary(RegistoryKey key, out byte[] val)
        {
            try
            {
                val = ReadBinary(key);
            }
            catch
            {
                val = (byte[])key.Default;
                return false;
            }

            return true;
        }

        // 書き込み
        public virtual void WriteString(RegistoryKey key, string val)
        {
            // The Write methods are virtual so that a subclass can refuse writes, as
            // RegistoryServiceHKLM does.
            try
            {
                WriteRegistry(key, val);
            }
            catch (Exception ex)
            {
                throw HandleError(ex, WRITE_ERROR_MESSAGE);
            }
        }
        public virtual void WriteInt(RegistoryKey key, int val)
        {
            try
            {
                WriteRegistry(key, val);
            }
            catch (Exception ex)
            {
                throw HandleError(ex, WRITE_ERROR_MESSAGE);
            }
        }
        public virtual void WriteBool(RegistoryKey key, bool val)
        {
            try
            {
                // Mirrors ReadBool: true is stored as DWORD 1 and false as 0.
                int regVal = (val) ? 1 : 0;
                WriteRegistry(key, regVal);
            }
            catch (Exception ex)
            {
                throw HandleError(ex, WRITE_ERROR_MESSAGE);
            }
        }
        public virtual void WriteEnum<T>(RegistoryKey key, T val)
        {
            try
            {
                // Stored as the enum's name; for example, WindowState.Maximized becomes
                // "Maximized", which ReadEnum parses back.
                WriteRegistry(key, val.ToString());
            }
            catch (Exception ex)
            {
                throw HandleError(ex, WRITE_ERROR_MESSAGE);
            }
        }
        public virtual void WriteBinary(RegistoryKey key, byte[] val)
        {
            try
            {
                WriteRegistry(key, val);
            }
            catch (Exception ex)
            {
                throw HandleError(ex, WRITE_ERROR_MESSAGE);
            }
        }

        /// <summary>
        /// The Try variants call the virtual Write methods and swallow whatever those throw.
        /// RegistoryServiceHKLM overrides the Try methods too, so there they throw instead.
        /// </summary>
        public virtual bool TryWriteString(RegistoryKey key, string val)
        {
            try
            {
                WriteString(key, val);
            }
            catch
            {
                return false;
            }

            return true;
        }
        public virtual bool TryWriteInt(RegistoryKey key, int val)
        {
            try
            {
                WriteInt(key, val);
            }
            catch
            {
                return false;
            }

            return true;
        }
        public virtual bool TryWriteBool(RegistoryKey key, bool val)
        {
            try
            {
                WriteBool(key, val);
            }
            catch
            {
                return false;
            }

            return true;
        }
        public virtual bool TryWriteEnum<T>(RegistoryKey key, T val)
        {
            try
            {
                WriteEnum(key, val);
            }
            catch
            {
                return false;
            }

            return true;
        }
        public virtual bool TryWriteBinary(RegistoryKey key, byte[] val)
        {
            try
            {
                WriteBinary(key, val);
            }
            catch
            {
                return false;
            }

            return true;
        }

        private T ReadRegistryValue<T>(RegistoryKey key)
        {
            RegistryKey rootKey = null;
            RegistryKey subKey = null;

            try
            {
                // OpenSubKey returns null when the root path is absent, and the GetValue call
                // below then throws NullReferenceException; the same holds for a missing subkey.
                rootKey = HKey.OpenSubKey(APPLICATION_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadSubTree);

                if (key.HasPath)
                {
                    subKey = rootKey.OpenSubKey(key.Path);
                    // The stored value is cast directly; the registry returns DWORDs as int,
                    // strings as string and binary values as byte[], matching what
                    // GetRegistryValueKind writes.
                    return (T) subKey.GetValue(key.Name);
                }
                else
                {
                    return (T) rootKey.GetValue(key.Name);
                }
            }
            finally
            {
                // Both handles are closed even when GetValue or the cast throws.
                if (rootKey != null) { rootKey.Close(); }
                if (subKey != null) { subKey.Close(); }
            }
        }

        /// <summary>
        /// Checks only that the root path exists; any exception counts as not found.
        /// </summary>
        public bool IsRootKeyFound()
        {
            RegistryKey rootKey = null;

            try
            {
                rootKey =
                    HKey.OpenSubKey(this.APPLICATION_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadSubTree);
                return (rootKey != null);
            }
            catch
            {
                return false;
            }
            finally
            {
                if (rootKey != null) { rootKey.Close(); }
            }
        }

        public int ReadWindowPos(RegistoryKey key)
        {
            // Only the four geometry keys pass this reference check. Any other key, including
            // WindowGeneralWindowState, throws NotSupportedException before the registry is
            // touched. Failures in this method are not logged or wrapped through HandleError.
            if ((key != RegistoryKey.WindowGeneralWindowHeight)
                && (key != RegistoryKey.WindowGeneralWindowWidth)
                && (key != RegistoryKey.WindowGeneralWindowPosX)
                && (key != RegistoryKey.WindowGeneralWindowPosY))
            {
                throw new NotSupportedException();
            }

            RegistryKey rootKey = null;
            RegistryKey subKey = null;

            try
            {
                rootKey = HKey.OpenSubKey(APPLICATION_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadSubTree);

                subKey = rootKey.OpenSubKey(key.Path);
                return (int)subKey.GetValue(key.Name);
            }
            finally
            {
                if (rootKey != null) { rootKey.Close(); }
                if (subKey != null) { subKey.Close(); }
            }
        }

        private void WriteRegistry<T>(RegistoryKey key, T val)
        {
            RegistryKey rootKey = null;
            RegistryKey subKey = null;

            try
            {
                // The root must already exist, which InitializeRegistry or CreateSubKey ensure;
                // otherwise rootKey is null and the next OpenSubKey or SetValue throws.
                rootKey = HKey.OpenSubKey(APPLICATION_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadWriteSubTree);
                // The value kind comes from T, not from the key. WriteBool passes an int, so bools
                // become DWORD, and WriteEnum passes a string.
                RegistryValueKind regValKind = GetRegistryValueKind <T>();

                if (key.HasPath)
                {
                    subKey = rootKey.OpenSubKey(key.Path, RegistryKeyPermissionCheck.ReadWriteSubTree);
                    subKey.SetValue(key.Name, val, regValKind);
                }
                else
                {
                    rootKey.SetValue(key.Name, val, regValKind);
                }
            }
            finally
            {
                if (rootKey != null) { rootKey.Close(); }
                if (subKey != null) { subKey.Close(); }
            }
        }

        /// <summary>
        /// Every type other than int and byte[], including the strings WriteEnum produces, is
        /// stored as a String value.
        /// </summary>
        private static RegistryValueKind GetRegistryValueKind<T>()
        {
            RegistryValueKind regValKind;
            if (typeof(T) == typeof(int))
            {
                regValKind = RegistryValueKind.DWord;
            }
            else if (typeof(T) == typeof(byte[]))
            {
                regValKind = RegistryValueKind.Binary;
            }
            else
            {
                regValKind = RegistryValueKind.String;
            }
            return regValKind;
        }

        /// <summary>
        /// Uses the current-user hive by default; RegistoryServiceHKLM overrides this with
        /// LocalMachine.
        /// </summary>
        protected virtual RegistryKey HKey => Microsoft.Win32.Registry.CurrentUser;

        public virtual void InitializeRegistry(RegistoryKey key)
        {
            HKey.CreateSubKey(APPLICATION_ROOT_KEY_PATH);

            // Dispatches on the boxed default's runtime type: int and byte[] are written as they
            // are, and bool as 0 or 1. Everything else, including enum defaults such as
            // WindowState.Maximized, is written as a string through ToString. Default must not be
            // null.
            Type valType = key.Default.GetType();

            if (valType == typeof(int))
            {
                InitializeRegistry<int>(key);
            }
            else if (valType == typeof(byte[]))
            {
                InitializeRegistry<byte[]>(key);
            }
            else if (valType == typeof(bool))
            {
                InitializeRegistryBoolean(key);
            }
            else
            {
                InitializeRegistryString(key);
            }
        }

        private void InitializeRegistry<T>(RegistoryKey key)
        {
            // Existing values are never overwritten, so stored settings survive repeated
            // initialization.
            if (IsKeyFound(key))
            {
                return;
            }

            T defVal = (T)key.Default;
            CreateSubKey(key);
            WriteRegistry(key, defVal);
        }

        private void InitializeRegistryBoolean(RegistoryKey key)
        {
            if (IsKeyFound(key))
            {
                return;
            }

            int defVal = ((bool)key.Default) ? 1 : 0;
            CreateSubKey(key);
            WriteRegistry(key, defVal);
        }

        private void InitializeRegistryString(RegistoryKey key)
        {
            if (IsKeyFound(key))
            {
                return;
            }

            string defVal = key.Default.ToString();
            CreateSubKey(key);
            WriteRegistry(key, defVal);
        }

        /// <summary>
        /// Any failure, such as a missing root or subkey, counts as not found, which lets the
        /// InitializeRegistry routines seed the value.
        /// </summary>
        private bool IsKeyFound(RegistoryKey key)
        {
            RegistryKey hkey = null;
            RegistryKey subkey = null;

            try
            {
                hkey = HKey.OpenSubKey(this.APPLICATION_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadSubTree);

                if (key.HasPath)
                {
                    subkey = hkey.OpenSubKey(key.Path);
                    return (subkey.GetValue(key.Name) != null);
                }
                else
                {
                    return (hkey.GetValue(key.Name) != null);
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                if (hkey != null) { hkey.Close(); }
                if (subkey != null) { subkey.Close(); }
            }
        }

        /// <summary>
        /// Creates or opens the root key and, when the key has a Path, its subkey, so the following
        /// WriteRegistry can open both for writing.
        /// </summary>
        private void CreateSubKey(RegistoryKey key)
        {
            RegistryKey hkey = null;
            RegistryKey subkey = null;

            try
            {
                hkey = HKey.CreateSubKey(this.APPLICATION_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadWriteSubTree);

                if (key.HasPath)
                {
                    subkey = hkey.CreateSubKey(key.Path, RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
            }
            finally
            {
                if (hkey != null) { hkey.Close(); }
                if (subkey != null) { subkey.Close(); }
            }
        }
    }
}
