/*
 * Wraps each core PClient of a list in a PTClient, keeping list order, and lets COM callers read
 * them by Count and index.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Intuit.Applications.PTDesktopSDK.Core;
using Intuit.Applications.PTDesktopSDK.Interface;

namespace Intuit.Applications.PTDesktopSDK
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("50D8C54A-D7AF-4BE6-B9A8-5EC4B45EA870")]
    public class PTClients : IPTClients
    {
        /// <summary>
        /// Public field, so entries added or removed elsewhere show up in Count and GetClient.
        /// </summary>
        public List<PTClient> clientList = new List<PTClient>();

        public int Count
        {
            get { return clientList.Count; }
        }

        public PTClients(List<PClient> coreClients)
        {
            this.clientList.Clear();
            // A null list gives an empty collection with Count 0.
            if (coreClients == null)
            {
                return;
            }
            foreach (PClient client in coreClients)
            {
                PTClient ptclient = new PTClient(client);
                this.clientList.Add(ptclient);
            }
        }

        public IPTClient GetClient(int index)
        {
            // An index outside 0 to Count-1 makes List throw ArgumentOutOfRangeException.
            return this.clientList[index];
        }
    }
}
