using System;

namespace Obtato.Seikyu.Model
{
	/// <summary>
	/// 自由メニューのメニューカテゴリです。
	/// </summary>
	/// <remarks>
	/// カテゴリ名称の非表示とペアレント項目設定を併用すれば、項目の順番はそのままでリストの表示階層のみ変更できます。
	/// </remarks>
	[Serializable]
	public class FreeMenuCategory : MenuCategoryBase
	{
	}
}
