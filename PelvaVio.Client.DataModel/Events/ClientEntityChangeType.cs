namespace PelvaVio.Client.DataModel.Events
{
    /// <summary>What happened to a client entity (ClientEntityChangedEventArgs).</summary>
    public enum ClientEntityChangeType
    {
        Create,
        Modify,
        Delete,
    }
}
