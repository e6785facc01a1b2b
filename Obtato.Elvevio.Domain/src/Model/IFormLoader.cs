namespace Obtato.Elvevio.Domain.Model {
	/// <summary>
	/// フォームのローダー
	/// </summary>
	public interface IFormLoader{
		/// <summary>
		/// フォームを読み込みます（パスも確認）
		/// </summary>
		/// <param name="proxy">フォームのプロクシ</param>
		/// <returns>フォーム</returns>
		IForm Load(FormProxy proxy);
	}
}
