// Stand-in for yIRC's event data types (the library is not here).
using System;

namespace yIRC
{
    public enum ReceiveType
    {
        ChannelMessage
    }

    public enum SendType
    {
        Message
    }

    public class IrcMessageData
    {
        public IrcMessageData(string channel, string nick, string message, ReceiveType type)
        {
            Channel = channel;
            Nick = nick;
            Message = message;
            Type = type;
        }

        public string Channel { get; private set; }

        public string Nick { get; private set; }

        public string Message { get; private set; }

        public ReceiveType Type { get; private set; }
    }

    public class IrcEventArgs : EventArgs
    {
        public IrcEventArgs(IrcMessageData data)
        {
            Data = data;
        }

        public IrcMessageData Data { get; private set; }
    }

    public class ErrorEventArgs : EventArgs
    {
    }

    public class ConnectionException : Exception
    {
        public ConnectionException(string message)
            : base(message)
        {
        }
    }
}
