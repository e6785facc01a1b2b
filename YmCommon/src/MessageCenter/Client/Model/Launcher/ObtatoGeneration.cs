namespace Obtato.MessageCenter.Client.Model.Launcher
{
    /// <summary>
    /// Product generation (year edition) of a desktop product; Online for web services, None for
    /// tools outside the editions. Desktop editions are in ascending order.
    /// </summary>
    internal enum ObtatoGeneration
    {
        None,
        Obtato14,
        Obtato15,
        Obtato16,
        Obtato17,
        Obtato18,
        Obtato19,
        Obtato20,
        Obtato21,
        Obtato22,
        Obtato23,
        Obtato24,
        Obtato25,
        Obtato26,
        Obtato27,
        Online,
    }
}
