using System;
using System.Runtime.Serialization;

namespace Obtato.Seikyu.Model
{
	/// <summary>
	/// 帳票編集パレットを表示するアクションの引数です。
	/// </summary>
	[Serializable]
	public class FormEditActionArgument : ActionArgument
	{
		/// <summary>
		/// データソースの種類を取得または設定します。
		/// </summary>
		[DataMember]
		public DataSourceType DataSourceType { get; set; }

		/// <summary>
		/// 帳票テンプレートのIDを取得または設定します。
		/// </summary>
		/// <remarks>
		/// DataSourceTypeがFormTemplateの場合に、このプロパティから帳票テンプレートを取得します。
		/// </remarks>
		[DataMember]
		public Guid? FormTemplateID { get; set; }

		/// <summary>
		/// 帳票の種類を取得または設定します。
		/// </summary>
		/// <remarks>
		/// DataSourceTypeがFormHeaderまたはFormの場合に、このプロパティから帳票テンプレートを取得します。
		/// </remarks>
		[DataMember]
		public FormType? FormType { get; set; }
	}
}
