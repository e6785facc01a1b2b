namespace Obtato.YmActivateProxy.Managed
{
    /// <summary>
    /// Status of the center download, numbered as the manager reports it.
    /// </summary>
    public enum CenterDownloadStatus
    {
        NotExecuted = 0,
        Executing = 1,
        Completed = 2,
        Canceled = 3,
        Failed = 4,
    }
}
