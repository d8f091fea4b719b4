using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Gt2.Common;
using UnityEngine;

/// <summary>
/// The connection to the game server. RegistGameClient joins a game for its client, and from then
/// on every game command the server sends is handed to that client. Commands arrive on the socket's
/// thread, are queued, and are handed on in Update, in the engine's frame. Lobby messages (login,
/// join, leave, money) travel apart from the games' own command codes.
/// After a lost connection it connects again (while m_bEnableReconnect is set), logs in, and tells
/// the registered client through its dgOnReconnectNotify.
/// </summary>
public class ClientNetwork : MonoBehaviour
{
    /// <summary>Lobby message codes.</summary>
    public enum LobbyCmd : byte
    {
        LOGIN = 1,          // c→s: player name
        LOGIN_OK,           // s→c: money
        JOIN_GAME,          // c→s: game id, game name
        JOIN_OK,            // s→c: money
        LEAVE,              // c→s
        MONEY,              // s→c: money (balance kept in step)
        MONEY_CHANGE,       // s→c: money
        MONEY_ADDED,        // s→c: money, added
        LIVE_MONEY_ADDED,   // s→c: money, added
        EXIT_THEME,         // s→c: the lobby closes the game
    }

    /// <summary>Frame channels: a lobby message or a game's own command.</summary>
    public const byte CHANNEL_LOBBY = 0;
    public const byte CHANNEL_GAME = 1;

    /// <summary>The logged-in user.</summary>
    public class UserClient
    {
        public string name;
        public int money;
        internal volatile bool m_bDisconnected = true;
        public bool IsDisconnected() { return m_bDisconnected; }
    }

    const float DEF_RECONNECT_INTERVAL = 1f;

    static ClientNetwork m_Instance = null;

    public string m_sServerIP;
    public int m_iServerPort;
    public bool m_bEnableReconnect = true;
    public UserClient m_userClient = new UserClient();

    TcpClient m_tcp = null;
    NetworkStream m_stream = null;
    readonly Queue<KeyValuePair<byte, Command>> m_queRecv = new Queue<KeyValuePair<byte, Command>>();
    readonly object m_sendLock = new object();
    GameClient m_gameClient = null;
    bool m_bLostConnection = false;
    bool m_bReconnecting = false;
    float m_fNextReconnect = 0f;

    public static ClientNetwork Instance {
        get {
            if (m_Instance == null) {
                m_Instance = FindObjectOfType<ClientNetwork>();
                if (m_Instance != null)
                    return m_Instance;
                GameObject obj = new GameObject("__Client Network__");
                m_Instance = obj.AddComponent<ClientNetwork>();
            }
            return m_Instance;
        }
    }

    void Awake() {
        m_Instance = this;
        DontDestroyOnLoad(gameObject);
        m_sServerIP = GetSetting("ServerIP", "127.0.0.1");
        m_iServerPort = int.Parse(GetSetting("ServerPort", "7700"));
        m_userClient.name = GetSetting("PlayerName", "player1");
    }

    void OnDestroy() {
        Close();
        if (m_Instance == this)
            m_Instance = null;
    }

    /// <summary>A value of Resources/ClientSettings (key=value lines).</summary>
    public static string GetSetting(string key, string defaultValue) {
        TextAsset settings = Resources.Load<TextAsset>("ClientSettings");
        if (settings != null) {
            foreach (string raw in settings.text.Split('\n')) {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                if (!line.StartsWith("#") && eq > 0 && line.Substring(0, eq).Trim() == key)
                    return line.Substring(eq + 1).Trim();
            }
        }
        return defaultValue;
    }

    /// <summary>Logs in without joining a game, as the lobby does before a game is picked.</summary>
    public void Login() {
        if (m_userClient.IsDisconnected() && !Connect())
            m_bLostConnection = true;
    }

    /// <summary>Joins the game for this client: every game command the server sends goes to it.</summary>
    public void RegistGameClient(GameClient client, int gameId, string gameName) {
        m_gameClient = client;
        if (m_userClient.IsDisconnected() && !Connect()) {
            m_bLostConnection = true;
            return;
        }
        Command cmd = new Command((byte)LobbyCmd.JOIN_GAME);
        cmd.WriteInt32(gameId);
        cmd.WriteString(gameName);
        SendLobby(cmd);
    }

    /// <summary>Leaves the joined game; its commands are no longer handed to the client.</summary>
    public void LeaveGame(GameClient client) {
        if (m_gameClient != client)
            return;
        m_gameClient = null;
        if (!m_userClient.IsDisconnected())
            SendLobby(new Command((byte)LobbyCmd.LEAVE));
    }

    public void SendGameCommand(GameClient client, Command cmd) {
        if (m_gameClient != client) {
            DebugConsole.Log("SendCommand ignored: " + client.GetType().Name + " has not joined a game", DebugConsole.MessageType.WARNING);
            return;
        }
        Send(CHANNEL_GAME, cmd);
    }

    void SendLobby(Command cmd) { Send(CHANNEL_LOBBY, cmd); }

    void Send(byte channel, Command cmd) {
        try {
            lock (m_sendLock) {
                if (m_stream == null)
                    throw new IOException("not connected");
                WriteFrame(m_stream, channel, cmd);
            }
        } catch (Exception ex) {
            DebugConsole.LogWarning("ClientNetwork send failed: " + ex.Message);
            m_userClient.m_bDisconnected = true;
        }
    }

