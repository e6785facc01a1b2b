/*
 * Gives each linking request a Json property that serializes the concrete derived object with the
 * project's JsonSerializer.
 */
using System.Runtime.Serialization;
using Obtato.Invoice.Proxy.Util;
namespace Obtato.Invoice.Proxy.DataDef.Classes
{
   /// <summary>
   /// 突合API基底クラス
   /// </summary>
   [DataContract]
   internal abstract class LinkingRequestBase
   {
      /// <summary>
      /// JSON文字列
      /// </summary>
      [IgnoreDataMember]
      public string Json
      {
         get
         {
            // A new string is built on every read, and IgnoreDataMember keeps this property out of
            // its own output.
            return JsonSerializer.Serialize(this);
         }
      }
   }
}
