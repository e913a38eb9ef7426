/*
 * Registers a singleton queue built on PCQueueBase with arguments 1, 1; TwainScanner enqueues
 * OutOfProcScan commands on it, and Instance resolves it through ServiceManager.
 */
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Threading.Interfaces;    

namespace PelvaVio.Client.Scanner.Implementation
{
    [ServiceImplementation(ServiceLocation.All, ServiceConfiguration.Singleton, typeof(ScanQueue))]
    class ScanQueue : PCQueueBase
    {
        private ScanQueue() : base( 1, 1 ) {}

        public static ScanQueue Instance { get { return ServiceManager.Get<ScanQueue>(); } }
    }
}
