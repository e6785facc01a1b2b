namespace Obtato.MessageCenter.Client
{
    /// <summary>
    /// Why the message center was started, as read from its boot arguments.
    /// </summary>
    internal enum StartupReason
    {
        None,
        Service,
        Logon,
        Product,
        DataOpen,
        DataOpen_OLRenkei,
        DataOpen_Local,
        SupportService,
        Hidden,
    }
}