    bool Connect() {
        try {
            Close();
            m_tcp = new TcpClient();
            m_tcp.NoDelay = true;
            m_tcp.Connect(m_sServerIP, m_iServerPort);
            m_stream = m_tcp.GetStream();
            m_userClient.m_bDisconnected = false;
            Thread reader = new Thread(ReadLoop) { IsBackground = true, Name = "ClientNetwork" };
            reader.Start(m_stream);
            Command login = new Command((byte)LobbyCmd.LOGIN);
            login.WriteString(m_userClient.name);
            SendLobby(login);
            DebugConsole.Log("Connected to " + m_sServerIP + ":" + m_iServerPort);
            return true;
        } catch (Exception ex) {
            DebugConsole.LogWarning("Connect to " + m_sServerIP + ":" + m_iServerPort + " failed: " + ex.Message);
            Close();
            return false;
        }
    }

    void Close() {
        m_userClient.m_bDisconnected = true;
        if (m_tcp != null)
            m_tcp.Close();
        m_tcp = null;
        m_stream = null;
    }

    void ReadLoop(object state) {
        NetworkStream stream = (NetworkStream)state;
        try {
            while (true) {
                byte channel;
                Command cmd = ReadFrame(stream, out channel);
                lock (m_queRecv)
                    m_queRecv.Enqueue(new KeyValuePair<byte, Command>(channel, cmd));
            }
        } catch (Exception) {
        }
        lock (m_queRecv) {
            if (stream == m_stream)
                m_userClient.m_bDisconnected = true;
        }
    }

    void Update() {
        while (true) {
            KeyValuePair<byte, Command> item;
            lock (m_queRecv) {
                if (m_queRecv.Count == 0)
                    break;
                item = m_queRecv.Dequeue();
            }
            if (item.Key == CHANNEL_LOBBY)
                OnLobbyCommand(item.Value);
            else if (m_gameClient != null)
                m_gameClient.OnCommand(item.Value);
        }

        if (m_userClient.IsDisconnected() && m_stream != null) {
            DebugConsole.LogWarning("Connection to the game server lost.");
            Close();
            m_bLostConnection = true;
        }
        if (m_bLostConnection && m_bEnableReconnect && Time.time >= m_fNextReconnect) {
            m_fNextReconnect = Time.time + DEF_RECONNECT_INTERVAL;
            if (Connect()) {
                m_bLostConnection = false;
                m_bReconnecting = true;
            }
        }
    }

    void OnLobbyCommand(Command cmd) {
        switch ((LobbyCmd)cmd.type) {
            case LobbyCmd.LOGIN_OK:
                m_userClient.money = cmd.ReadInt32();
                if (m_bReconnecting) {
                    m_bReconnecting = false;
                    DebugConsole.Log("Reconnected.");
                    if (m_gameClient != null && m_gameClient.dgOnReconnectNotify != null)
                        m_gameClient.dgOnReconnectNotify();
                }
                break;
            case LobbyCmd.JOIN_OK:
                m_userClient.money = cmd.ReadInt32();
                if (m_gameClient != null && m_gameClient.delegateJoinOK != null)
                    m_gameClient.delegateJoinOK();
                break;
            case LobbyCmd.MONEY:
                m_userClient.money = cmd.ReadInt32();
                break;
            case LobbyCmd.MONEY_CHANGE:
                m_userClient.money = cmd.ReadInt32();
                if (m_gameClient != null && m_gameClient.dgOnMoneyChange != null)
                    m_gameClient.dgOnMoneyChange(m_userClient.money);
                break;
            case LobbyCmd.MONEY_ADDED:
            case LobbyCmd.LIVE_MONEY_ADDED: {
                m_userClient.money = cmd.ReadInt32();
                int added = cmd.ReadInt32();
                if (m_gameClient == null)
                    break;
                GameClient.dgMoneyAdd dg = cmd.type == (byte)LobbyCmd.MONEY_ADDED ? m_gameClient.dgOnMoneyAdded : m_gameClient.dgOnLiveMoneyAdded;
                if (dg != null)
                    dg(m_userClient.money, added);
                break;
            }
            case LobbyCmd.EXIT_THEME:
                if (m_gameClient != null)
                    m_gameClient.Leave();
                break;
        }
    }

    /// <summary>Writes one frame: int32 length of what follows, channel, command type, body.</summary>
    public static void WriteFrame(Stream stream, byte channel, Command cmd) {
        byte[] body = cmd.GetBody();
        byte[] frame = new byte[6 + body.Length];
        BitConverter.GetBytes(body.Length + 2).CopyTo(frame, 0);
        frame[4] = channel;
        frame[5] = cmd.type;
        body.CopyTo(frame, 6);
        stream.Write(frame, 0, frame.Length);
        stream.Flush();
    }

    /// <summary>Reads one frame; at the end of the stream it throws EndOfStreamException.</summary>
    public static Command ReadFrame(Stream stream, out byte channel) {
        byte[] head = new byte[4];
        stream.ReadExactly(head);
        byte[] rest = new byte[BitConverter.ToInt32(head, 0)];
        stream.ReadExactly(rest);
        channel = rest[0];
        byte[] body = new byte[rest.Length - 2];
        Array.Copy(rest, 2, body, 0, body.Length);
        return new Command(rest[1], body);
    }
}
