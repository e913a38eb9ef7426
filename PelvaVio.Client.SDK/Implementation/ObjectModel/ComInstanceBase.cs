/*
 * An empty COM-visible base class; ClassInterfaceType.None exposes no generated class interface.
 */
using System.Runtime.InteropServices;

namespace PelvaVio.Client.SDK.Implementation.ObjectModel
{
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class ComInstanceBase
    {
    }
}
