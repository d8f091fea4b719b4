// Plain stand-in for the game server: not the maker's server. It speaks the client's framing
// (ClientNetwork.WriteFrame/ReadFrame) on 127.0.0.1, keeps a wallet per player, answers the lobby
// messages, and hands each game's commands to that game's part (a Game). Results are drawn at random
// from Random (seed settable) and computed from the requests and its own state.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Gt2.Common;
using LobbyCmd = ClientNetwork.LobbyCmd;

namespace GameServer
{
    /// <summary>One game's part of the server; one instance serves every player of that game.</summary>
    public abstract class Game
    {
        public Server Server { get; internal set; }
        public abstract int GameId { get; }
        /// <summary>A player joined: answer with the game's join message.</summary>
        public abstract void OnJoin(Session s);
        public virtual void OnLeave(Session s) { }
        public abstract void OnCommand(Session s, Command cmd);
        /// <summary>Called about every 10 ms with the server's clock (seconds), for games that run
        /// rounds on their own.</summary>
        public virtual void Tick(double now) { }
        /// <summary>A console command of this game (forcing an outcome, say); false if unknown.</summary>
        public virtual bool Console(string[] args) { return false; }
    }

    /// <summary>A connected player.</summary>
    public class Session
    {
        readonly Server m_server;
        readonly TcpClient m_tcp;
        readonly Stream m_stream;
        readonly object m_sendLock = new object();
        public string Player { get; internal set; } = "";
        public Game Game { get; internal set; }

        internal Session(Server server, TcpClient tcp)
        {
            m_server = server;
            m_tcp = tcp;
            m_stream = tcp.GetStream();
        }

        internal Stream Stream { get { return m_stream; } }

        public int Money
        {
            get { return m_server.GetMoney(Player); }
            set { m_server.SetMoney(Player, value); }
        }

        /// <summary>Sends one of the game's own commands.</summary>
        public void Send(Command cmd) { Write(ClientNetwork.CHANNEL_GAME, cmd); }
        public void SendLobby(Command cmd) { Write(ClientNetwork.CHANNEL_LOBBY, cmd); }

        /// <summary>Keeps the client's balance in step with the wallet (before an answer that changed it).</summary>
        public void SyncMoney()
        {
            Command cmd = new Command((byte)LobbyCmd.MONEY);
            cmd.WriteInt32(Money);
            SendLobby(cmd);
        }

        void Write(byte channel, Command cmd)
        {
            try { lock (m_sendLock) ClientNetwork.WriteFrame(m_stream, channel, cmd); }
            catch (Exception) { Close(); }
        }

        public void Close() { m_tcp.Close(); }
    }

    public class Server
    {
        /// <summary>Starting money of a new player's wallet.</summary>
        public int StartMoney = 100000;
        /// <summary>Clock speed: server seconds per real second (the client's RealTimeScale in tests).</summary>
        public double Speed = 1.0;
        public Random Random = new Random();
        /// <summary>Every game command received: (player, game id, command type, body).</summary>
        public readonly List<(string player, int game, byte type, byte[] body)> Received = new List<(string, int, byte, byte[])>();
        /// <summary>Every line the server logged.</summary>
        public readonly List<string> Log = new List<string>();

        public readonly object Lock = new object();
        readonly Dictionary<int, Game> m_games = new Dictionary<int, Game>();
        readonly Dictionary<string, int> m_wallets = new Dictionary<string, int>();
        readonly List<Session> m_sessions = new List<Session>();
        readonly Stopwatch m_clock = Stopwatch.StartNew();
        TcpListener m_listener;
        volatile bool m_bRunning;

        public Server(params Game[] games)
        {
            foreach (Game g in games) { g.Server = this; m_games[g.GameId] = g; }
        }

        public int Port { get; private set; }
        public double Now { get { return m_clock.Elapsed.TotalSeconds * Speed; } }
        public T GetGame<T>() where T : Game { foreach (Game g in m_games.Values) if (g is T t) return t; return null; }
        public IEnumerable<Game> Games { get { return m_games.Values; } }
        public int Seed { set { Random = new Random(value); } }

        /// <summary>Listens on 127.0.0.1 (port 0: any free port; see Port).</summary>
        public void Start(int port)
        {
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
            m_bRunning = true;
            new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer accept" }.Start();
            new Thread(TickLoop) { IsBackground = true, Name = "GameServer clock" }.Start();
            Write("Game server stand-in on 127.0.0.1:" + Port);
        }

        public void Stop()
        {
            m_bRunning = false;
            m_listener?.Stop();
            lock (Lock) foreach (Session s in m_sessions.ToArray()) s.Close();
        }

        public void Write(string line)
        {
            lock (Log) Log.Add(line);
            System.Console.WriteLine("[server] " + line);
        }

