namespace PelvaVio.Client.Communications.IpcSignals
{
    /// <summary>
    /// The signals the client sends to SDK listeners; each value names the event "{id}.{signal}".
    /// 0 is no signal: IpcSignalMonitor keeps its quit event in slot 0 and one event per value up
    /// to the highest, so the values run from 1 without gaps and stay below 64 (WaitAny's limit).
    /// The client sends ConnectionChanged and TransferComplete where the SDK listens for
    /// Connectivity and DocUploadComplete: each pair is one signal under two names.
    /// </summary>
    public enum IpcSignalType
    {
        ServerExit = 1,
        ConnectionChanged = 2,
        Connectivity = ConnectionChanged,
        TransferComplete = 3,
        DocUploadComplete = TransferComplete,
        InteractiveMode = 4,
    }
}
