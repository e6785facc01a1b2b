namespace Obtato.Elvevio.Presentation.Dialog
{
    /// <summary>
    /// 表示するヘルプのトピックを示す列挙型です。
    /// 暫定仕様のため、値や意味の整合性を強く求めないでください。
    /// </summary>
    public enum HelpTopic
    {
        /// <summary>
        /// 伝票作成画面
        /// </summary>
        FormListTop = 0x0c3500,

        /// <summary>
        /// レイアウト取り込み
        /// </summary>
        ImportLayout = 0x0c3564,

        /// <summary>
        /// 伝票編集
        /// </summary>
        FormEditTop = 0x0c35c8,
    }

    /// <summary>
    /// HelpTopic values step by 0x64 (100): 0x0c3500, 0x0c3564, 0x0c35c8.
    /// </summary>
    public interface IHelpService
    {
        void ShowHelp(HelpTopic topic);
    }
}
