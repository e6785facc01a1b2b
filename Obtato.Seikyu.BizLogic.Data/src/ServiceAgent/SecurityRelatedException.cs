using System;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
	/// セキュリイティ関連でのException処理です。
	[Serializable()]
	public class SecurityRelatedException : DataServiceException
	{
		/// コンストラクタです。
		/// 例外メッセージ
		/// 例外
		public SecurityRelatedException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
