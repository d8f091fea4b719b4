// Plain stand-in for the game server: Shark's part (game 3703), not the maker's server. While anyone
// is seated it runs the table's rounds on its own clock (betting, prepare-drawing, drawing, resulting),
// keeps each player's stakes and the table's totals, draws a fish 0-7 and a shark 0-5 at random (or the
// kind a cheat request forced) and pays the stakes times the odds of the items that won.
// Console: 3703 shark KIND (forces the next draw's shark kind).
using System.Collections.Generic;
using System.Linq;
using Gt2.Common;
using Cmd = Shark_PkCmdType;

namespace GameServer
{
    public class SharkGame : Game
    {
        public override int GameId { get { return 3703; } }

        /// <summary>Seconds of betting (sent in the theme), of prepare-drawing, from the last result
        /// to the next round, and the longest wait for the players' shark shows.</summary>
        public uint BetTime = 20;
        public double PrepareTime = 3, ResultTime = 15, ShowTimeOut = 90;
        /// <summary>Per item (fish 0-7, kinds 8-9, silver, gold, king); gold and king are drawn anew.</summary>
        public uint[] Odds = { 6, 8, 8, 12, 12, 8, 8, 6, 2, 2, 24, 40, 100 };
        public uint[] MinBet = Enumerable.Repeat(100u, 13).ToArray();
        public uint[] MaxBet = { 5000, 5000, 5000, 5000, 5000, 5000, 5000, 5000, 20000, 20000, 2000, 2000, 2000 };
        public uint Ratio = 10, MinGate = 100, MaxGate = 0, Backgrounds = 3;
        /// <summary>Results the table shows as played before its first player sat down.</summary>
        public int PastRounds = 20;

        enum Phase { Idle, Betting, Prepare, Drawing, Result }
        Phase m_phase = Phase.Idle;
        double m_next;
        uint m_round, m_frame, m_fish, m_shark, m_gold, m_king;
        double m_betStart;
        int m_forced = -1;
        readonly List<Session> m_seats = new List<Session>();
        /// <summary>The seats there when the round's betting began: the table waits for their shows.</summary>
        readonly List<Session> m_players = new List<Session>();
        /// <summary>This round's stakes: the last periodic request, or the confirmed final one.</summary>
        readonly Dictionary<Session, List<uint>> m_stakes = new Dictionary<Session, List<uint>>();
        readonly HashSet<Session> m_confirmed = new HashSet<Session>();
        readonly Dictionary<Session, uint> m_wins = new Dictionary<Session, uint>();
        readonly HashSet<Session> m_waiting = new HashSet<Session>();
        /// <summary>The results, newest first (at most 40).</summary>
        readonly List<int> m_hsFish = new List<int>(), m_hsShark = new List<int>();

        public override void OnJoin(Session s)
        {
            Command c = new Command((byte)Cmd.SHARK_PK_JOIN_LOBBY_COMPLETE);
            c.WriteObject(new Shark_ThemeInfo { mRatio = Ratio, mVecMinBet = MinBet.ToList(), mVecMaxBet = MaxBet.ToList(), mBetTime = BetTime, mMinGate = MinGate, mMaxGate = MaxGate });
            s.Send(c);
        }

        public override void OnLeave(Session s)
        {
            m_seats.Remove(s);
            m_players.Remove(s);
            m_waiting.Remove(s);
            if (!m_confirmed.Contains(s)) m_stakes.Remove(s);
        }

