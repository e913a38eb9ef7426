namespace PelvaVio.Client.DataModel
{
    /// <summary>Receives the server's push notifications for the signed-in user's accounts.</summary>
    public interface INotificationBroker
    {
        /// <summary>The push socket's id while connected, else null.</summary>
        string SocketId { get; }
    }
}
