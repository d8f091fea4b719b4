// Plain stand-in for the game server: the roulette table RLSP's part. The table runs rounds while
// anyone sits at it: betting for BetTime seconds, "no more bets", the draw StopTime seconds later,
// the next round ResultTime seconds after the draw. The join sends the theme and the record (hot
// and cold numbers of the last 20 draws, and those draws); each round's opening sends the record.
// A bet request is taken while the table takes bets (betting, or stopped before the draw, as the
// client's confirm can cross the stop) and the wallet covers it; the draw pays
// each area that covers the number value x 36 / (numbers it covers), and tells each player the
// number and the win. Console: "3829 draw [N]" closes the betting now (and draws N).
using System;
using System.Collections.Generic;
using Gt2.Common;

namespace GameServer
{
    public class RLSPGame : Game
    {
        public const int Id = 3829;
        public override int GameId { get { return Id; } }

        public double BetTime = 15, StopTime = 1, ResultTime = 8;
        public iG29_ThemeSetting Theme = new iG29_ThemeSetting
        {
            m_iMinGate = 100, m_iMaxGate = 0, m_iMinBet = 10, m_iMaxBet = 5000,
            m_vecMinBet = new List<int> { 1, 1, 1, 1, 1, 5, 10 },
            m_vecMaxBet = new List<int> { 100, 200, 300, 400, 600, 1000, 0 },
        };

        static readonly int[] Red = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };
        /// <summary>The numbers each area covers, by area ID (the client's 7 type ranges).</summary>
        public static readonly List<int[]> Areas = BuildAreas();

        enum Phase { NONE, BETTING, STOPPED, DRAWN }
        Phase m_phase = Phase.NONE;
        double m_dNow, m_dPhaseEnd;
        int m_iForced = -1;
        readonly List<int> m_history = new List<int>();
        readonly List<Session> m_players = new List<Session>();
        readonly Dictionary<Session, int[]> m_bets = new Dictionary<Session, int[]>();

        static List<int[]> BuildAreas()
        {
            List<int[]> a = new List<int[]>();
            for (int n = 0; n <= 36; n++) a.Add(new[] { n });                          // 0-36 straight up
            for (int n = 1; n <= 3; n++) a.Add(new[] { 0, n });                        // 37-96 splits
            for (int n = 1; n <= 36; n++)
            {
                if (n % 3 != 0) a.Add(new[] { n, n + 1 });
                if (n <= 33) a.Add(new[] { n, n + 3 });
            }
            a.Add(new[] { 0, 1, 2 }); a.Add(new[] { 0, 2, 3 });                       // 97-110 trios, streets
            for (int n = 1; n <= 34; n += 3) a.Add(Numbers(x => x >= n && x < n + 3));
            a.Add(new[] { 0, 1, 2, 3 });                                               // 111-133 first four, corners
            for (int n = 1; n <= 32; n++) if (n % 3 != 0) a.Add(new[] { n, n + 1, n + 3, n + 4 });
            for (int n = 1; n <= 31; n += 3) a.Add(Numbers(x => x >= n && x < n + 6)); // 134-144 six lines
            for (int d = 0; d < 3; d++) a.Add(Numbers(x => (x - 1) / 12 == d));       // 145-150 dozens, columns
            for (int c = 0; c < 3; c++) a.Add(Numbers(x => (x - 1) % 3 == c));
            a.Add(Numbers(x => Array.IndexOf(Red, x) >= 0));                           // 151-156 red, black,
            a.Add(Numbers(x => Array.IndexOf(Red, x) < 0));                            // odd, even, low, high
            a.Add(Numbers(x => x % 2 == 1));
            a.Add(Numbers(x => x % 2 == 0));
            a.Add(Numbers(x => x <= 18));
            a.Add(Numbers(x => x > 18));
            return a;
        }

        static int[] Numbers(Predicate<int> match)
        {
            List<int> l = new List<int>();
            for (int x = 1; x <= 36; x++) if (match(x)) l.Add(x);
            return l.ToArray();
        }

