/*
 * Reads one entity of T from a path and writes one entity of T to a path.
 */
namespace Obtato.Elvevio.Data.DataManagement
{
    // 常識的な暗黙のルール
    // 存在しないパスを指定したら、Exceptionが発生する(Writeはもちろん、ReadでもFileNotFoundExceptionが発生するイメージで。
    public interface IDirectFileLoader<T>
    {
        T Read(string path);
        void Write(T entity, string path);
    }
}
