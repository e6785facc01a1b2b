namespace Obtato.MessageCenter.Client.Model
{
    /// <summary>
    /// 弥生製品未インストールエラー情報モデル
    /// </summary>
    public class NoProductInstalledInformationModel : ObtatoInformationModel
    {
        /// <summary>
        /// These classes add no members to ObtatoInformationModel. Each error or empty state is
        /// told apart by its type alone. Consumers must use type checks to tell them apart, and a
        /// new state needs a new subclass.
        /// </summary>
        public NoProductInstalledInformationModel()
            : base()
        {
        }
    }

    /// <summary>
    /// オフラインエラー情報モデル
    /// </summary>
    public class OfflineErrorInformationModel : ObtatoInformationModel
    {
        public OfflineErrorInformationModel()
            : base()
        {
        }
    }

    /// <summary>
    /// タイムアウトエラー情報モデル
    /// </summary>
    public class TimeoutErrorInformationModel : ObtatoInformationModel
    {
        public TimeoutErrorInformationModel()
            : base()
        {
        }
    }

    /// <summary>
    /// その他通信エラー情報モデル
    /// </summary>
    public class NetworkErrorInformationModel : ObtatoInformationModel
    {
        public NetworkErrorInformationModel()
            : base()
        {
        }
    }

    /// <summary>
    /// その他エラー情報モデル
    /// </summary>
    public class UnknownErrorInformationModel : ObtatoInformationModel
    {
        public UnknownErrorInformationModel()
            : base()
        {
        }
    }

    /// <summary>
    /// お知らせなしモデル
    /// </summary>
    public class MessageNotExistInformationModel : ObtatoInformationModel
    {
        /// <summary>
        /// Stands for a successful fetch that returned no notices, as distinct from the error
        /// states above.
        /// </summary>
        public MessageNotExistInformationModel()
            : base()
        {
        }
    }
}
