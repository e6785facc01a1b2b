using System;
using System.Xml.Serialization;

namespace Obtato.Seikyu.Model
{
	/// <summary>
	/// アクションの引数です。
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(FormEditActionArgument))]
	[XmlInclude(typeof(FormListActionArgument))]
	public class ActionArgument
	{
		/// <summary>
		/// 引数なしの場合にnullのかわりに用いるActionArgumentの空のインスタンスです。
		/// </summary>
		public static readonly ActionArgument Empty = new ActionArgument();
	}
}
