/*
 * States of a managed or resumable file; their lowercased names become resumable file extensions,
 * such as ".running".
 */
namespace PelvaVio.Core.Services
{
    public enum FileStatus
    {
        Paused,
        Running,
        Waiting,
        Resuming,
        Active,
        Queued,
        Ready,
        Error,
        Incomplete,
        Resumable,
        ResumableLocked,
        MovingLocked
    }
}
