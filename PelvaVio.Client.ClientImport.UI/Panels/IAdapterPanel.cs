/*
 * Contract for adapter panels that report whether their input is valid and signal connection
 * changes.
 */
using PelvaVio.Client.ClientImport.UI.Implementation;
using System;

namespace PelvaVio.Client.ClientImport.UI.Panels {
    public interface IAdapterPanel {
        bool IsValid { get; }
        event EventHandler<AdapterChangedEventArgs> ConnectionChanged;
    }
}
