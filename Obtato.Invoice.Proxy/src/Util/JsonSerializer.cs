using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Obtato.Invoice.Proxy.Util
{
    class JsonSerializer
    {
        /// <summary>
        /// string型(UTF-8)に変換
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string Serialize<T>(T data)
        {
            string res = string.Empty;
            // 指定したクラスをJSON形式にシリアライズ
            using (MemoryStream ms = new MemoryStream())
            {
                // Uses the runtime type, not T, so derived-type members are written too. A null
                // data throws here.
                DataContractJsonSerializer ser = new DataContractJsonSerializer(data.GetType());
                ser.WriteObject(ms, data);

                // DataContractJsonSerializer writes UTF-8 by default, so the bytes are decoded the
                // same way.
                res = Encoding.UTF8.GetString(ms.ToArray());
            }
            return res;
        }

        /// <summary>
        /// 指定したクラスをにデシリアライズして返却
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <returns></returns>
        public static T Deserialize<T>(string data)
        {
            T res;

            // 指定したクラスにデシリアライズ
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(data)))
            {
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(T));
                // Throws on malformed JSON or null data. The response builders in
                // ObtatoWebUtility catch this and keep a null body.
                res = (T)ser.ReadObject(ms);
            }
            return res;
        }
    }
}
