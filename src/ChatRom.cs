/*
 * Holds an IRC connection for the chat panel and keeps a text log per channel. Connect logs in
 * with a name built from the player's nickname and joins the first two channels, and Update polls
 * the client. Incoming channel messages and local sends are both prepended to channelsText and
 * recorded in channelContent, which caps each channel at maxChatCount lines by cutting the oldest
 * line out of the text. setChangele chooses which channel's text ouPuttxt shows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using yIRC;

public class ChatRom : UnityEngine.MonoBehaviour
{
    public UILabel inputTxt;
    public UILabel ouPuttxt;
    public UIScrollView scrollView;
    public int changeInt = 0;
    public IrcClient irc;
    public string serverName = "irc.chatserver.example";
    public string userName = string.Empty;
    public string channel = "#world";
    public int port = 6667;
    private string inputString = string.Empty;
    /// <summary>
    /// Characters stripped from the encoded nickname to form the IRC user name.
    /// </summary>
    public string[] replaceStr = new string[] { "*", "#", "/", "=", "\\" };
    /// <summary>
    /// Per channel, the lines in arrival order; the first entry is the oldest and is the one cut
    /// when the cap is exceeded.
    /// </summary>
    private Dictionary<string, List<string>> channelContent = new Dictionary<string, List<string>>();
    /// <summary>
    /// Per channel, plus SERVER and private-query senders, the displayed text with the newest line
    /// first.
    /// </summary>
    private Dictionary<string, string> channelsText = new Dictionary<string, string>();

    public List<string> channels = new List<string>();
    public List<string> channelNames = new List<string>();
    
    public Dictionary<string, string> channelsContent = new Dictionary<string, string>();
    public string worldN = string.Empty;
    public string guildN = string.Empty;
    public int maxChatCount = 5;
    private string nickName;


    public void Start()
    {
        channelsText["SERVER"] = string.Empty;
        Connect();
        // Creates an empty line list and text for each name in channels; the message handlers look
        // these up by channel name.
        foreach (string t in channels)
        {
            channelContent[t] = new List<string>();
            channelsText[t] = string.Empty;
        }
    }

    public void Connect()
    {
        nickName = UIDataManager.Instance.role.Nick;

        // Every character listed in replaceStr is removed from the encoded nickname, e.g. "ab/c=="
        // becomes "abc".
        userName = ConvertHelper1.SerializeToBase64(nickName);
        foreach (string t in replaceStr)
        {
            userName = userName.Replace(t, string.Empty);
        }

        Debug.Log("userName:" + userName);

        // An existing connection is dropped before a new client replaces it, so calling Connect
        // again reconnects.
        if (irc != null && irc.IsConnected)
        {
            irc.Disconnect();
        }
        irc = new IrcClient();
        irc.Encoding = Encoding.UTF8;
        irc.SendDelay = 200;
        irc.ActiveChannelSyncing = true;
        irc.OnError += irc_OnError;
        irc.OnRawMessage += irc_OnRawMessage;
        irc.OnQueryMessage += irc_OnQueryMessage;
        try
        {
            irc.Connect(serverName, port);
        }
        catch (ConnectionException) { }
        // Exceptions from connecting, logging in or joining are caught and dropped, so Connect
        // returns normally either way.
        try
        {
            irc.Login(userName, userName, 0, userName);
            irc.Join(channels[0]);
            irc.Join(channels[1]);
        }
        catch (ConnectionException) { }
        catch (Exception) { }
    }

    /// <summary>
    /// Polls the connection once per frame with ListenOnce(false), and only while connected.
    /// </summary>
    private void Update()
    {
        if (irc != null && irc.IsConnected)
        {
            irc.ListenOnce(false);
        }
    }
    
    private void irc_OnRawMessage(object sender, IrcEventArgs e)
    {
        // Anything that is not a channel message with a channel name is treated as SERVER and
        // ignored.
        string changel = string.IsNullOrEmpty(e.Data.Channel) || e.Data.Type != ReceiveType.ChannelMessage ? "SERVER" : e.Data.Channel;
        if (changel == "SERVER") { return; }
        // Senders put their nickname before the first comma. Splitting into at most two parts
        // keeps later commas in the text, e.g. "Tom,hi, all" gives "Tom" and "hi, all".
        string[] content = e.Data.Message.Split(new char[] { ',' }, 2);

        string nickName = content.Length > 0 ? NGUIText.EscapeSymbols(content[0]) : "*";
        string message = content.Length > 1 ? NGUIText.EscapeSymbols(content[1]) : "*";

        // Without a sender nick the raw message is shown after "* "; otherwise the split nickname
        // and text are formatted.
        string receivemsg = string.IsNullOrEmpty(e.Data.Nick) ? "* " + NGUIText.EscapeSymbols(e.Data.Message) : string.Format("【{0}】{1}", nickName, "说:" + message);

        string tempMessage = receivemsg + "\r\n";
        // Prepending keeps the newest line first in the displayed text.
        channelsText[changel] = tempMessage + channelsText[changel];
        changelMsgHander(changel, tempMessage);

        // The label is refreshed with the selected channel's text, which may be a different
        // channel from the one that just received a line.
        if (changel == channels[0] || changel == channels[1])
        {
            ouPuttxt.text = channelsText[channel];
        }
    }

    public void irc_OnQueryMessage(object sender, IrcEventArgs e)
    {
        // Private messages are kept per sender nick, oldest first, with a line break added before
        // each new line once the log holds more than two characters.
        if (!channelsText.ContainsKey(e.Data.Nick))
        {
            channelsText[e.Data.Nick] = string.Empty;
        }
        else if (channelsText[e.Data.Nick].Length > 2)
        {
            channelsText[e.Data.Nick] += "\r\n";
        }

        string text = string.Format("<{0}> {1}", NGUIText.EscapeSymbols(e.Data.Nick), NGUIText.EscapeSymbols(e.Data.Message));
        channelsText[e.Data.Nick] += text;
    }

    private void irc_OnError(object sender, ErrorEventArgs e)
    {}

    private void OnApplicationQuit()
    {
        if (irc != null && irc.IsConnected)
        {
            try
            {
                irc.Disconnect();
            }
            catch (Exception) { }
        }
    }

    /// <summary>
    /// Maps the tab index to a channel name and shows its log, or an empty label if that channel
    /// has no log yet.
    /// </summary>
    public void setChangele(int curChanel)
    {
        changeInt = curChanel;
        channel = channels[curChanel];
        if (channelsText.ContainsKey(channel))
        {
            ouPuttxt.text = channelsText[channel];
        }
        else
        {
            ouPuttxt.text = string.Empty;
        }
    }

    public void sendRequest(int cchannel)
    {
        inputString = inputTxt.text;
        
        if (inputString.Length != 0)
        {
            // The wire format is nickname, comma, text, which irc_OnRawMessage on receiving
            // clients splits back apart.
            irc.SendMessage(SendType.Message, channels[cchannel], nickName + "," + inputString);
            if (!channelsText.ContainsKey(channels[cchannel]))
            {
                channelsText[channels[cchannel]] = string.Empty;
            }

            // The local copy is added directly, in the same newest-first order as received lines.
            string a = "【" + NGUIText.EscapeSymbols(nickName) + "】说：" + NGUIText.EscapeSymbols(inputString) + "\r\n";
            channelsText[channels[cchannel]] = a + channelsText[channels[cchannel]];
            changelMsgHander(channels[cchannel], a);
            ouPuttxt.text = channelsText[channels[cchannel]];
            inputString = string.Empty;
        }
    }

    /// <summary>
    /// With maxChatCount 5, the sixth line makes the count 6. Entry 0, the oldest, is then dropped
    /// from the list and cut out of the channel text.
    /// </summary>
    private void changelMsgHander(string changel, string receivemsg)
    {
        channelContent[changel].Add(receivemsg);
        int num = channelContent[changel].Count;
        if (num > maxChatCount)
        {
            string sourceString = channelContent[changel][0];
            channelContent[changel].RemoveAt(0);
            channelsText[changel] = replaceChatConent(channelsText[changel], sourceString);
        }
    }

    private string replaceChatConent(string sourceString, string replaceSr)
    {
        string s = sourceString;
        StringBuilder sb = new StringBuilder(s);
        // Removes the first occurrence of the line's text from the channel text.
        sb.Remove(sourceString.IndexOf(replaceSr), replaceSr.Length);
        string result = sb.ToString();
        return result;
    }
}
