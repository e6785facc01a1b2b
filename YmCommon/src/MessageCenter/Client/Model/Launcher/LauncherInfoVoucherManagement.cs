
namespace Obtato.MessageCenter.Client.Model.Launcher
{
    /// <summary>
    /// 弥生証憑管理 製品起動情報クラス
    /// </summary>
    class LauncherInfoVoucherManagement : LauncherInfo
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LauncherInfoVoucherManagement()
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

        /// <summary>
        /// ライセンスコード
        /// </summary>
        public static new string LicenceCode { get { return "1000000092"; } protected set { } }
    }
}
