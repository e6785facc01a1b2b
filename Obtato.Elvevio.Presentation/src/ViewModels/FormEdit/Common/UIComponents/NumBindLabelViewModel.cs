/*
 * Saves and loads a numeric bound label backed by a CountingLabel model. Save creates that model
 * when none exists, because the base Save returns at once on a null model. The bound item is
 * stored as the enum name of LayoutControlType: for example, Total is saved as the text "Total".
 * Load parses that text back, sets the display label from it, and restores the number format from
 * the same data.
 */
using Obtato.Elvevio.Domain.Helpers;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{

	/// <summary>
	/// 数値バインドラベル ViewModel。
	/// </summary>
	public class NumBindLabelViewModel : NumInputItemBaseViewModel, IBindingData, IData
	{

		#region メソッド

		/// <summary>
		/// インスタンスの内容を保存する。
		/// </summary>
		public override void Save()
		{
			if (Model == null)
			{
				_model = new CountingLabel();
			}

			base.Save();

			var m = Model as CountingLabel;
			if (m == null)
			{
				return;
			}

			m.Data.Data = LayoutControlType.ToString();
			m.Data.DataType = BoxDataType.DataItem;

		}

		/// <summary>
		/// インスタンスの内容を読み込む。
		/// </summary>
		protected override void Load()
		{
			base.Load();

			var m = Model as CountingLabel;
			if (m == null)
			{
				return;
			}

			LayoutControlType = EnumHelper.Parse<LayoutControlType>(m.Data.Data);
			DataType = LayoutControlTypeHelper.ToDisplayString(LayoutControlType);
			IsDisplayComma = m.Data.NumberDisplayComma;
			IsDisplayZero = m.Data.NumberDisplayZero;
			NumberPrefix = m.Data.NumberPrefix;
			NumberSuffix = m.Data.NumberSuffix;
			NumberNegate = m.Data.NumberNegate;
		}

		#endregion
	}

}
