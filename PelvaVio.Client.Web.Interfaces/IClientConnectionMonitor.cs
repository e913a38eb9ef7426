/*
 * Callbacks a monitor gets before a URL call, on completion, and on failure.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
{
    public interface IClientConnectionMonitor
    {
        void BeforeInvoke( string url );
        void InvokeComplete( string url );
        void InvokeException( string url, Exception error );
    }
}