        public override void OnCommand(Session s, Command cmd)
        {
            switch ((Cmd)cmd.type)
            {
                case Cmd.SHARK_PK_JOIN_ROOM_REQ:
                    if (!m_seats.Contains(s)) m_seats.Add(s);
                    if (m_phase == Phase.Idle) m_next = Server.Now + 1;
                    while (m_hsFish.Count < PastRounds) Record(Server.Random.Next(8), DrawShark());
                    Command c = new Command((byte)Cmd.SHARK_PK_JOIN_ROOM_ACK);
                    c.WriteUint32(1);
                    c.WriteUint32(1);
                    c.WriteVector(m_hsFish);
                    c.WriteVector(m_hsShark);
                    s.Send(c);
                    break;
                case Cmd.SHARK_PK_ROLL_REQ:
                    Roll(s, cmd.ReadBool(), cmd.ReadInt32(), cmd.ReadVector<uint>(), cmd.ReadVector<uint>());
                    break;
                case Cmd.SHARK_PK_FINISH_EATING_REQ:
                    if (m_phase == Phase.Drawing && m_waiting.Remove(s)) SendResult(s);
                    break;
                case Cmd.SHARK_PK_CHEAT_REQ:
                    m_forced = cmd.ReadInt32();
                    Server.Write("Shark: next shark forced to " + m_forced);
                    break;
            }
        }

        public override bool Console(string[] args)
        {
            if (args.Length != 2 || args[0] != "shark" || !int.TryParse(args[1], out int kind)) return false;
            m_forced = kind;
            return true;
        }

        /// <summary>A periodic request only updates the table's totals; the final one is checked against
        /// the limits and the wallet, and the confirmed stake (0: refused) is taken from the wallet.</summary>
        void Roll(Session s, bool final, int total, List<uint> ids, List<uint> amounts)
        {
            List<uint> stake = Enumerable.Repeat(0u, 13).ToList();
            bool valid = ids.Count == amounts.Count && ids.All(i => i < 13) && total == amounts.Sum(a => (long)a);
            for (int j = 0; valid && j < ids.Count; j++) stake[(int)ids[j]] += amounts[j];
            valid &= stake.Select((a, i) => a == 0 || (a >= MinBet[i] && a <= MaxBet[i])).All(ok => ok);
            if (!final)
            {
                if (m_phase == Phase.Betting && valid) m_stakes[s] = stake;
            }
            else
            {
                bool confirmed = valid && total > 0 && m_phase == Phase.Prepare && total <= s.Money
                    && s.Money >= MinGate && (MaxGate == 0 || s.Money < MaxGate);
                m_stakes.Remove(s);
                if (confirmed)
                {
                    s.Money -= total;
                    m_stakes[s] = stake;
                    m_confirmed.Add(s);
                }
                Command ack = new Command((byte)Cmd.SHARK_PK_FINAL_ROLL_ACK);
                ack.WriteInt32(confirmed ? total : 0);
                s.Send(ack);
                Server.Write("Shark: " + s.Player + " bets " + total + (confirmed ? "" : " (refused)"));
            }
            List<uint> id = new List<uint>(), sum = new List<uint>(), players = new List<uint>();
            for (int i = 0; i < 13; i++)
            {
                List<uint> on = m_stakes.Values.Where(a => a[i] > 0).Select(a => a[i]).ToList();
                if (on.Count == 0) continue;
                id.Add((uint)i);
                sum.Add((uint)on.Sum(a => (long)a));
                players.Add((uint)on.Count);
            }
            Command update = new Command((byte)Cmd.SHARK_PK_UPDATE_BET);
            update.WriteVector(id);
            update.WriteVector(sum);
            update.WriteVector(players);
            SendAll(update);
        }

        public override void Tick(double now)
        {
            if (now < m_next && !(m_phase == Phase.Drawing && m_waiting.Count == 0)) return;
            switch (m_phase)
            {
                case Phase.Idle:
                case Phase.Result:
                    m_phase = Phase.Idle;
                    if (m_seats.Count > 0) StartBetting(now);
                    break;
                case Phase.Betting:
                    m_phase = Phase.Prepare;
                    m_next = now + PrepareTime;
                    SendAll(new Command((byte)Cmd.SHARK_PK_PREPARE_DRAWING));
                    break;
                case Phase.Prepare:
                    Draw(now);
                    break;
                case Phase.Drawing:
                    foreach (Session s in m_waiting) SendResult(s);
                    m_waiting.Clear();
                    m_phase = Phase.Result;
                    m_next = now + ResultTime;
                    break;
            }
        }

