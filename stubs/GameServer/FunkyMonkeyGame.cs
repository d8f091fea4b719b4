// Plain stand-in for the game server: FunkyMonkey's part, the monkey race betting table. One table
// runs rounds on the server's clock: BetTime seconds of betting, then the result drawn at random (two
// ranked monkeys of six; bank, tie or player; in KingRate percent of the rounds the Monkey King with
// free monkeys and/or a bonus x3 to x5), paid at once, then ShowTime seconds while the clients show
// it. Stakes go on the 15 pair cells (1-2, 1-3, .. 5-6; cell i pays x PairOdds(i)) and on bank, tie
// and player (x2, x8, x2). A pair wins when both its monkeys are among the ranked and free monkeys;
// the bonus multiplies the pair wins. Each player sees the others' stakes per cell; the last six
// rounds are the history. Console: "3710 next A B BTP F1 F2 BONUS" sets the next result (BTP 15 bank,
// 16 tie, 17 player; 0 for no free monkey or bonus).
using System;
using System.Collections.Generic;
using Gt2.Common;

namespace GameServer
{
    public class FunkyMonkeyGame : Game
    {
        public const int Id = FunkyMonkey_Client.GAME_ID;
        public override int GameId { get { return Id; } }

        public double BetTime = 20, ShowTime = 30;
        public int KingRate = 20;
        public static readonly int[] BTPOdds = { 2, 8, 2 };
        /// <summary>The next result when set: A, B, BTP, F1, F2, BONUS.</summary>
        public int[] Next;

        readonly Dictionary<string, int[]> m_stakes = new Dictionary<string, int[]>();
        readonly List<FunkyMonkey_HistoryData> m_history = new List<FunkyMonkey_HistoryData>();
        bool m_bBetting;
        double m_dNow, m_dPhaseEnd = -1;

        public static int PairOdds(int cell) { return 5 + cell; }

        /// <summary>The pair of cell 0..14.</summary>
        public static (int, int) Pair(int cell)
        {
            for (int a = 1; a < 6; a++)
                for (int b = a + 1; b <= 6; b++)
                    if (cell-- == 0) return (a, b);
            return (0, 0);
        }

        IEnumerable<Session> Players()
        {
            foreach (Session s in Server.Sessions()) if (s.Game == this) yield return s;
        }

        int[] Stakes(string player)
        {
            if (!m_stakes.TryGetValue(player, out int[] stakes)) m_stakes[player] = stakes = new int[18];
            return stakes;
        }

        public override void Tick(double now)
        {
            m_dNow = now;
            if (now < m_dPhaseEnd) return;
            m_bBetting = !m_bBetting;
            if (m_bBetting)
            {
                m_dPhaseEnd = now + BetTime;
                m_stakes.Clear();
                foreach (Session s in Players()) SendState(s, FunkyMonkey_PkCmdType.FKM_PK_ROUND_START);
                PushMultiBet();
            }
            else
            {
                m_dPhaseEnd = now + ShowTime;
                Draw();
            }
        }

        void SendState(Session s, FunkyMonkey_PkCmdType type)
        {
            int left = (int)Math.Ceiling(m_dPhaseEnd - m_dNow);
            Command c = new Command((byte)type);
            c.WriteBool(m_bBetting);
            c.WriteInt32(m_bBetting ? left : (int)BetTime);
            c.WriteInt32(m_bBetting ? 0 : left);
            c.WriteVector(m_history);
            s.Send(c);
        }

        public override void OnJoin(Session s)
        {
            if (m_dPhaseEnd < 0) Tick(Server.Now);
            SendState(s, FunkyMonkey_PkCmdType.FKM_PK_JOIN_INFO);
            PushMultiBet();
        }

        public override void OnCommand(Session s, Command cmd)
        {
            int[] stakes = Stakes(s.Player);
            switch ((FunkyMonkey_PkCmdType)cmd.type)
            {
                case FunkyMonkey_PkCmdType.FKM_PK_BET_REQ:
                    int cell = cmd.ReadInt32(), amount = cmd.ReadInt32();
                    if (m_bBetting && cell >= 0 && cell < 18 && amount > 0 && s.Money >= amount)
                    {
                        s.Money -= amount;
                        stakes[cell] += amount;
                    }
                    break;
                case FunkyMonkey_PkCmdType.FKM_PK_CLEAR_REQ:
                    if (m_bBetting)
                    {
                        s.Money += Sum(stakes);
                        Array.Clear(stakes);
                    }
                    break;
                default:
                    return;
            }
            s.SyncMoney();
            Command ack = new Command((byte)FunkyMonkey_PkCmdType.FKM_PK_BET_ACK);
            ack.WriteVector(new List<int>(stakes));
            ack.WriteInt32(Sum(stakes));
            s.Send(ack);
            PushMultiBet();
        }

