using System;

namespace Obtato.MessageCenter.Client.Model
{
    /// <summary>
    /// What the information area shows instead of notices; each state is its own subclass.
    /// </summary>
    public class ObtatoInformationModel
    {
        public ObtatoInformationModel()
        {
        }
    }

    /// <summary>
    /// Kind of a notice: delivered to products, or personal to the signed-in user.
    /// </summary>
    public enum ObtatoMessageType
    {
        Delivery,
        Personal,
    }

    /// <summary>
    /// Form of a notice's content (message_type).
    /// </summary>
    public enum InformationType
    {
        Text = 0,
        Link = 1,
    }

    /// <summary>
    /// Read flag of a notice as the message server sends it.
    /// </summary>
    public enum ReadFlagType
    {
        NO_READ = 0,
        IS_READ = 1,
    }

    /// <summary>
    /// Carries the new network state.
    /// </summary>
    public class IsOnlineChangedEventArgs : EventArgs
    {
        public IsOnlineChangedEventArgs(bool isOnline)
        {
            IsOnline = isOnline;
        }

        public bool IsOnline { get; private set; }
    }
}
