using System;
using System.Runtime.InteropServices;

namespace Intuit.Applications.PTDesktopSDK.Interface
{
    /// <summary>
    /// Represents a collection list of IPTClient's
    /// Use this interface to access clients accounts data using the Prior Year Export.
    /// </summary>
    [ComVisible(true)]
    [Guid("F62F58D1-CE81-451D-8404-0C0812E48D99")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IPTClients
    {
        /// <summary>
        /// Returns the number of IPTClient objects in the collection.
        /// </summary>
        /// <returns>The number of IPTClient objects in the collection.</returns>
        /// <remarks>
        /// Use this property to determine the upper limit to use with GetClient() 
        /// method when iterating through all items in the collection.
        /// </remarks>
        int Count { get; }

        /// <summary>
        /// Represents the IPTClient at the given index in the collection.
        /// </summary>
        /// <param name="index">The index of the IPTClient.</param>
        /// <returns>The IPTClient data at the given index.</returns>
        /// <remarks>
        /// Use this method with the Count property to iterate throuth all 
        /// the IPTClient objects in the collection.
        /// </remarks>
        IPTClient GetClient(int index);
    }
}
