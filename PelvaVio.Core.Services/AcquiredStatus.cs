/*
 * Three outcomes of an acquisition attempt: acquired, not acquired, or delayed.
 */
namespace PelvaVio.Core.Services
{
    public enum AcquiredStatus
    {
        Acquired = 0,
        NotAcquired = 1,
        DelayAcquired = 2
    }
}
