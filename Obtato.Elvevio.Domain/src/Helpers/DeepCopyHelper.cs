/*
 * Deep copies an object graph by serializing it with BinaryFormatter into an in-memory stream and
 * reading it back. Both public overloads go through one private method, so every object reachable
 * from the target must be serializable; the generic overload only adds a cast.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Obtato.Elvevio.Domain.Helpers
{
    /// <summary>
    /// ディープコピーを行う機能を提供します。
    /// </summary>
    public static class DeepCopyHelper
    {
        /// <summary>
        /// 指定したインスタンスをディープコピーします。
        /// </summary>
        /// <param name="target">ターゲットとなるインスタンス。</param>
        /// <returns>コピーされたインスタンス。</returns>
        public static object DeepCopy(this object target)
        {
            return DeepCopyImpl(target);
        }

        /// <summary>
        /// 指定したインスタンスをディープコピーします。
        /// </summary>
        /// <typeparam name="T">戻り値の型。</typeparam>
        /// <param name="target">ターゲットとなるインスタンス。</param>
        /// <returns>コピーされたインスタンス。</returns>
        public static T DeepCopy<T>(T target)
        {
            // The cast can fail only if deserialization returns an object that T cannot hold.
            return (T)DeepCopyImpl(target);
        }

        private static object DeepCopyImpl(object target)
        {
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, target);
                // After Serialize the stream sits at its end, so Deserialize would find nothing to
                // read without this rewind.
                stream.Position = 0;
                return formatter.Deserialize(stream);
            }
        }
    }
}
