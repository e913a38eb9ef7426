// Stand-in for the PusherClient library, written for this project. There is no push server here:
// Connect goes to Connecting and then reports Disconnected; subscriptions and bindings are kept,
// but no event ever arrives.
using System;
using System.Collections.Generic;

namespace PusherClient
{
    public enum ConnectionState
    {
        Initialized,
        Connecting,
        Connected,
        Disconnected,
        WaitingToReconnect,
    }

    public enum ErrorCodes
    {
        Unknown = 0,
        ConnectionFailed = 4000,
        OverCapacity = 4100,
        ReconnectImmediately = 4200,
        PongNotReceived = 4201,
        Inactivity = 4202,
    }

    public class PusherException : Exception
    {
        public PusherException(string message, ErrorCodes code)
            : base(message)
        {
            PusherCode = code;
        }

        public ErrorCodes PusherCode { get; private set; }
    }

    public class PusherOptions
    {
        /// <summary>Whether the socket would use TLS.</summary>
        public bool Encrypted { get; set; }
    }

    public delegate void ConnectedEventHandler(object sender);
    public delegate void ErrorEventHandler(object sender, PusherException error);
    public delegate void ConnectionStateChangedEventHandler(object sender, ConnectionState state);

    public class Channel
    {
        private readonly Dictionary<string, List<Action<object>>> _bindings = new Dictionary<string, List<Action<object>>>();

        internal Channel(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>Registers <paramref name="listener"/> for <paramref name="eventName"/> (the event's data is its JSON text).</summary>
        public void Bind(string eventName, Action<object> listener)
        {
            List<Action<object>> list;
            if (!_bindings.TryGetValue(eventName, out list))
                _bindings.Add(eventName, list = new List<Action<object>>());
            list.Add(listener);
        }
    }

    public class Pusher
    {
        private readonly Dictionary<string, Channel> _channels = new Dictionary<string, Channel>(StringComparer.Ordinal);

        public Pusher(string applicationKey, PusherOptions options)
        {
            ApplicationKey = applicationKey;
            Options = options ?? new PusherOptions();
            State = ConnectionState.Initialized;
        }

        public string ApplicationKey { get; private set; }
        public PusherOptions Options { get; private set; }
        public ConnectionState State { get; private set; }

        /// <summary>The socket id given by the server; null while not connected.</summary>
        public string SocketID { get; private set; }

        public event ConnectedEventHandler Connected;
        public event ErrorEventHandler Error;
        public event ConnectionStateChangedEventHandler ConnectionStateChanged;

        public Channel Subscribe(string channelName)
        {
            Channel channel;
            if (!_channels.TryGetValue(channelName ?? String.Empty, out channel))
                _channels.Add(channelName ?? String.Empty, channel = new Channel(channelName));
            return channel;
        }

        /// <summary>Tries to connect: with no push server the state goes Connecting, then Disconnected.</summary>
        public void Connect()
        {
            ChangeState(ConnectionState.Connecting);
            SocketID = null;
            ChangeState(ConnectionState.Disconnected);
        }

        public void Disconnect()
        {
            SocketID = null;
            if (State != ConnectionState.Disconnected)
                ChangeState(ConnectionState.Disconnected);
        }

        private void ChangeState(ConnectionState state)
        {
            State = state;
            ConnectionStateChangedEventHandler handler = ConnectionStateChanged;
            if (handler != null)
                handler(this, state);
        }
    }
}
