namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments
{
	/// <summary>
	/// Formデザインタブのオペレーション操作に渡す情報を持つようクラスです。
	/// </summary>
	internal class FormEditAddArgs
	{
		/// <summary>
		/// 帳票編集画面ViewModelが持つ帳票ViewModel
		/// </summary>
		internal FormEditViewModel Source { get; private set; }

		/// <summary>
		/// 帳票編集画面ViewModelが持つ帳票複製ViewModel
		/// </summary>
		internal FormEditViewModel DuplicateViewModel { get; private set; }

		/// <summary>
		/// Formデザインタブのオペレーション操作に必要な情報を持ったインスタンスを初期化します。
		/// </summary>
		/// <param name="source">帳票編集画面ViewModel</param>
		internal FormEditAddArgs(FormEditViewModel source)
		{
			// DuplicateViewModel stays null until SetDulicateViewModel is called.
			this.Source = source;
		}

		/// <summary>
		/// 複製用の帳票編集画面ViewModelを設定します。
		/// </summary>
		/// <param name="vm"></param>
		internal void SetDulicateViewModel(FormEditViewModel vm)
		{
			// Replaces any earlier duplicate; null is accepted and clears it.
			this.DuplicateViewModel = vm;
		}
	}
}
