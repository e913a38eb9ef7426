/*
 * Internal choice of when a collection acquires files: now, delayed, or catch-and-release.
 */
namespace PelvaVio.Core.Services
{
    enum AcquisitionStrategy
    {
        Now,
        Delayed,
        CatchAndRelease
    }
}
