// Plain stand-in for the game server's AmazonStar part: not the maker's server. It answers the join
// with the bet levels, a spin with three wheels drawn at random (three suns send the player into the
// Sun Temple bonus), and the bonus's picks and settles, with results drawn at random and paid from the
// bet of the spin that brought the bonus.
// Console: `3715 bonus` (the next spin brings the bonus), `3715 face A B C` (the next spin's wheels),
// `3715 pick win|key|monster ...` (the next picks' results).
using System.Collections.Generic;
using Gt2.Common;
using P = AmazonStar_Protocol;

namespace GameServer
{
    public class AmazonStarGame : Game
    {
        const int SUN = AmazonStar_Define.SYMBOL_SUN;
        const int WIZARD = AmazonStar_Define.SYMBOL_WIZARD;
        const int UNOPENED = 31;
        const int WIN = (int)Define.SelectAnimalResultList.Result_Statue1;
        const int KEY = (int)Define.SelectAnimalResultList.Reslut_NextStage;
        const int MONSTER = (int)Define.SelectAnimalResultList.Result_Monster;
        /// <summary>Level 3: stage three's key was found and the reward is asked for next.</summary>
        const int REWARD_PENDING = 3;
        const int REWARD_GIVEN = 4;

        /// <summary>A line of three (the wizard wild for the others) pays the total bet times this.</summary>
        static readonly int[] Pays = { 5, 10, 15, 20, 30, 50, 100 };
        static readonly int[] StageSymbols = { 4, 4, 2 };

        /// <summary>One player's Sun Temple: the level (-1 none, 0 to 2 the stage, 3 the reward pending,
        /// 4 given), its stage's results (31 unopened), the spin's bet and the wins.</summary>
        class Temple
        {
            public int Level = -1;
            public List<int> Buttons = new List<int>();
            public int Bet, TotalWin, Unpaid;
            /// <summary>The last pick ended the bonus; its settle closes it.</summary>
            public bool Ended;
        }

        readonly Dictionary<Session, Temple> m_temples = new Dictionary<Session, Temple>();
        List<int> m_forcedFace;
        readonly Queue<int> m_forcedPicks = new Queue<int>();

        public override int GameId { get { return AmazonStar_GameManager.GAME_ID; } }

        public override void OnJoin(Session s)
        {
            m_temples[s] = new Temple();
            Command cmd = new Command((byte)P.AS_G2U_JOIN);
            cmd.WriteVector(new List<int> { 1, 2, 5, 10, 50 });
            s.Send(cmd);
        }

        public override void OnLeave(Session s) { m_temples.Remove(s); }

        /// <summary>The next spin shows these wheels (a test call; the console's `face` and `bonus`).</summary>
        public void ForceFace(params int[] wheels) { lock (Server.Lock) m_forcedFace = new List<int>(wheels); }

        /// <summary>The next picks give these results: WIN, KEY or MONSTER codes, in turn.</summary>
        public void ForcePicks(params int[] results) { lock (Server.Lock) foreach (int r in results) m_forcedPicks.Enqueue(r); }

        public override bool Console(string[] a)
        {
            if (a.Length == 1 && a[0] == "bonus") ForceFace(SUN, SUN, SUN);
            else if (a.Length == 4 && a[0] == "face") ForceFace(int.Parse(a[1]), int.Parse(a[2]), int.Parse(a[3]));
            else if (a.Length > 1 && a[0] == "pick")
                foreach (string p in a[1..]) ForcePicks(p == "key" ? KEY : p == "monster" ? MONSTER : WIN);
            else return false;
            return true;
        }

        public override void OnCommand(Session s, Command cmd)
        {
            Temple t = m_temples[s];
            switch ((P)cmd.type)
            {
                case P.AS_U2G_SPIN_REQ: Spin(s, t, cmd.ReadInt32()); break;
                case P.AS_U2G_SUN_TEMPLE_SELECT_REQ: Select(s, t, cmd.ReadInt32()); break;
                case P.AS_U2G_SUN_TEMPLE_SETTLE_REQ:
                    // The pick's win is paid when the client settles it; an ended bonus closes here.
                    s.Money += t.Unpaid;
                    t.Unpaid = 0;
                    if (t.Ended) { t.Level = -1; t.Ended = false; }
                    s.SyncMoney();
                    s.Send(new Command((byte)P.AS_G2U_SUN_TEMPLE_SETTLE_ACK));
                    break;
            }
        }

