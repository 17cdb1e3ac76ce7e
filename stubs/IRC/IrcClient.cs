// Stand-in for yIRC's IrcClient (the library and the chat server are not here): an in-process channel hub.
using System;
using System.Collections.Generic;
using System.Text;

namespace yIRC
{
    public delegate void IrcEventHandler(object sender, IrcEventArgs e);

    public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);

    /// <summary>
    /// Connects to a hub in this process instead of a server. A message sent to a channel reaches
    /// every other client that joined it, as a server relays it; each client raises its events
    /// inside ListenOnce, on the caller's thread.
    /// </summary>
    public class IrcClient
    {
        private static readonly Dictionary<string, List<IrcClient>> channels = new Dictionary<string, List<IrcClient>>();

        private readonly Queue<IrcMessageData> inbox = new Queue<IrcMessageData>();

        private string nickname;

        public Encoding Encoding { get; set; }

        /// <summary>
        /// Milliseconds between sends, to keep under a server's flood limit; the hub has none.
        /// </summary>
        public int SendDelay { get; set; }

        public bool ActiveChannelSyncing { get; set; }

        public bool IsConnected { get; private set; }

        public event IrcEventHandler OnRawMessage;

        public event IrcEventHandler OnQueryMessage;

        public event ErrorEventHandler OnError;

        public void Connect(string address, int port)
        {
            IsConnected = true;
        }

        public void Login(string nick, string realname, int usermode, string username)
        {
            CheckConnected();
            nickname = nick;
        }

        public void Join(string channel)
        {
            CheckConnected();
            List<IrcClient> members;
            if (!channels.TryGetValue(channel, out members))
            {
                members = new List<IrcClient>();
                channels[channel] = members;
            }
            if (!members.Contains(this))
            {
                members.Add(this);
            }
        }

        public void SendMessage(SendType type, string destination, string message)
        {
            CheckConnected();
            List<IrcClient> members;
            if (channels.TryGetValue(destination, out members))
            {
                foreach (IrcClient member in members)
                {
                    if (member != this)
                    {
                        member.inbox.Enqueue(new IrcMessageData(destination, nickname, message, ReceiveType.ChannelMessage));
                    }
                }
            }
        }

        /// <summary>
        /// Raises OnRawMessage for each message that arrived since the last call.
        /// </summary>
        public void ListenOnce(bool blocking)
        {
            while (inbox.Count > 0)
            {
                IrcMessageData data = inbox.Dequeue();
                if (OnRawMessage != null)
                {
                    OnRawMessage(this, new IrcEventArgs(data));
                }
            }
        }

        public void Disconnect()
        {
            CheckConnected();
            foreach (List<IrcClient> members in channels.Values)
            {
                members.Remove(this);
            }
            inbox.Clear();
            IsConnected = false;
        }

        private void CheckConnected()
        {
            if (!IsConnected)
            {
                throw new ConnectionException("not connected");
            }
        }
    }
}
