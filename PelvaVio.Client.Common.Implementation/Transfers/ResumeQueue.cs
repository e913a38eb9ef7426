/*
 * Specializes the producer-consumer queue base, passing the fixed constructor arguments 1 and 1.
 */
using PelvaVio.Core.Threading;
using PelvaVio.Core.Threading.Implementation;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
  internal class ResumeQueue : PCQueueBase
  {
    internal ResumeQueue() : base(1, 1) {}
  }
}
