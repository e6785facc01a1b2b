using System;
using System.Runtime.Serialization;

namespace Obtato.Seikyu.Model
{
	/// <summary>
	/// 帳票一覧を表示するアクションの引数です。
	/// </summary>
	[Serializable]
	public class FormListActionArgument : ActionArgument
	{
		/// <summary>
		/// 表示する帳票お気に入りのIDを取得または設定します。
		/// </summary>
		[DataMember]
		public Guid FavoriteID { get; set; }
	}
}
