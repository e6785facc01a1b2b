/*
 * View model for one entry in the direct format change tab; setting its layout control type
 * refreshes its display name from LayoutControlTypeHelper and raises a change notification.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common
{
	/// <summary>
	/// 書式直接変更タブで使用する項目のViewModelです。
	/// </summary>
	public class FormatChangeItemViewModel : FormEditChildViewModel
	{
		/// <summary>
		/// コントロールの内容
		/// </summary>
		public LayoutControlType LayoutControlType
		{
			get
			{
				return _layoutControlType;
			}
			set
			{
				if(_layoutControlType != value)
				{
					_layoutControlType = value;
					OnLayoutControlTypeChanged();
					NotifyPropertyChanged(_layoutControlTypeTypeChangeArgs);
				}
			}
		}

		/// <summary>
		/// <see cref="LayoutControlType"/> の変更通知
		/// </summary>
		protected virtual void OnLayoutControlTypeChanged()
		{
			// DisplayName is updated before the LayoutControlType notification is raised, so
			// listeners to that notification already see the new name.
			DisplayName = LayoutControlTypeHelper.ToDisplayString(LayoutControlType);
		}

		/// <summary>
		/// Because the starting value is not a real selection, the first assignment of any other
		/// value passes the inequality check and sets DisplayName.
		/// </summary>
		private LayoutControlType _layoutControlType = (LayoutControlType)int.MaxValue;  // 初期値は不正な値とすることで一度は必ず変更される
		#region PropertyChangedEventArgs

		private static PropertyChangedEventArgs _layoutControlTypeTypeChangeArgs = ObservableHelper.CreateArgs<FormatChangeItemViewModel>(x => x.LayoutControlType);
		#endregion
	}
}
