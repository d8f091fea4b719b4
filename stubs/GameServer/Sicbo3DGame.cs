// Plain stand-in for the game server: the three-dice table Sicbo3D's part. One table runs rounds on
// the server's clock: betting (BetTime), stop betting (StopTime; each seated player's stakes come in
// and are taken from the wallet), drawing (three dice at random, or those forced on the console with
// "3804 dice A B C"), resulting (each player's win computed from the stakes on the 50 bet kinds, paid
// to the wallet). The lobby join sends the theme, the last dice and the record: history rows, the
// hot and cold totals with their counts, and the small, triple and big rates. Client logs are logged.
using System;
using System.Collections.Generic;
using Gt2.Common;
using igamingslib;

namespace GameServer
{
    public class Sicbo3DGame : Game
    {
        public const int Id = 3804;
        public override int GameId { get { return Id; } }

        public const uint MoneyRatio = 100;
        public int MinBet = 100, MaxBet = 20000;
        /// <summary>Phase lengths in server seconds.</summary>
        public double BetTime = 15, StopTime = 2, DrawTime = 6, ResultTime = 8;
        const int HistoryRows = 10, RecordSize = 100, BetKinds = 50;
        /// <summary>Odds of the sums 4 to 17.</summary>
        static readonly int[] SumOdds = { 60, 30, 17, 12, 8, 6, 6, 6, 6, 8, 12, 17, 30, 60 };

        enum Phase { None, Betting, Stop, Draw, Result }
        Phase m_phase = Phase.None;
        double m_dPhaseEnd;
        int m_iDice, m_iForced;
        /// <summary>The rolls, newest first.</summary>
        readonly List<int> m_record = new List<int>();
        /// <summary>The seated players and their stakes this round (null: none).</summary>
        readonly Dictionary<Session, int[]> m_table = new Dictionary<Session, int[]>();

        /// <summary>The table's state as tests read it: the last dice drawn (packed), and betting stopped.</summary>
        public int LastDice { get { return m_record[0]; } }
        public bool Stopped { get { return m_phase == Phase.Stop; } }

        public override void OnJoin(Session s)
        {
            while (m_record.Count < 30) m_record.Add(Roll());
            Command c = Packet(Sicbo3DProtocol.SICBO_G2U_JOIN_LOBBY_COMPLETE);
            c.WriteObject(new iG24_ThemeInfo { m_uiMoneyRatio = MoneyRatio, m_iMinBet = MinBet, m_iMaxBet = MaxBet });
            c.WriteVector(new List<int> { m_record[0] });
            WriteRecord(c);
            s.Send(c);
        }

        public override void OnLeave(Session s) { m_table.Remove(s); }

        public override void OnCommand(Session s, Command cmd)
        {
            switch ((uint)cmd.type)
            {
                case Sicbo3DProtocol.SICBO_U2G_JOIN_ROOM_REQ:
                    m_table[s] = null;
                    s.Send(Packet(Sicbo3DProtocol.SICBO_G2U_JOIN_ROOM_ACK));
                    if (m_phase == Phase.Betting) s.Send(Betting(m_dPhaseEnd - Server.Now));
                    break;
                case Sicbo3DProtocol.SICBO_U2G_ROLL_REQ:
                    Bet(s, cmd.ReadVector<int>());
                    break;
                case Sicbo3DProtocol.SICBO_U2G_CLIENT_LOG:
                    Server.Write("Sicbo3D client log from " + s.Player + ": " + cmd.ReadString());
                    break;
            }
        }

        /// <summary>Takes a player's stakes within the table maximum and the wallet.</summary>
        void Bet(Session s, List<int> stakes)
        {
            int total = 0;
            foreach (int v in stakes) total += v;
            uint result = total > MaxBet ? GameErrorCode.BET_ERROR_MAX_BET
                : total > s.Money ? GameErrorCode.ERRORID_COIN_NOT_ENOUGH : 0;
            if (result == 0)
            {
                s.Money -= total;
                m_table[s] = stakes.ToArray();
                s.SyncMoney();
            }
            Command ack = Packet(Sicbo3DProtocol.SICBO_G2U_ROLL_ACK);
            ack.WriteInt32((int)result);
            ack.WriteInt32(result == 0 ? total : 0);
            s.Send(ack);
            Server.Write("Sicbo3D bet of " + s.Player + ": " + total + (result == 0 ? "" : " refused (" + result + ")"));
        }

        public override void Tick(double now)
        {
            if (m_phase != Phase.None && now < m_dPhaseEnd) return;
            switch (m_phase)
            {
                case Phase.None:
                case Phase.Result:
                    Open(Phase.Betting, BetTime, now);
                    Broadcast(Betting(BetTime));
                    break;
                case Phase.Betting:
                    Open(Phase.Stop, StopTime, now);
                    Broadcast(Packet(Sicbo3DProtocol.SICBO_G2U_GAME_PREPARE_DRAWING));
                    break;
                case Phase.Stop:
                    Open(Phase.Draw, DrawTime, now);
                    m_iDice = m_iForced != 0 ? m_iForced : Roll();
                    m_iForced = 0;
                    Command draw = Packet(Sicbo3DProtocol.SICBO_G2U_GAME_DRAWING);
                    draw.WriteUint32((uint)m_iDice);
                    Broadcast(draw);
                    break;
                case Phase.Draw:
                    Open(Phase.Result, ResultTime, now);
                    Settle();
                    break;
            }
        }