        static int Sum(int[] stakes) { int sum = 0; foreach (int v in stakes) sum += v; return sum; }

        /// <summary>Tells each player the other players' stakes per cell.</summary>
        void PushMultiBet()
        {
            foreach (Session s in Players())
            {
                FunkyMonkey_MultiBetInfo info = new FunkyMonkey_MultiBetInfo();
                foreach (KeyValuePair<string, int[]> p in m_stakes)
                    if (p.Key != s.Player)
                        for (int i = 0; i < 18; i++) info.m_vecBetList[i] += p.Value[i];
                Command c = new Command((byte)FunkyMonkey_PkCmdType.FKM_PK_MULTI_BET);
                c.WriteObject(info);
                s.Send(c);
            }
        }

        int OtherMonkey(List<int> taken)
        {
            int m;
            do m = Server.Random.Next(1, 7); while (taken.Contains(m));
            return m;
        }

        void Draw()
        {
            List<int> win = new List<int>();
            int btp, bonus = 0;
            List<int> free = new List<int>();
            if (Next != null)
            {
                win.Add(Next[0]);
                win.Add(Next[1]);
                btp = Next[2];
                if (Next[3] > 0) free.Add(Next[3]);
                if (Next[4] > 0) free.Add(Next[4]);
                bonus = Next[5];
                Next = null;
            }
            else
            {
                win.Add(OtherMonkey(win));
                win.Add(OtherMonkey(win));
                int r = Server.Random.Next(100);
                btp = r < 45 ? 15 : r < 55 ? 16 : 17;
                if (Server.Random.Next(100) < KingRate)
                {
                    if (Server.Random.Next(2) == 0) bonus = Server.Random.Next(3, 6);
                    if (bonus == 0 || Server.Random.Next(2) == 0)
                    {
                        free.Add(OtherMonkey(win));
                        if (Server.Random.Next(2) == 0) free.Add(OtherMonkey(new List<int>(win) { free[0] }));
                    }
                }
            }
            List<int> rank = new List<int>(win);
            win.AddRange(free);

            foreach (KeyValuePair<string, int[]> p in m_stakes)
            {
                int pay = p.Value[btp] * BTPOdds[btp - 15];
                for (int i = 0; i < 15; i++)
                {
                    (int a, int b) = Pair(i);
                    if (win.Contains(a) && win.Contains(b)) pay += p.Value[i] * PairOdds(i) * Math.Max(1, bonus);
                }
                Server.SetMoney(p.Key, Server.GetMoney(p.Key) + pay);
            }
            foreach (Session s in Players())
            {
                s.SyncMoney();
                Command c = new Command((byte)FunkyMonkey_PkCmdType.FKM_PK_RESULT);
                c.WriteVector(rank);
                c.WriteInt32(btp);
                c.WriteVector(free);
                c.WriteInt32(bonus);
                s.Send(c);
            }

            int prize = 0;
            while (prize < 14 && Pair(prize) != (Math.Min(rank[0], rank[1]), Math.Max(rank[0], rank[1]))) prize++;
            m_history.Insert(0, new FunkyMonkey_HistoryData { m_iPrizeID = prize, m_iPrizeOdds = PairOdds(prize), m_iBaccaratResult = btp, m_vecFreeMonkey = free, m_iBonusOdds = bonus });
            if (m_history.Count > 6) m_history.RemoveAt(6);
            Server.Write("FunkyMonkey round: " + rank[0] + "-" + rank[1] + " BTP " + btp + " free " + string.Join(",", free) + " bonus " + bonus);
        }

        public override bool Console(string[] args)
        {
            if (args.Length != 7 || args[0] != "next") return false;
            Next = Array.ConvertAll(args[1..], int.Parse);
            return true;
        }
    }
}
