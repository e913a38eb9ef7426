/*
 * Acquired collection that backs a file up first, then finishes from a temp directory, reporting
 * through an IStatus.
 */
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Core.Services
{
    public interface IManagedRestoreCollection : IAcquiredCollection
    {
        void BackupBefore(IStatus status, string file);
        
        void Finish(IStatus status, IManagedTempDirectory directory);
    }
}
