namespace Obtato.YmActivate.Center
{
    /// <summary>
    /// センター連携のステータス。
    /// </summary>
    public enum CenterDownloadStatus
    {
        NotExecuted = 0,
        Executing = 1,
        Completed = 2,
        Canceled = 3,
        Failed = 4,
    }

    /// <summary>
    /// State of a worker thread.
    /// </summary>
    public enum ThreadStatus
    {
        THREAD_NOTSTARTED,
        THREAD_EXECUTEING,
        THREAD_END,
    }
}
