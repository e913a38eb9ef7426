/*
 * Lets a type expose a read-only status object to its callers.
 */
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Common.UI
{
    public interface IHasStatusComplete
    {
        IStatusComplete Status { get;}
    }
}