        public override void OnJoin(Session s)
        {
            if (m_history.Count == 0)
                for (int i = 0; i < 20; i++) m_history.Add(Server.Random.Next(37));
            m_players.Add(s);
            Command c = new Command(iG29_Join_Recv.RLSP_G2U_JOIN_LOBBY_COMPLETE);
            c.WriteObject(Theme);
            c.WriteObject(Record());
            s.Send(c);
            if (m_phase == Phase.NONE) NewRound();
            else if (m_phase == Phase.BETTING) s.Send(RoundStart());
        }

        public override void OnLeave(Session s)
        {
            m_players.Remove(s);
            m_bets.Remove(s);
            if (m_players.Count == 0) m_phase = Phase.NONE;
        }

        public override void OnCommand(Session s, Command cmd)
        {
            if (cmd.type != iG29_Join_Send.RLSP_U2G_BET_REQ) return;
            int total = cmd.ReadInt32();
            List<int> areas = cmd.ReadVector<int>(), values = cmd.ReadVector<int>();
            if (total > s.Money || m_phase == Phase.DRAWN || m_phase == Phase.NONE)
            {
                Server.Write(s.Player + "'s bet of " + total + " refused");
                return;
            }
            if (!m_bets.TryGetValue(s, out int[] bets)) m_bets[s] = bets = new int[Areas.Count];
            for (int i = 0; i < areas.Count; i++) bets[areas[i]] += values[i];
            s.Money -= total;
            s.SyncMoney();
        }

        public override void Tick(double now)
        {
            m_dNow = now;
            if (m_phase == Phase.NONE || now < m_dPhaseEnd) return;
            if (m_phase == Phase.BETTING) StopBetting();
            else if (m_phase == Phase.STOPPED) Draw();
            else NewRound();
        }

        public override bool Console(string[] args)
        {
            if (args.Length == 0 || args[0] != "draw") return false;
            if (args.Length > 1) m_iForced = int.Parse(args[1]);
            if (m_phase == Phase.BETTING) StopBetting();
            return true;
        }

        void NewRound()
        {
            m_bets.Clear();
            m_phase = Phase.BETTING;
            m_dPhaseEnd = m_dNow + BetTime;
            Command c = RoundStart();
            foreach (Session s in m_players) s.Send(c);
        }

        void StopBetting()
        {
            m_phase = Phase.STOPPED;
            m_dPhaseEnd = m_dNow + StopTime;
            Command c = new Command(iG29_Join_Recv.RLSP_G2U_STOP_BET);
            foreach (Session s in m_players) s.Send(c);
        }

        void Draw()
        {
            int number = m_iForced >= 0 ? m_iForced : Server.Random.Next(37);
            m_iForced = -1;
            m_history.Insert(0, number);
            if (m_history.Count > 20) m_history.RemoveAt(20);
            m_phase = Phase.DRAWN;
            m_dPhaseEnd = m_dNow + ResultTime;
            foreach (Session s in m_players)
            {
                int win = 0;
                if (m_bets.TryGetValue(s, out int[] bets))
                    for (int a = 0; a < bets.Length; a++)
                        if (Array.IndexOf(Areas[a], number) >= 0) win += bets[a] * 36 / Areas[a].Length;
                s.Money += win;
                s.SyncMoney();
                Command c = new Command(iG29_Join_Recv.RLSP_G2U_DRAW_ACK);
                c.WriteInt32(number);
                c.WriteInt32(win);
                s.Send(c);
            }
            Server.Write("drew " + number);
        }

        Command RoundStart()
        {
            Command c = new Command(iG29_Join_Recv.RLSP_G2U_ROUND_START);
            c.WriteObject(Record());
            return c;
        }

        /// <summary>The last 20 draws, and the 4 numbers drawn most and least often in them.</summary>
        iG29_RecordInfo Record()
        {
            List<int> byCount = new List<int>();
            for (int n = 0; n <= 36; n++) byCount.Add(n);
            byCount.Sort((x, y) => Count(y) != Count(x) ? Count(y) - Count(x) : x - y);
            iG29_RecordInfo r = new iG29_RecordInfo { m_vecGameHistory = new List<int>(m_history) };
            r.m_vecHotBall = byCount.GetRange(0, 4);
            r.m_vecColdBall = byCount.GetRange(33, 4);
            return r;
        }

        int Count(int n) { return m_history.FindAll(x => x == n).Count; }
    }
}
