/*
 * Read-only variant of RegistoryService that reads from HKEY_LOCAL_MACHINE under the inherited
 * root path. Every write, try-write and initialization entry point is overridden to throw
 * NotSupportedException. As a result, callers get an exception even from the TryWrite methods,
 * which in the base class return false instead.
 */
using System;
using Microsoft.Win32;

namespace Obtato.Elvevio.Data.ServiceAgent
{
    public class RegistoryServiceHKLM : RegistoryService
    {
        /// <summary>
        /// All inherited read methods, IsRootKeyFound and ReadWindowPos go through this property,
        /// so they read the LocalMachine hive.
        /// </summary>
        protected override RegistryKey HKey => Microsoft.Win32.Registry.LocalMachine;

        /// <summary>
        /// Throws instead of returning false, because this override replaces the base try/catch
        /// entirely.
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
        /// Also blocks seeding defaults, so missing values only produce the TryRead fallbacks.
        /// </summary>
        public override void InitializeRegistry(RegistoryKey key)
        {
            throw new NotSupportedException("HKEY_LOCAL_MACHINE配下へのレジストリ書き込みはサポートしておりません");
        }
    }
}