        void Spin(Session s, Temple t, int bet)
        {
            if (t.Level >= 0 || bet <= 0 || s.Money < bet)
            {
                Server.Write(s.Player + ": AmazonStar spin of " + bet + " refused");
                return;
            }
            List<int> face = m_forcedFace ?? new List<int> { Server.Random.Next(8), Server.Random.Next(8), Server.Random.Next(8) };
            m_forcedFace = null;
            int win = LineWin(face) * bet;
            bool bonus = face.TrueForAll(id => id == SUN);
            s.Money += win - bet;
            if (bonus)
            {
                t.Level = 0;
                t.Bet = bet;
                t.TotalWin = 0;
                t.Buttons = Unopened(0);
            }
            s.SyncMoney();
            Command cmd = new Command((byte)P.AS_G2U_SPIN_ACK);
            cmd.WriteVector(face);
            cmd.WriteInt32(win);
            cmd.WriteInt32((int)(bonus ? AmazonStar_Define.AS_GameState.AS_GAME_STATE_BOUNS : AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN));
            s.Send(cmd);
            Server.Write(s.Player + ": AmazonStar spin " + string.Join(",", face) + " wins " + win + (bonus ? ", Sun Temple" : ""));
        }

        /// <summary>Times the bet a line of three pays: one symbol other than the sun, the wizard wild.</summary>
        static int LineWin(List<int> face)
        {
            int index = face.FindIndex(id => id != WIZARD);
            int symbol = index < 0 ? WIZARD : face[index];
            if (symbol == SUN || !face.TrueForAll(id => id == symbol || id == WIZARD)) return 0;
            return Pays[symbol];
        }

        static List<int> Unopened(int level)
        {
            List<int> list = new List<int>();
            for (int i = 0; i < StageSymbols[level]; i++) list.Add(UNOPENED);
            return list;
        }

        /// <summary>
        /// A pick on an unopened symbol of the player's stage. The key moves to the next stage (its
        /// list all unopened) or, in stage three, to the reward; a monster ends the bonus; a win is
        /// marked in the list. With the reward pending, the pick gives the reward and ends the bonus.
        /// </summary>
        void Select(Session s, Temple t, int id)
        {
            bool pending = t.Level == REWARD_PENDING;
            if (t.Level < 0 || t.Ended || (!pending && (id < 0 || id >= t.Buttons.Count || t.Buttons[id] != UNOPENED)))
            {
                Server.Write(s.Player + ": AmazonStar pick " + id + " refused");
                return;
            }
            int win = 0;
            if (pending)
            {
                win = t.Bet * Server.Random.Next(20, 51);
                t.Level = REWARD_GIVEN;
                t.Ended = true;
            }
            else
            {
                int result = Draw(t);
                if (result == KEY)
                {
                    t.Level++;
                    if (t.Level < REWARD_PENDING) t.Buttons = Unopened(t.Level);
                }
                else
                {
                    t.Buttons[id] = result;
                    if (result == MONSTER) t.Ended = true;
                    else win = t.Bet * (result - UNOPENED) * (t.Level + 1);
                }
            }
            t.TotalWin += win;
            t.Unpaid += win;
            Command cmd = new Command((byte)P.AS_G2U_SUN_TEMPLE_SELECT_ACK);
            cmd.WriteInt32(t.Level);
            cmd.WriteVector(t.Buttons);
            cmd.WriteInt32((int)(t.Ended ? AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN : AmazonStar_Define.AS_GameState.AS_GAME_STATE_BOUNS));
            cmd.WriteInt32(win);
            cmd.WriteInt32(t.TotalWin);
            s.Send(cmd);
            Server.Write(s.Player + ": AmazonStar pick " + id + " at level " + t.Level + " wins " + win + ", total " + t.TotalWin);
        }

        /// <summary>
        /// Stage one holds gems and the key, stage two wins, one monster and the key, stage three the
        /// key and a monster; the last symbol of a stage is never a win. A forced result the stage
        /// cannot give is drawn at random instead.
        /// </summary>
        int Draw(Temple t)
        {
            int forced = m_forcedPicks.Count > 0 ? m_forcedPicks.Dequeue() : 0;
            int wins = t.Level < 2 ? t.Buttons.FindAll(b => b == UNOPENED).Count - 1 : 0;
            int monsters = t.Level > 0 ? 1 : 0;
            if (forced == KEY || forced == MONSTER && monsters > 0 || forced == WIN && wins > 0)
                return forced == WIN ? WIN + Server.Random.Next(3) : forced;
            int r = Server.Random.Next(monsters + 1 + wins);
            return r < monsters ? MONSTER : r == monsters ? KEY : WIN + Server.Random.Next(3);
        }
    }
}
