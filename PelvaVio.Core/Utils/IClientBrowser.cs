using System;

namespace PelvaVio.Core.Utils
{
    /// <summary>
    /// Opens a web address in the user's browser (service implemented by the client).
    /// </summary>
    public interface IClientBrowser
    {
        void Launch(string uri);

        void Launch(Uri uri);
    }
}
