using System;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
    /// <summary>
    /// 帳票展開関連のイベントに使用する EventArgs 派生クラスです。
    /// </summary>
	public class ColumnExpandEventArgs : EventArgs
	{
        /// <summary>
        /// 展開状態を取得または設定します
        /// </summary>
        /// <returns>true=展開状態/false=折りたたみ状態</returns>
		public bool IsExpand { get; set; }
	}
}
