/*
 * Registry access keyed by RegistoryKey, covering string, int, bool, enum and byte-array values.
 * Each value type has a plain Read and Write, a TryRead that reports success and passes the value
 * out, and a TryWrite that reports success. Alongside these are key initialization, a root-key
 * check and a window-position read.
 */
namespace Obtato.Elvevio.Data.ServiceAgent
{
    /// <summary>
    /// レジストリ関連のサービス
    /// </summary>
    public interface IRegistoryService
    {
        string ReadString(RegistoryKey key);
        int ReadInt(RegistoryKey key);
        bool ReadBool(RegistoryKey key);
        T ReadEnum<T>(RegistoryKey key);
        byte[] ReadBinary(RegistoryKey key);

        /// <summary>
        /// Each TryRead mirrors the Read of the same type but returns success as a bool, with the
        /// value in the out parameter.
        /// </summary>
        bool TryReadString(RegistoryKey key, out string val);
        bool TryReadInt(RegistoryKey key, out int val);
        bool TryReadBool(RegistoryKey key, out bool val);
        bool TryReadEnum<T>(RegistoryKey key, out T val);
        bool TryReadBinary(RegistoryKey key, out byte[] val);

        void WriteString(RegistoryKey key, string val);
        void WriteInt(RegistoryKey key, int val);
        void WriteBool(RegistoryKey key, bool val);
        void WriteEnum<T>(RegistoryKey key, T val);

        bool TryWriteString(RegistoryKey key, string val);
        void WriteBinary(RegistoryKey key, byte[] val); // Exceptionの可能性を排除しきれないので、WriteXXXに統一する
        bool TryWriteInt(RegistoryKey key, int val);
        bool TryWriteBool(RegistoryKey key, bool val);
        bool TryWriteEnum<T>(RegistoryKey key, T val);
        bool TryWriteBinary(RegistoryKey key, byte[] val);

        void InitializeRegistry(RegistoryKey key);
        bool IsRootKeyFound();
        
        /// <summary>個別オーサリング用ウインドウ位置座標の取得</summary>
        int ReadWindowPos(RegistoryKey key);
    }
}