        void Open(Phase phase, double length, double now)
        {
            m_phase = phase;
            m_dPhaseEnd = now + length;
        }

        /// <summary>Pays each seated player the stakes' wins on the drawn dice and sends the result.</summary>
        void Settle()
        {
            m_record.Insert(0, m_iDice);
            if (m_record.Count > RecordSize) m_record.RemoveAt(RecordSize);
            int[] d = { m_iDice / 100, m_iDice / 10 % 10, m_iDice % 10 };
            foreach (Session s in new List<Session>(m_table.Keys))
            {
                int[] stakes = m_table[s];
                int win = 0;
                for (int id = 0; stakes != null && id < BetKinds; id++) win += stakes[id] * Pays(id, d);
                m_table[s] = null;
                s.Money += win;
                s.SyncMoney();
                Command c = Packet(Sicbo3DProtocol.SICBO_G2U_GAME_RESULTING);
                c.WriteUint32((uint)win);
                WriteRecord(c);
                s.Send(c);
                if (stakes != null) Server.Write("Sicbo3D dice " + m_iDice + ": " + s.Player + " wins " + win);
            }
        }

        /// <summary>The multiple of the stake paid back (stake included) on a bet kind, 0 if it loses.</summary>
        static int Pays(int id, int[] d)
        {
            int sum = d[0] + d[1] + d[2];
            bool triple = d[0] == d[1] && d[1] == d[2];
            if (id <= 1) return !triple && (id == 0 ? sum >= 11 : sum <= 10) ? 2 : 0;
            if (id <= 7) return Count(d, id - 1) > 0 ? Count(d, id - 1) + 1 : 0;
            int k = 8;
            for (int a = 1; a <= 5; a++)
                for (int b = a + 1; b <= 6; b++)
                    if (k++ == id) return Count(d, a) > 0 && Count(d, b) > 0 ? 6 : 0;
            if (id <= 36) return sum == id - 19 ? 1 + SumOdds[id - 23] : 0;
            if (id <= 42) return Count(d, id - 36) >= 2 ? 11 : 0;
            if (id <= 48) return triple && d[0] == id - 42 ? 181 : 0;
            return triple ? 31 : 0;
        }

        static int Count(int[] d, int face) { return Array.FindAll(d, x => x == face).Length; }

        /// <summary>Three dice, sorted and packed as decimal digits.</summary>
        int Roll()
        {
            int[] d = { Server.Random.Next(1, 7), Server.Random.Next(1, 7), Server.Random.Next(1, 7) };
            return Pack(d);
        }

        static int Pack(int[] d)
        {
            Array.Sort(d);
            return d[0] * 100 + d[1] * 10 + d[2];
        }

        /// <summary>History rows; hot and cold totals (4 number and count pairs each); small, triple and big percent.</summary>
        void WriteRecord(Command c)
        {
            c.WriteVector(m_record.GetRange(0, Math.Min(HistoryRows, m_record.Count)));
            int[] count = new int[19];
            int small = 0, triple = 0, big = 0;
            foreach (int r in m_record)
            {
                int sum = r / 100 + r / 10 % 10 + r % 10;
                count[sum]++;
                if (r / 100 == r % 10) triple++;
                else if (sum <= 10) small++;
                else big++;
            }
            List<int> totals = new List<int>();
            for (int t = 3; t <= 18; t++) totals.Add(t);
            totals.Sort((a, b) => count[b] != count[a] ? count[b] - count[a] : a - b);
            List<int> hot = new List<int>(), cold = new List<int>();
            for (int i = 0; i < 4; i++)
            {
                hot.AddRange(new[] { totals[i], count[totals[i]] });
                cold.AddRange(new[] { totals[15 - i], count[totals[15 - i]] });
            }
            c.WriteVector(hot);
            c.WriteVector(cold);
            int n = Math.Max(1, m_record.Count);
            c.WriteVector(new List<int> { small * 100 / n, triple * 100 / n, big * 100 / n });
        }

        Command Betting(double seconds)
        {
            Command c = Packet(Sicbo3DProtocol.SICBO_G2U_GAME_BETTING);
            c.WriteInt32((int)Math.Ceiling(seconds));
            return c;
        }

        void Broadcast(Command c)
        {
            foreach (Session s in m_table.Keys) s.Send(c);
        }

        static Command Packet(uint type) { return new Command((byte)type); }

        /// <summary>"dice A B C": the next drawing shows these dice.</summary>
        public override bool Console(string[] args)
        {
            if (args.Length != 4 || args[0] != "dice") return false;
            m_iForced = Pack(new[] { int.Parse(args[1]), int.Parse(args[2]), int.Parse(args[3]) });
            Server.Write("Sicbo3D next dice " + m_iForced);
            return true;
        }
    }
}
