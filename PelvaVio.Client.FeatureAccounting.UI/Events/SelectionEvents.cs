using System;
using PelvaVio.Client.DataModel.Accounting;
using PelvaVio.Client.DataModel.Objects;

namespace PelvaVio.Client.FeatureAccounting.UI.Events
{
    /// <summary>
    /// Raised by the client picker when another firm (account) is chosen; Firm is null when none is.
    /// </summary>
    public class FirmSelectionChangedEventArgs : EventArgs
    {
        public FirmEntity Firm { get; private set; }

        public FirmSelectionChangedEventArgs(FirmEntity firm)
        {
            Firm = firm;
        }
    }

    /// <summary>
    /// Raised by the client picker when another client is chosen; Client is null when none is.
    /// </summary>
    public class ClientSelectionChangedEventArgs : EventArgs
    {
        public FirmEntity Firm { get; private set; }
        public ClientEntity Client { get; private set; }

        public ClientSelectionChangedEventArgs(FirmEntity firm, ClientEntity client)
        {
            Firm = firm;
            Client = client;
        }
    }

    /// <summary>
    /// Raised by the engagement picker when another engagement type is chosen; null for the blank item.
    /// </summary>
    public class EngagementSelectionChangedEventArgs : EventArgs
    {
        public EngagementDefinition Engagement { get; private set; }

        public EngagementSelectionChangedEventArgs(EngagementDefinition engagement)
        {
            Engagement = engagement;
        }
    }

    /// <summary>
    /// Raised when the name or description of the document being tagged changes.
    /// </summary>
    public class DocumentPropertyChangedEventArgs : EventArgs
    {
    }
}