        void StartBetting(double now)
        {
            m_stakes.Clear();
            m_confirmed.Clear();
            m_wins.Clear();
            m_round++;
            m_frame = (uint)Server.Random.Next(1800);
            m_betStart = now;
            m_players.Clear();
            m_players.AddRange(m_seats);
            Command c = new Command((byte)Cmd.SHARK_PK_GAME_BETTING);
            c.WriteUint32(m_round);
            c.WriteUint32((uint)Server.Random.Next((int)Backgrounds));
            c.WriteUint32(m_frame);
            c.WriteVector(Enumerable.Range(0, 8).Select(_ => (uint)Server.Random.Next(3)).ToList());
            // Each item's record: the rounds since it last won.
            c.WriteVector(Enumerable.Range(0, 13).Select(i => (uint)Enumerable.Range(0, m_hsFish.Count).TakeWhile(n => !Won(i, m_hsFish[n], m_hsShark[n])).Count()).ToList());
            c.WriteVector(Odds.ToList());
            SendAll(c);
            m_phase = Phase.Betting;
            m_next = now + BetTime;
        }

        /// <summary>Shark 0 none, 1 silver, 2 gold, 3 king, 4 gold and silver, 5 king and silver; the fish
        /// and its kind (8: fish 0-3, 9: fish 4-7) win with every result.</summary>
        static bool Won(int item, int fish, int shark)
        {
            return item == fish || item == (fish < 4 ? 8 : 9) || (item == 10 && (shark == 1 || shark >= 4))
                || (item == 11 && (shark == 2 || shark == 4)) || (item == 12 && (shark == 3 || shark == 5));
        }

        int DrawShark() { return Server.Random.Next(10) < 7 ? 0 : 1 + Server.Random.Next(5); }

        void Record(int fish, int shark)
        {
            m_hsFish.Insert(0, fish);
            m_hsShark.Insert(0, shark);
            if (m_hsFish.Count > 40) { m_hsFish.RemoveAt(40); m_hsShark.RemoveAt(40); }
        }

        void Draw(double now)
        {
            m_fish = (uint)Server.Random.Next(8);
            m_shark = (uint)(m_forced >= 0 ? m_forced : DrawShark());
            m_forced = -1;
            m_gold = (uint)(20 + Server.Random.Next(41));
            m_king = (uint)(60 + Server.Random.Next(61));
            foreach (Session s in m_confirmed)
            {
                m_wins[s] = (uint)Enumerable.Range(0, 13).Where(i => Won(i, (int)m_fish, (int)m_shark))
                    .Sum(i => (long)m_stakes[s][i] * (i == 11 ? m_gold : i == 12 ? m_king : Odds[i]));
                s.Money += (int)m_wins[s];
            }
            Record((int)m_fish, (int)m_shark);
            Server.Write("Shark: round " + m_round + " draws fish " + m_fish + ", shark " + m_shark);

            Command c = new Command((byte)Cmd.SHARK_PK_GAME_DRAWING);
            c.WriteUint32(m_fish);
            c.WriteUint32(m_shark);
            c.WriteUint32(m_gold);
            c.WriteUint32(m_king);
            c.WriteUint32(Odds[10]);
            c.WriteUint32((uint)(m_frame + (now - m_betStart) * 24) % 1800);
            SendAll(c);
            m_waiting.UnionWith(m_players);
            m_phase = Phase.Drawing;
            m_next = now + ShowTimeOut;
        }

        /// <summary>The player's win and balance, with the round's five best winners.</summary>
        void SendResult(Session s)
        {
            List<KeyValuePair<Session, uint>> rank = m_wins.Where(w => w.Value > 0).OrderByDescending(w => w.Value).Take(5).ToList();
            Command c = new Command((byte)Cmd.SHARK_PK_GAME_RESULTING);
            c.WriteUint32(m_wins.TryGetValue(s, out uint win) ? win : 0);
            c.WriteVector(rank.Select(w => w.Key.Player).ToList());
            c.WriteVector(rank.Select(w => w.Value).ToList());
            s.SyncMoney();
            s.Send(c);
        }

        void SendAll(Command c)
        {
            foreach (Session s in m_seats) s.Send(c);
        }
    }
}
