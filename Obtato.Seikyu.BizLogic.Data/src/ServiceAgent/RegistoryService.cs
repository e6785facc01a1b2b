/*
 * Stores and loads application settings in the Windows registry under one application root key,
 * taking the hive from the overridable HKey and the path from the overridable root-path property.
 * The public Read and Write methods funnel into the private generic ReadRegistryValue and
 * WriteRegistry, which open the root and, when the key has one, its subpath. The Try variants turn
 * exceptions into a false result and, for reads, fall back to the key's default. Writes only open
 * existing keys, so InitializeRegistry must first create the root, the subkey and the default
 * value. Subclasses redirect the hive or the root path, and the HKLM variant throws from its
 * Write, TryWrite and InitializeRegistry methods.
 */
using System;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
using Obtato.Seikyu.BizLogic.Data.Properties;
using Obtato.Seikyu.Model;
using Unity;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// Holds no registry handles between calls and reopens keys from HKey each time, so derived
    /// classes change behaviour by overriding the virtual HKey, the root-path properties and the
    /// write and initialize members.
    /// </summary>
    public class RegistoryService : IRegistoryService
    {

        /// <summary>
        /// Set by Unity property injection when the service is resolved from the container;
        /// HandleError and SecureReadWriteData log through it, so it must be assigned before any
        /// failure is handled.
        /// </summary>
        [Dependency]
        public Slf.ILogger Logger { get; set; }



        // エラーをハンドルする。
        private Exception HandleError(Exception ex, string message)
        {
            //NotSupportedExceptionは、レジストリ書き込み不許可メッセージでので、ハンドリングしない。
            if (ex is NotSupportedException) { return ex; }
            // Any other exception is logged as the caller's prefix followed by the exception text,
            // then wrapped in a DataServiceException that keeps the original as InnerException;
            // the caller throws the returned object.
            Logger.Error(ex, "{0}{1}", message, ex.Message);
            return new DataServiceException(ex.Message, ex);
        }



        /// <summary>
        /// Root of the relative paths in this class, built from the product name and registry
        /// version as Software\Obtato\{Product}\{VersionForReg}; the Data, Setting and Window
        /// paths, the generic read and write, and initialization all follow any override of it.
        /// </summary>
        protected virtual string APPLICATION_ROOT_KEY_PATH { get { return string.Format(@"Software\Obtato\{0}\{1}", ElvevioEnvironment.Product, ElvevioEnvironment.VersionForReg); } }
        /// <summary>
        /// Fixed per-version roots used by the matching IsNNRootKeyFound checks; they do not depend
        /// on environment values, but they resolve against HKey, so in the HKLM subclass they are
        /// probed in the machine hive.
        /// </summary>
        protected virtual string SEIKYU11_ROOT_KEY_PATH => @"Software\Obtato\Seikyu\11.0";
        protected virtual string SEIKYU13_ROOT_KEY_PATH => @"Software\Obtato\Seikyu\13.0";
        protected virtual string SEIKYU14_ROOT_KEY_PATH => @"Software\Obtato\Seikyu\14.0";
        protected virtual string SEIKYU15_ROOT_KEY_PATH => @"Software\Obtato\Seikyu\15.0";
        protected virtual string SEIKYU16_ROOT_KEY_PATH => @"Software\Obtato\Seikyu\16.0";
        protected virtual string SEIKYU17_ROOT_KEY_PATH => @"Software\Obtato\Seikyu\17.0";
        protected virtual string SEIKYU18_ROOT_KEY_PATH => @"Software\Obtato\Seikyu\18.0";
        protected virtual string SEIKYU19_ROOT_KEY_PATH => @"Software\Obtato\Seikyu\19.0";
        protected virtual string SEIKYU20_ROOT_KEY_PATH => @"Software\Obtato\Seikyu\20.0";
        protected virtual string SEIKYU21_ROOT_KEY_PATH => @"Software\Obtato\Seikyu\21.0";
        protected virtual string SEIKYU22_ROOT_KEY_PATH => @"Software\Obtato\Seikyu\22.0";
        protected virtual string SEIKYU23_ROOT_KEY_PATH => @"Software\Obtato\Seikyu\23.0";
        protected virtual string SEIKYU24_ROOT_KEY_PATH => @"Software\Obtato\Seikyu\24.0";
        protected virtual string SEIKYU25_ROOT_KEY_PATH => @"Software\Obtato\Seikyu\25.0";
        protected virtual string SEIKYU26_ROOT_KEY_PATH => @"Software\Obtato\Seikyu\26.0";
        protected virtual string SEIKYU27_ROOT_KEY_PATH => @"Software\Obtato\Seikyu\27.0";

        /// <summary>
        /// Resource log prefixes, read once at type initialization and passed to HandleError by the
        /// typed read and write methods and the rights checks.
        /// </summary>
        static readonly string READ_ERROR_MESSAGE = Resources.Log_RegReadError;
        static readonly string WRITE_ERROR_MESSAGE = Resources.Log_RegWriteError;
        /// <summary>
        /// Path.Combine inserts the separator, giving root\Data; the Setting and Window\State paths
        /// are built the same way and recomputed on each access, so they track an overridden root.
        /// </summary>
        string DataNodePath { get { return Path.Combine(APPLICATION_ROOT_KEY_PATH, "Data"); } }
        string SettingNodePath { get { return Path.Combine(APPLICATION_ROOT_KEY_PATH, "Setting"); } }
        public string WindowStateNodePath { get { return Path.Combine(APPLICATION_ROOT_KEY_PATH, @"Window\State"); } }

        /// <summary>
        /// Probes that the Data node can be opened for read/write by opening it and closing it at
        /// once; there is no return value, so a denial shows up only as an exception, wrapped by
        /// HandleError with the write-error prefix.
        /// </summary>
        public void CheckDataNodeRights()
        {
            RegistryKey dataNodeTarget = null;
            try
            {
                // ReadWriteSubTree makes OpenSubKey check write access as it opens, so missing
                // rights throw here; the opened handle itself is not used.
                dataNodeTarget = HKey.OpenSubKey(DataNodePath, RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            catch (Exception ex)
            {
                throw HandleError(ex, WRITE_ERROR_MESSAGE);
            }
            finally
            {
                if (dataNodeTarget != null)
                    dataNodeTarget.Close();
            }
        }

        /// <summary>
        ///     指定したノードに対し、アクセス権限があるかを確認する。
        /// </summary>
        /// <param name="errorLogMessage"></param>
        /// <returns></returns>
        public bool CheckDataNodePermissionCheck(string errorLogMessage)
        {
            RegistryKey dataNodeTarget = null;
            bool allowAccess = false;
            try
            {
                dataNodeTarget = HKey.OpenSubKey(DataNodePath, RegistryKeyPermissionCheck.ReadWriteSubTree);
                // This line is reached only when OpenSubKey did not throw, and any exception is
                // rethrown through HandleError with the caller's log prefix, so the method returns
                // true or throws and never returns false.
                allowAccess = true;
            }
            catch (Exception ex)
            {
                throw HandleError(ex, errorLogMessage);
            }
            finally
            {
                if (dataNodeTarget != null)
                    dataNodeTarget.Close();
            }
            return allowAccess;
        }

        /// <summary>
        /// Same open-and-close probe as CheckDataNodeRights, applied to the Setting node.
        /// </summary>
        public void CheckSettingNodeRights()
        {
            RegistryKey settingNodeTarget = null;
            try
            {
                settingNodeTarget = HKey.OpenSubKey(SettingNodePath, RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            catch (Exception ex)
            {
                throw HandleError(ex, WRITE_ERROR_MESSAGE);
            }
            finally
            {
                if (settingNodeTarget != null)
                    settingNodeTarget.Close();
            }
        }


        /// <summary>
        /// 文字列型キーからの読み込み。
        /// </summary>
        /// <param name="key">読み込み型。</param>
        /// <returns></returns>
        public string ReadString(RegistoryKey key)
        {
            // When a string value is absent, GetValue yields null and the cast passes it through,
            // so this returns null instead of throwing; a missing root or subkey, or a value of
            // another kind, still throws and is wrapped by HandleError.
            try { return ReadRegistryValue<string>(key); }
            catch (Exception ex) { throw HandleError(ex, READ_ERROR_MESSAGE); }
        }

        /// <summary>
        /// 整数型キーからの読み込み。
        /// </summary>
        /// <param name="key">読み込み型。</param>
        /// <returns></returns>
        public int ReadInt(RegistoryKey key)
        {
            // Unboxing requires a DWORD stored as Int32; an absent value (null) or a value of
            // another kind throws, and HandleError turns that into a DataServiceException.
            try { return ReadRegistryValue<int>(key); }
            catch (Exception ex) { throw HandleError(ex, READ_ERROR_MESSAGE); }
        }

        /// <summary>
        /// Boolean型キーからの読み込み。
        /// </summary>
        /// <param name="key">読み込み型。</param>
        /// <returns></returns>
        public bool ReadBool(RegistoryKey key)
        {
            try
            {
                // Booleans are stored as DWORD 0 or 1 (see WriteBool); for example, 1 gives true,
                // while 2 falls through to the NotSupportedException below.
                int value = ReadRegistryValue<int>(key);
                if (value == 0)
                    return false;
                if (value == 1)
                    return true;

                // HandleError returns NotSupportedException unchanged, so a stored 2 reaches the
                // caller unlogged as NotSupportedException with the message "Registry bool type
                // Value : 2", not as a DataServiceException.
                throw new NotSupportedException(String.Format("Registry bool type Value : {0}", value.ToString()));
            }
            catch (Exception ex) { throw HandleError(ex, READ_ERROR_MESSAGE); }
        }

        public T ReadEnum<T>(RegistoryKey key)
        {
            try
            {
                // WriteEnum stores enums as strings; Enum.Parse is case-sensitive and accepts
                // either a member name or a numeric string such as "1", while a null from an
                // absent value or an unknown name throws and is wrapped.
                string value = ReadRegistryValue<string>(key);
                return (T)Enum.Parse(typeof(T), value);
            }
            catch (Exception ex) { throw HandleError(ex, READ_ERROR_MESSAGE); }
        }

        /// <summary>
        /// バイナリ型キーからの読み込み。
        /// </summary>
        /// <param name="key">読み込み型。</param>
        /// <returns></returns>
        public byte[] ReadBinary(RegistoryKey key)
        {
            // A REG_BINARY value comes back as byte[]; an absent value yields null without an
            // exception, as in ReadString.
            try { return ReadRegistryValue<byte[]>(key); }
            catch (Exception ex) { throw HandleError(ex, READ_ERROR_MESSAGE); }
        }


        /// <summary>
        /// 文字列型キーからの読み込み。
        /// </summary>
        /// <param name="key">読み込み型。</param>
        /// <param name="val">読み込んだ値。</param>
        /// <returns></returns>
        public bool TryReadString(RegistoryKey key, out string val)
        {
            // An absent value does not fail here, because ReadString returns null, so the result
            // is true with val null; any thrown failure is swallowed, val gets the default and the
            // result is false, and a non-string Default becomes null through the as cast.
            try { val = ReadString(key); }
            catch { val = key.Default as string; return false; }

            return true;
        }

        /// <summary>
        /// 整数型キーからの読み込み。
        /// </summary>
        /// <param name="key">読み込み型。</param>
        /// <param name="val">読み込んだ値。</param>
        /// <returns></returns>
        public bool TryReadInt(RegistoryKey key, out int val)
        {
            // On any read failure, for example an absent DWORD, the default is unboxed to int and
            // false is returned, so the key's Default must hold an Int32 for this fallback.
            try { val = ReadInt(key); }
            catch { val = (int)key.Default; return false; }

            return true;
        }

        /// <summary>
        /// Boolean型キーからの読み込み。
        /// </summary>
        /// <param name="key">読み込み型。</param>
        /// <param name="val">読み込んだ値。</param>
        /// <returns></returns>
        public bool TryReadBool(RegistoryKey key, out bool val)
        {
            // This also catches the out-of-range NotSupportedException from ReadBool: a stored 2
            // yields the bool default and false.
            try { val = ReadBool(key); }
            catch { val = (bool)key.Default; return false; }

            return true;
        }

        public bool TryReadEnum<T>(RegistoryKey key, out T val)
        {
            // The fallback casts Default straight to T, so the key's default must already be a T
            // value, not its string form.
            try { val = ReadEnum<T>(key); }
            catch { val = (T)key.Default; return false; }

            return true;
        }

        /// <summary>
        /// バイナリ型キーからの読み込み。
        /// </summary>
        /// <param name="key">読み込み型。</param>
        /// <param name="val">読み込んだ値。</param>
        /// <returns></returns>
        public bool TryReadBinary(RegistoryKey key, out byte[] val)
        {
            try
            {
                // As with TryReadString, an absent value returns true with val null; the byte[]
                // default is used only when reading throws.
                val = ReadBinary(key);
                return true;
            }
            catch { val = (byte[])key.Default; return false; }
        }



        /// <summary>
        /// 文字列型キーへの書き込み。
        /// </summary>
        /// <param name="key">書き込みキー。</param>
        /// <param name="val">書き込み値。</param>
        /// <returns></returns>
        public virtual void WriteString(RegistoryKey key, string val)
        {
            // WriteRegistry<string> stores REG_SZ; it opens keys but never creates them, so
            // writing under a root or subpath that does not exist fails and is wrapped, and
            // InitializeRegistry is what creates them.
            try { WriteRegistry<string>(key, val); }
            catch (Exception ex) { throw HandleError(ex, WRITE_ERROR_MESSAGE); }
        }

        /// <summary>
        /// 整数型キーへの書き込み。
        /// </summary>
        /// <param name="key">書き込みキー。</param>
        /// <param name="val">書き込み値。</param>
        /// <returns></returns>
        public virtual void WriteInt(RegistoryKey key, int val)
        {
            // Stored as REG_DWORD through the Int32 mapping in GetRegistryValueKind.
            try { WriteRegistry<int>(key, val); }
            catch (Exception ex) { throw HandleError(ex, WRITE_ERROR_MESSAGE); }
        }


        /// <summary>
        /// Boolean型キーへの書き込み。
        /// </summary>
        /// <param name="key">書き込みキー。</param>
        /// <param name="val">書き込み値。</param>
        /// <returns></returns>
        public virtual void WriteBool(RegistoryKey key, bool val)
        {
            try
            {
                // For example, true is written as DWORD 1 and false as 0, the only two values
                // ReadBool accepts back.
                int Value = (val) ? 1 : 0;
                WriteRegistry<int>(key, Value);
            }
            catch (Exception ex) { throw HandleError(ex, WRITE_ERROR_MESSAGE); }
        }

        public virtual void WriteEnum<T>(RegistoryKey key, T val)
        {
            // Stores the enum's ToString text, normally the member name, which ReadEnum parses
            // back; for a combined flags value ToString gives comma-separated names, which
            // Enum.Parse also accepts.
            try { WriteRegistry<string>(key, val.ToString()); }
            catch (Exception ex) { throw HandleError(ex, WRITE_ERROR_MESSAGE); }
        }

        /// <summary>
        /// バイナリ型キーへの書き込み。
        /// </summary>
        /// <param name="key">書き込みキー。</param>
        /// <param name="val">書き込み値。</param>
        /// <returns></returns>
        public virtual void WriteBinary(RegistoryKey key, byte[] val)
        {
            // Stored as REG_BINARY through the byte[] mapping.
            try { WriteRegistry<byte[]>(key, val); }
            catch (Exception ex) { throw HandleError(ex, WRITE_ERROR_MESSAGE); }
        }


        /// <summary>
        /// 文字列型キーへの書き込み。
        /// </summary>
        /// <param name="key">書き込みキー。</param>
        /// <param name="val">書き込み値。</param>
        /// <returns>書き込みの成否を返す。</returns>
        public virtual bool TryWriteString(RegistoryKey key, string val)
        {
            // Exceptions from WriteString, wrapped or not, become false; WriteString is virtual,
            // so an override's behaviour applies here as well.
            try { WriteString(key, val); }
            catch { return false; }

            return true;
        }

        /// <summary>
        /// 整数型キーへの書き込み。
        /// </summary>
        /// <param name="key">書き込みキー。</param>
        /// <param name="val">書き込み値。</param>
        /// <returns>書き込みの成否を返す。</returns>
        public virtual bool TryWriteInt(RegistoryKey key, int val)
        {
            try { WriteInt(key, val); }
            catch { return false; }

            return true;
        }

        /// <summary>
        /// Boolean型キーへの書き込み。
        /// </summary>
        /// <param name="key">書き込みキー。</param>
        /// <param name="val">書き込み値。</param>
        /// <returns>書き込みの成否を返す。</returns>
        public virtual bool TryWriteBool(RegistoryKey key, bool val)
        {
            try { WriteBool(key, val); }
            catch { return false; }

            return true;
        }

        public virtual bool TryWriteEnum<T>(RegistoryKey key, T val)
        {
            try { WriteEnum<T>(key, val); }
            catch { return false; }

            return true;
        }

        /// <summary>
        /// バイナリ型キーへの書き込み。
        /// </summary>
        /// <param name="key">書き込みキー。</param>
        /// <param name="val">書き込み値。</param>
        /// <returns>書き込みの成否を返す。</returns>
        public virtual bool TryWriteBinary(RegistoryKey key, byte[] val)
        {
            try { WriteBinary(key, val); return true; }
            catch { return false; }
        }



        /// <summary>
        /// キーからの読み込み。
        /// </summary>
        /// <typeparam name="T">読み込み値の型</typeparam>
        /// <param name="key">読み込みキー。</param>
        /// <returns>読み込んだ値を返す。</returns>
        private T ReadRegistryValue<T>(RegistoryKey key)
        {
            RegistryKey appKey = null, subKey = null;
            try
            {
                // Opened read-only; OpenSubKey returns null when the root is absent, and the next
                // call on it then throws, which the public Read wrappers pass through HandleError.
                appKey = HKey.OpenSubKey(APPLICATION_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadSubTree);
                if (key.HasPath)
                {
                    // The subpath is opened relative to the application root, so a key whose Path
                    // is P and Name is N reads value N under root\P.
                    subKey = appKey.OpenSubKey(key.Path);
                    // The cast is not checked against the stored kind: a REG_DWORD read as string,
                    // or a missing value read as int, throws here.
                    return (T)subKey.GetValue(key.Name);
                }
                else
                    return (T)appKey.GetValue(key.Name);
            }
            finally
            {
                if (appKey != null)
                    appKey.Close();
                if (subKey != null)
                    subKey.Close();
            }
        }

        /// <summary>
        /// Checks the application root under HKey and returns false both when it is absent, since
        /// OpenSubKey gives null, and when opening throws, for example for lack of permission.
        /// </summary>
        public bool IsRootKeyFound()
        {
            RegistryKey resultRegistryKey = null;
            try
            {
                resultRegistryKey = HKey.OpenSubKey(APPLICATION_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadSubTree);
                return resultRegistryKey != null;
            }
            catch { return false; }
            finally
            {
                if (resultRegistryKey != null)
                    resultRegistryKey.Close();
            }
        }

        /// <summary>
        /// Probes a fixed version root that does not depend on the application root path; the using
        /// block disposes the key, and any exception counts as not found. Is13 through Is27 repeat
        /// this pattern with their own paths.
        /// </summary>
        public bool Is11RootKeyFound()
        {
            try
            {
                using (var resultRegistryKey = HKey.OpenSubKey(SEIKYU11_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    return resultRegistryKey != null;
                }
            }
            catch { return false; }
        }

        public bool Is13RootKeyFound()
        {
            try
            {
                using (var resultRegistryKey = HKey.OpenSubKey(SEIKYU13_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    return resultRegistryKey != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool Is14RootKeyFound()
        {
            try
            {
                using (var resultRegistryKey = HKey.OpenSubKey(SEIKYU14_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    return resultRegistryKey != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool Is15RootKeyFound()
        {
            try
            {
                using (var resultRegistryKey = HKey.OpenSubKey(SEIKYU15_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    return resultRegistryKey != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool Is16RootKeyFound()
        {
            try
            {
                using (var resultRegistryKey = HKey.OpenSubKey(SEIKYU16_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    return resultRegistryKey != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool Is17RootKeyFound()
        {
            try
            {
                using (var resultRegistryKey = HKey.OpenSubKey(SEIKYU17_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    return resultRegistryKey != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool Is18RootKeyFound()
        {
            try
            {
                using (var resultRegistryKey = HKey.OpenSubKey(SEIKYU18_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    return resultRegistryKey != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool Is19RootKeyFound()
        {
            try
            {
                using (var resultRegistryKey = HKey.OpenSubKey(SEIKYU19_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    return resultRegistryKey != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool Is20RootKeyFound()
        {
            try
            {
                using (var resultRegistryKey = HKey.OpenSubKey(SEIKYU20_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    return resultRegistryKey != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool Is21RootKeyFound()
        {
            try
            {
                using (var resultRegistryKey = HKey.OpenSubKey(SEIKYU21_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    return resultRegistryKey != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool Is22RootKeyFound()
        {
            try
            {
                using (var resultRegistryKey = HKey.OpenSubKey(SEIKYU22_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    return resultRegistryKey != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool Is23RootKeyFound()
        {
            try
            {
                using (var resultRegistryKey = HKey.OpenSubKey(SEIKYU23_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    return resultRegistryKey != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool Is24RootKeyFound()
        {
            try
            {
                using (var resultRegistryKey = HKey.OpenSubKey(SEIKYU24_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    return resultRegistryKey != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool Is25RootKeyFound()
        {
            try
            {
                using (var resultRegistryKey = HKey.OpenSubKey(SEIKYU25_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    return resultRegistryKey != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool Is26RootKeyFound()
        {
            try
            {
                using (var resultRegistryKey = HKey.OpenSubKey(SEIKYU26_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    return resultRegistryKey != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// This is the last of the fixed-version probes and behaves like the others.
        /// </summary>
        public bool Is27RootKeyFound()
        {
            try
            {
                using (var resultRegistryKey = HKey.OpenSubKey(SEIKYU27_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    return resultRegistryKey != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Unlike the generic reader, this always opens key.Path without checking HasPath, and its
        /// exceptions do not go through HandleError, so they reach the caller unwrapped and
        /// unlogged.
        /// </summary>
        public int ReadWindowPos(RegistoryKey key)
        {
            // Any other key is rejected with NotSupportedException before the registry is touched.
            if (key != RegistoryKey.WindowGeneralWindowHeight
              && key != RegistoryKey.WindowGeneralWindowWidth
              && key != RegistoryKey.WindowGeneralWindowPosX
              && key != RegistoryKey.WindowGeneralWindowPosY)
                throw new NotSupportedException();

            RegistryKey appKey = null, subKey = null;

            try
            {
                appKey = HKey.OpenSubKey(APPLICATION_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadSubTree);
                subKey = appKey.OpenSubKey(key.Path);
                // A stored window position or size must be a DWORD; a missing value or a value of
                // another kind throws at the unboxing cast.
                return (int)subKey.GetValue(key.Name);
            }
            finally
            {
                if (appKey != null)
                    appKey.Close();
                if (subKey != null)
                    subKey.Close();
            }
        }

        /// <summary>
        /// キーへの書き込み。
        /// </summary>
        /// <typeparam name="T">書き込み値の型</typeparam>
        /// <param name="key">書き込みキー。</param>
        /// <param name="val">書き込み値。</param>
        private void WriteRegistry<T>(RegistoryKey key, T val)
        {
            RegistryKey appKey = null, subKey = null;
            try
            {
                // Opened with ReadWriteSubTree so that SetValue is allowed; a missing root leaves
                // appKey null and the next call throws, since this method never creates keys.
                appKey = HKey.OpenSubKey(APPLICATION_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadWriteSubTree);
                // The registry kind comes from T, not from val's runtime type: WriteRegistry<int>
                // stores REG_DWORD and WriteRegistry<string> stores REG_SZ.
                RegistryValueKind valKind = GetRegistryValueKind<T>();

                if (key.HasPath)
                {
                    subKey = appKey.OpenSubKey(key.Path, RegistryKeyPermissionCheck.ReadWriteSubTree);
                    // SetValue replaces any existing value under the name, including one of a
                    // different kind.
                    subKey.SetValue(key.Name, val, valKind);
                }
                else
                    appKey.SetValue(key.Name, val, valKind);
            }
            finally
            {
                if (appKey != null)
                    appKey.Close();
                if (subKey != null)
                    subKey.Close();
            }
        }

        /// <summary>
        /// Maps the generic argument to a value kind through the Type-based overload.
        /// </summary>
        private static RegistryValueKind GetRegistryValueKind<T>()
        {
            Type dataType = typeof(T);
            return GetRegistryValueKind(dataType);
        }

        /// <summary>
        /// Only Int32 and byte[] get their own kinds; every other type, including string, bool and
        /// enums, maps to String, so code that stores booleans as DWORD converts them to int first,
        /// as WriteBool and InitializeRegistryBoolean do.
        /// </summary>
        private static RegistryValueKind GetRegistryValueKind(Type t)
        {
            RegistryValueKind valKind;
            if (t == typeof(Int32))
                valKind = RegistryValueKind.DWord;
            else if (t == typeof(byte[]))
                valKind = RegistryValueKind.Binary;
            else
                valKind = RegistryValueKind.String;
            return valKind;
        }


        /// <summary>
        /// The hive that all relative paths resolve against: HKEY_CURRENT_USER here, replaced with
        /// HKEY_LOCAL_MACHINE in RegistoryServiceHKLM.
        /// </summary>
        protected virtual RegistryKey HKey
        {
            get { return Registry.CurrentUser; }
        }

        /// <summary>
        /// レジストリの初期化。
        /// 値が見つからなかった場合初期化を行う。
        /// </summary>
        public virtual void InitializeRegistry(RegistoryKey key)
        {
            // Makes sure the application root exists before the per-type initializer runs;
            // CreateSubKey just opens it if it is already present.
            HKey.CreateSubKey(APPLICATION_ROOT_KEY_PATH);

            // Dispatch is on the runtime type of Default, which must be non-null: Int32 is written
            // as DWORD, byte[] as binary, bool as DWORD 0 or 1, and anything else, such as a
            // string or enum, as its ToString text.
            Type defaultType = key.Default.GetType();
            if (defaultType == typeof(Int32))
                InitializeRegistry<Int32>(key);
            else if (defaultType == typeof(Byte[]))
                InitializeRegistry<Byte[]>(key);
            else if (defaultType == typeof(bool))
                InitializeRegistryBoolean(key);
            else
                InitializeRegistryString(key);
        }
        /// <summary>
        /// Writes Default only when IsKeyFound reports no value, so existing settings are left
        /// untouched; CreateSubKey must run before WriteRegistry because WriteRegistry only opens
        /// keys.
        /// </summary>
        private void InitializeRegistry<T>(RegistoryKey key)
        {
            // 既に値がある場合、処理終了。
            if (IsKeyFound(key)) { return; }

            T defaultValue = (T)key.Default;
            // 初期値書き込み。
            CreateSubKey(key);
            WriteRegistry<T>(key, defaultValue);
        }
        private void InitializeRegistryBoolean(RegistoryKey key)
        {
            // 既に値がある場合、処理終了。
            if (IsKeyFound(key)) { return; }

            // For example, a default of true is stored as DWORD 1, the form ReadBool expects.
            int defaultValue = (((bool)key.Default) ? 1 : 0);
            // 初期値書き込み。
            CreateSubKey(key);
            WriteRegistry<int>(key, defaultValue);
        }

        private void InitializeRegistryString(RegistoryKey key)
        {
            // 既に値がある場合、処理終了。
            if (IsKeyFound(key)) { return; }
            // An enum default is stored by name, the same form that WriteEnum produces and
            // ReadEnum parses.
            string defaultValue = key.Default.ToString();
            // 初期値書き込み。
            CreateSubKey(key);
            WriteRegistry<string>(key, defaultValue);
        }


        // 読み取り出来たらキーが有る。読み取り出来ない場合はキーがない。
        private bool IsKeyFound(RegistoryKey key)
        {
            RegistryKey appKey = null, subKey = null;
            try
            {
                appKey = HKey.OpenSubKey(APPLICATION_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadSubTree);
                if (key.HasPath)
                {
                    subKey = appKey.OpenSubKey(key.Path);
                    // A value counts as present only when GetValue returns non-null; a missing
                    // root or subkey leaves a null handle, and the resulting exception is caught
                    // and reported as not found.
                    return subKey.GetValue(key.Name) != null;
                }
                else
                    return appKey.GetValue(key.Name) != null;

            }
            catch { return false; }
            finally
            {
                if (appKey != null)
                    appKey.Close();
                if (subKey != null)
                    subKey.Close();
            }
        }

        /// <summary>
        /// Unlike IsKeyFound, this takes the node path as given relative to HKey, not relative to
        /// the application root; false covers both absence and any failure to open.
        /// </summary>
        public bool IsNodeFound(string registryNode)
        {
            RegistryKey appKey = null;
            try
            {
                appKey = HKey.OpenSubKey(registryNode, RegistryKeyPermissionCheck.ReadSubTree);
                return appKey != null;

            }
            catch { return false; }
            finally
            {
                if (appKey != null)
                    appKey.Close();
            }
        }

        /// <summary>
        /// CreateSubKey opens keys that exist and creates missing ones, including the intermediate
        /// levels of a multi-level Path, so calling it again for an existing key changes nothing.
        /// </summary>
        private void CreateSubKey(RegistoryKey key)
        {
            RegistryKey appKey = null, subKey = null;
            try
            {
                appKey = HKey.CreateSubKey(APPLICATION_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadWriteSubTree);
                if (key.HasPath)
                    subKey = appKey.CreateSubKey(key.Path, RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            finally
            {
                if (appKey != null)
                    appKey.Close();
                if (subKey != null)
                    subKey.Close();
            }
        }


        /// <summary>
        /// レジストリからの読み込み処理と、レジストリへの書き込み処理を行う。
        /// 
        /// レジストリから読み込む値は、現状は伝言板ユーザーデータベースのDatasource。
        /// レジストリから読み込む値が異なる、書き込みの必要がない場合は、
        /// アクション内の処理は変更せずに、引数入れ替えを使用して処理を使い回してください。
        /// 
        /// </summary>
        /// <param name="action"></param>
        public void SecureReadWriteData(string workDirectory, Func<string, string, string> action)
        {
            // Holds an exception thrown by the caller's action; it is rethrown only after the
            // registry handles are disposed and outside the catch blocks, so it reaches the caller
            // unchanged instead of being logged and wrapped.
            Exception secondError = null;

            try
            {
                // The target is the data-source key; the action receives that key's current value
                // and returns the value to store.
                var keyItem = RegistoryKey.DataDataSource;

                // keyがデータベース全体を扱う場所に必ずいる。
                // 動的に対象を変えるのならここの改修が必要。
                using (var appKey = HKey.OpenSubKey(APPLICATION_ROOT_KEY_PATH, RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    if (keyItem.HasPath)
                    {
                        using (var openedKey = appKey.OpenSubKey(keyItem.Path, RegistryKeyPermissionCheck.ReadWriteSubTree))
                        {
                            secondError = ExecuteSecureAction(openedKey, keyItem, action, workDirectory);
                        }
                    }
                    else
                    {
                        secondError = ExecuteSecureAction(appKey, keyItem, action, workDirectory);
                    }
                }
            }
            catch (SecurityRelatedException) { throw; }
            catch (DataServiceException ex3)
            {
                // A DataServiceException raised in the try is unwrapped, and its inner exception
                // is rethrown so the caller sees the original type.
                Debug.Assert(ex3.InnerException != null, "DBクラスからのスロー時にはInnerに例外が含まれているはず");
                throw ex3.InnerException;
            }
            catch (System.Security.SecurityException secEx1)
            {
                // A permission failure of either kind is logged and turned into
                // SecurityRelatedException; one that is already of that type passes through the
                // first catch unchanged.
                Logger.Error(secEx1, "レジストリの権限チェックで失敗しました。");
                throw new SecurityRelatedException(secEx1.Message, secEx1);
            }
            catch (UnauthorizedAccessException unAuthEx1)
            {
                Logger.Error(unAuthEx1, "レジストリの権限チェックで失敗しました。");
                throw new SecurityRelatedException(unAuthEx1.Message, unAuthEx1);
            }
            catch (Exception ex1)
            {
                // Any other registry failure is logged and wrapped in DataServiceException.
                Logger.Error(ex1, "レジストリの書き込み、または、読み込みで失敗しました。");
                throw new DataServiceException(ex1.Message, ex1);
            }

            if (secondError != null)
            {
                throw secondError;
            }

        }

        /// <summary>
        /// Reads the current value as a string (null if absent or not a string), calls the action,
        /// and writes back only when the result differs: a stored "A" with a returned "A" leaves
        /// this value alone, while "B" replaces it. The work directory is then written under the
        /// DataFolder name in the same opened key.
        /// </summary>
        private static Exception ExecuteSecureAction(RegistryKey openedKey, RegistoryKey keyItem, Func<string, string, string> action, string workDirectory)
        {
            string regValue = openedKey.GetValue(keyItem.Name) as string;

            // The value kind follows the type of the key's default, so a string default gives
            // REG_SZ.
            var kind = GetRegistryValueKind(keyItem.Default.GetType());

            string changed = null;
            try
            {
                // If the action throws, the exception is returned and neither value is written.
                changed = action.Invoke(workDirectory, regValue);
            }
            catch (Exception ex)
            {
                return ex;
            }

            // String != compares ordinally, so a change only in letter case still counts as
            // different and is written.
            if (regValue != changed)
            {
                openedKey.SetValue(keyItem.Name, changed, kind);
            }

            // フォールバック用に作業ディレクトリ格納場所のセットは継続する。 
            openedKey.SetValue(RegistoryKey.DataFolder.Name, workDirectory, RegistryValueKind.String);

            return null;
        }
    }

    /// <summary>
    /// 初期導入時のみ読み書きを行う、HKLM版のため、書き込みメソッドは機能しない。
    /// </summary>
    public class RegistoryServiceHKLM : RegistoryService
    {
        /// <summary>
        /// Reads, existence checks and node checks resolve under HKEY_LOCAL_MACHINE; the write
        /// overrides below throw NotSupportedException instead of writing.
        /// </summary>
        protected override RegistryKey HKey => Registry.LocalMachine;

        /// <summary>
        /// Unlike the base Try methods, these throw instead of returning false, and since they
        /// bypass HandleError nothing is logged.
        /// </summary>
        public override bool TryWriteBinary(RegistoryKey key, byte[] val)
        {
            throw new NotSupportedException("HKEY_LOCAL_MACHINE配下へのレジストリ書き込みはサポートしておりません");
        }

        public override bool TryWriteBool(RegistoryKey key, bool val)
        {
            throw new NotSupportedException("HKEY_LOCAL_MACHINE配下へのレジストリ書き込みはサポートしておりません");
        }

        public override bool TryWriteEnum<T>(RegistoryKey key, T val)
        {
            throw new NotSupportedException("HKEY_LOCAL_MACHINE配下へのレジストリ書き込みはサポートしておりません");
        }

        public override bool TryWriteInt(RegistoryKey key, int val)
        {
            throw new NotSupportedException("HKEY_LOCAL_MACHINE配下へのレジストリ書き込みはサポートしておりません");
        }

        public override bool TryWriteString(RegistoryKey key, string val)
        {
            throw new NotSupportedException("HKEY_LOCAL_MACHINE配下へのレジストリ書き込みはサポートしておりません");
        }

        /// <summary>
        /// Thrown directly, so callers of the Write methods receive NotSupportedException, the same
        /// type that HandleError passes through without wrapping.
        /// </summary>
        public override void WriteBinary(RegistoryKey key, byte[] val)
        {
            throw new NotSupportedException("HKEY_LOCAL_MACHINE配下へのレジストリ書き込みはサポートしておりません");
        }

        public override void WriteBool(RegistoryKey key, bool val)
        {
            throw new NotSupportedException("HKEY_LOCAL_MACHINE配下へのレジストリ書き込みはサポートしておりません");
        }

        public override void WriteEnum<T>(RegistoryKey key, T val)
        {
            throw new NotSupportedException("HKEY_LOCAL_MACHINE配下へのレジストリ書き込みはサポートしておりません");
        }

        public override void WriteInt(RegistoryKey key, int val)
        {
            throw new NotSupportedException("HKEY_LOCAL_MACHINE配下へのレジストリ書き込みはサポートしておりません");
        }

        public override void WriteString(RegistoryKey key, string val)
        {
            throw new NotSupportedException("HKEY_LOCAL_MACHINE配下へのレジストリ書き込みはサポートしておりません");
        }


        /// <summary>
        /// Initialization is blocked too, because it creates keys and writes defaults.
        /// </summary>
        public override void InitializeRegistry(RegistoryKey key)
        {
            throw new NotSupportedException("HKEY_LOCAL_MACHINE配下へのレジストリ書き込みはサポートしておりません");
        }

    }
}
