/*
 * Defines the arguments handed to actions: a stateless base with a shared Empty instance, plus
 * edit and list subclasses. The XmlInclude attributes let XmlSerializer write and read either
 * subclass through an ActionArgument-typed reference.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
/// <summary>
	/// ActionArgumentクラス
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(FormEditActionArgument))]
	[XmlInclude(typeof(FormListActionArgument))]
	public class ActionArgument
	{
		/// <summary>
		/// 引数の初期化
		/// </summary>
		public ActionArgument()
		{
		}

		/// <summary>
		/// 空の引数です。
		/// </summary>
		public static readonly ActionArgument Empty = new ActionArgument();
	}

	[Serializable]
	public class FormEditActionArgument : ActionArgument
	{
		[DataMember]
		public DataSourceType DataSourceType { get; set; }
		/// <summary>
		/// Nullable, so an unset form type can be told apart from every enum value.
		/// </summary>
		[DataMember]
		public FormType? FormType { get; set; }
		public IForm Form { get; set; }
		#region コンストラクタ

		public FormEditActionArgument()
			: base()
		{
		}

		#endregion
	}

	[Serializable]
	public class FormListActionArgument : ActionArgument
	{
		[DataMember]
		public Favorite SearchCriteria { get; set; }
		#region コンストラクタ

		public FormListActionArgument()
			: base()
		{
		}

		#endregion
	}
}
