/*
 * Acquired collection whose Finish produces one temp file, reporting through an IStatus.
 */
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Core.Services
{
    public interface IManagedSaveCollection : IAcquiredCollection
    {
        IManagedTempFile Finish(IStatus status);
    }
}
