
namespace Obtato.MessageCenter.Client.Model.Launcher
{
    /// <summary>
    /// やよい資金ナビ 製品起動情報クラス
    /// </summary>
    class LauncherInfoShikinNavi : LauncherInfo
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LauncherInfoShikinNavi()
            : base(new ProductInfoItem(0, ObtatoGeneration.Online, string.Empty, string.Empty,
                                                string.Empty, null))
        {
        }

        /// <summary>
        /// プロダクトパス
        /// </summary>
        public override string ProductPath { get { return string.Empty; } protected set { } }

        /// <summary>
        /// マニュアルパス
        /// </summary>
        public override string ManualPath { get { return string.Empty; } protected set { } }
    }
}