        public int GetMoney(string player) { lock (m_wallets) return m_wallets.TryGetValue(player, out int m) ? m : StartMoney; }
        public void SetMoney(string player, int money) { lock (m_wallets) m_wallets[player] = money; }

        public IEnumerable<Session> Sessions(string player = null)
        {
            lock (Lock) return m_sessions.FindAll(s => player == null || s.Player == player);
        }

        /// <summary>Adds money to a player's wallet and tells the client (live: the client confirms it).</summary>
        public void PushMoney(string player, int add, bool live)
        {
            lock (Lock)
            {
                SetMoney(player, GetMoney(player) + add);
                foreach (Session s in Sessions(player))
                {
                    Command cmd = new Command((byte)(live ? LobbyCmd.LIVE_MONEY_ADDED : LobbyCmd.MONEY_ADDED));
                    cmd.WriteInt32(s.Money);
                    cmd.WriteInt32(add);
                    s.SendLobby(cmd);
                }
            }
            Write("pushed " + add + " to " + player + (live ? " (live)" : ""));
        }

        /// <summary>Sets a player's wallet and tells the client (MONEY_CHANGE).</summary>
        public void ChangeMoney(string player, int money)
        {
            lock (Lock)
            {
                SetMoney(player, money);
                foreach (Session s in Sessions(player))
                {
                    Command cmd = new Command((byte)LobbyCmd.MONEY_CHANGE);
                    cmd.WriteInt32(money);
                    s.SendLobby(cmd);
                }
            }
        }

        /// <summary>The lobby closes the player's game.</summary>
        public void ExitTheme(string player)
        {
            lock (Lock)
                foreach (Session s in Sessions(player))
                {
                    s.Game?.OnLeave(s);
                    s.Game = null;
                    s.SendLobby(new Command((byte)LobbyCmd.EXIT_THEME));
                }
        }

        /// <summary>Drops the player's connection (the client reconnects).</summary>
        public void Drop(string player)
        {
            foreach (Session s in Sessions(player)) s.Close();
        }

        void AcceptLoop()
        {
            while (m_bRunning)
            {
                TcpClient tcp;
                try { tcp = m_listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                tcp.NoDelay = true;
                Session s = new Session(this, tcp);
                lock (Lock) m_sessions.Add(s);
                new Thread(() => ReadLoop(s)) { IsBackground = true, Name = "GameServer session" }.Start();
            }
        }

        void ReadLoop(Session s)
        {
            try
            {
                while (true)
                {
                    Command cmd = ClientNetwork.ReadFrame(s.Stream, out byte channel);
                    lock (Lock)
                    {
                        if (channel == ClientNetwork.CHANNEL_LOBBY) OnLobby(s, cmd);
                        else if (s.Game != null)
                        {
                            Received.Add((s.Player, s.Game.GameId, cmd.type, cmd.GetBody()));
                            s.Game.OnCommand(s, cmd);
                        }
                    }
                }
            }
            catch (Exception ex) when (!(ex is IOException || ex is ObjectDisposedException))
            {
                Write("session error: " + ex);
            }
            catch (Exception) { }
            lock (Lock)
            {
                s.Game?.OnLeave(s);
                s.Game = null;
                m_sessions.Remove(s);
            }
            s.Close();
            Write(s.Player + " disconnected");
        }

        void OnLobby(Session s, Command cmd)
        {
            switch ((LobbyCmd)cmd.type)
            {
                case LobbyCmd.LOGIN:
                    s.Player = cmd.ReadString();
                    Command ok = new Command((byte)LobbyCmd.LOGIN_OK);
                    ok.WriteInt32(s.Money);
                    s.SendLobby(ok);
                    Write(s.Player + " logged in with " + s.Money);
                    break;
                case LobbyCmd.JOIN_GAME:
                    int id = cmd.ReadInt32();
                    string name = cmd.ReadString();
                    s.Game?.OnLeave(s);
                    if (!m_games.TryGetValue(id, out Game game)) { Write(s.Player + " asked for unknown game " + id); s.Game = null; break; }
                    s.Game = game;
                    Command joined = new Command((byte)LobbyCmd.JOIN_OK);
                    joined.WriteInt32(s.Money);
                    s.SendLobby(joined);
                    Write(s.Player + " joined " + name + " (" + id + ")");
                    game.OnJoin(s);
                    break;
                case LobbyCmd.LEAVE:
                    if (s.Game != null) { s.Game.OnLeave(s); Write(s.Player + " left game " + s.Game.GameId); }
                    s.Game = null;
                    break;
            }
        }

        void TickLoop()
        {
            while (m_bRunning)
            {
                Thread.Sleep(10);
                double now = Now;
                lock (Lock)
                    foreach (Game g in m_games.Values)
                    {
                        try { g.Tick(now); }
                        catch (Exception ex) { Write("tick error in game " + g.GameId + ": " + ex); }
                    }
            }
        }
    }
}
