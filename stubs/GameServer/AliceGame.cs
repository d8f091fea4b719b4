// Plain stand-in for the game server's Alice part: not the maker's server. It answers the Alice
// game's protocol (Alice_Protocol): the join (theme, line bet, last board, status, the fever so far);
// the main spin (15 cells drawn at random, the normal cats' wilds, the fire cat's all-same board, the
// wins along the 15 lines) and its settle; the fever spins and settles, round by round until the
// fever ends after FEVER_ROUNDS. The cheat request (codes 0-28 of Alice_CheatKeyMgr) forces the
// player's next spins until code 0. Console: 3214 cheat PLAYER CODE
using System;
using System.Collections.Generic;
using System.Linq;
using Gt2.Common;
using P = Alice_Protocol;

namespace GameServer
{
    public class AliceGame : Game
    {
        public const int GAME_ID = 3214;
        public const int LINES = 15;
        public const int FEVER_ROUNDS = 8;
        public const int MIN_GATE = 1000, MAX_GATE = 10000000;
        public static readonly ushort[] BET_LEVEL = { 1, 2, 5, 10, 20, 50 };

        /// <summary>The rows (0 at the bottom) each line takes on reels 0 to 4.</summary>
        public static readonly int[][] LINE = {
            new[] { 1, 1, 1, 1, 1 }, new[] { 2, 2, 2, 2, 2 }, new[] { 0, 0, 0, 0, 0 },
            new[] { 2, 1, 0, 1, 2 }, new[] { 0, 1, 2, 1, 0 }, new[] { 2, 2, 1, 0, 0 },
            new[] { 0, 0, 1, 2, 2 }, new[] { 1, 2, 1, 0, 1 }, new[] { 1, 0, 1, 2, 1 },
            new[] { 2, 1, 1, 1, 2 }, new[] { 0, 1, 1, 1, 0 }, new[] { 1, 2, 2, 2, 1 },
            new[] { 1, 0, 0, 0, 1 }, new[] { 2, 1, 2, 1, 2 }, new[] { 0, 1, 0, 1, 0 },
        };
        /// <summary>Pays (times the line bet) of 3, 4 and 5 in a row, for symbols M1 to FT.</summary>
        static readonly int[,] PAY = {
            { 10, 40, 100 }, { 8, 30, 80 }, { 6, 20, 60 }, { 5, 15, 40 }, { 4, 12, 30 },
            { 3, 8, 20 }, { 3, 8, 20 }, { 2, 5, 15 }, { 2, 5, 12 }, { 2, 4, 10 },
        };
        /// <summary>Draw weights of symbols 0 to 12 on a main-game cell (no wild is drawn).</summary>
        static readonly int[] WEIGHT = { 0, 2, 3, 3, 4, 4, 6, 6, 7, 7, 8, 1, 1 };

        const int CHEAT_FEATURE_BIG = 4, CHEAT_FEVER = 6, CHEAT_ALLSAME = 9, CHEAT_NFALLSAME = 19;

        class Player
        {
            public int Cheat;
            public byte Status = P.GAME_STU_MAINGAME, NextStatus = P.GAME_STU_MAINGAME;
            public int LineBet = BET_LEVEL[0];
            public List<byte> Face, LastFace;       // the last main spin's board; the board shown last
            public bool Spun;                       // a spin waits for its settle
            public uint Pending;                    // its win
            public int FeverRound, RabbitRow, Odds;
            public uint FeverWin;                   // the trigger's win and the fever's so far
        }
        readonly Dictionary<string, Player> m_players = new Dictionary<string, Player>();

        public override int GameId { get { return GAME_ID; } }
        Random Rnd { get { return Server.Random; } }

        Player Get(string name)
        {
            if (!m_players.TryGetValue(name, out Player p))
            {
                p = new Player();
                p.Face = p.LastFace = Draw(false);
                m_players[name] = p;
            }
            return p;
        }

        public override void OnJoin(Session s)
        {
            Player p = Get(s.Player);
            // A spin left unsettled by a lost connection is settled now; the fever's last is left to
            // the client's recovery, which spins that round again and ends the fever.
            if (p.Spun && p.Status == P.GAME_STU_FEVERGAME && p.FeverRound >= FEVER_ROUNDS) { p.Spun = false; p.FeverRound--; }
            else Settle(s, p);
            Command c = Answer(P.ALICE_G2U_JOIN_LOBBY_COMPLETE, P.RESULT_SUCCESS);
            c.WriteObject(new iG20_ThemeSetting { BetLevel = BET_LEVEL.ToList(), MinGate = MIN_GATE, MaxGate = MAX_GATE });
            c.WriteInt32(p.LineBet);
            c.WriteVector(p.LastFace);
            c.WriteVector(p.Face);
            c.WriteUint8(p.Status);
            c.WriteInt32(p.Status == P.GAME_STU_FEVERGAME ? p.FeverRound : 0);
            c.WriteInt32(p.RabbitRow);
            c.WriteInt32(p.Odds);
            c.WriteUint32(p.Status == P.GAME_STU_FEVERGAME ? p.FeverWin : 0);
            s.Send(c);
        }

        public override void OnCommand(Session s, Command cmd)
        {
            Player p = Get(s.Player);
            switch (cmd.type)
            {
                case P.ALICE_U2G_MAIN_SPIN_REQ: MainSpin(s, p, cmd.ReadInt16(), cmd.ReadInt32()); break;
                case P.ALICE_U2G_FEVER_SPIN_REQ: FeverSpin(s, p, cmd.ReadInt32()); break;
                case P.ALICE_U2G_MAIN_SETTLE_REQ: SettleReq(s, p, P.GAME_STU_MAINGAME, P.ALICE_G2U_MAIN_SETTLE_ACK); break;
                case P.ALICE_U2G_FEVER_SETTLE_REQ: SettleReq(s, p, P.GAME_STU_FEVERGAME, P.ALICE_G2U_FEVER_SETTLE_ACK); break;
                case P.ALICE_U2G_CHEAT_REQ:
                    p.Cheat = cmd.ReadInt32();
                    Server.Write(s.Player + " cheat " + p.Cheat);
                    break;
            }
        }

        public override bool Console(string[] args)
        {
            if (args.Length != 3 || args[0] != "cheat") return false;
            Get(args[1]).Cheat = int.Parse(args[2]);
            return true;
        }

        static Command Answer(int type, int result)
        {
            Command c = new Command((byte)type);
            c.WriteInt32(result);
            return c;
        }

        void MainSpin(Session s, Player p, short totalBet, int lines)
        {
            int lineBet = totalBet / LINES;
            int result = p.Status != P.GAME_STU_MAINGAME || p.Spun ? P.RESULT_ERROR_STATE
                : lines != LINES || totalBet % LINES != 0 || Array.IndexOf(BET_LEVEL, (ushort)lineBet) < 0 ? P.RESULT_ERROR_BET
                : s.Money < totalBet ? P.RESULT_ERROR_MONEY : P.RESULT_SUCCESS;
            Command c = Answer(P.ALICE_G2U_MAIN_SPIN_ACK, result);
            if (result != P.RESULT_SUCCESS) { s.Send(c); return; }

            s.Money -= totalBet;
            p.LineBet = lineBet;
            int cheat = p.Cheat;
            List<byte> face = Draw(cheat != 0);
            if (cheat >= CHEAT_NFALLSAME) face = Enumerable.Repeat((byte)(cheat - CHEAT_NFALLSAME + 1), 15).ToList();
            else if (cheat >= CHEAT_ALLSAME) face[Rnd.Next(15)] = P.GAME_SYMBOL_FIRECAT;
            else if (cheat >= CHEAT_FEVER) face[Rnd.Next(3) * 5 + 4] = P.GAME_SYMBOL_RABBIT;
            // CHEATKEY_10/20/30: lines are filled until the win is 10, 20 or 30 times the total bet.
            while (cheat >= 1 && cheat <= 3 && Win(face, lineBet) < 10 * cheat * totalBet)
            {
                int[] line = LINE[Rnd.Next(LINES)];
                byte sym = (byte)Rnd.Next(P.GAME_SYMBOL_M1, P.GAME_SYMBOL_M5 + 1);
                for (int reel = 0; reel < 5; reel++) face[line[reel] * 5 + reel] = sym;
            }

            // The normal cats turn some cells wild.
            List<byte> last = new List<byte>(face);
            int cats = cheat == CHEAT_FEATURE_BIG ? Rnd.Next(6, 9) : cheat == CHEAT_FEATURE_BIG + 1 ? Rnd.Next(2, 4)
                : cheat == 0 && Rnd.Next(10) == 0 ? Rnd.Next(2, 6) : 0;
            foreach (int cell in Enumerable.Range(0, 15).Where(i => !Wild(last[i]) && last[i] != P.GAME_SYMBOL_RABBIT).OrderBy(i => Rnd.Next()).Take(cats).ToList())
                last[cell] = P.GAME_SYMBOL_WILD;

            // A rabbit on the last reel starts the fever.
            int row = Enumerable.Range(0, 3).FirstOrDefault(r => last[r * 5 + 4] == P.GAME_SYMBOL_RABBIT, -1);
            p.NextStatus = row >= 0 ? P.GAME_STU_FEVERGAME : P.GAME_STU_MAINGAME;
            p.RabbitRow = Math.Max(row, 0);
            p.Odds = cheat >= CHEAT_FEVER && cheat < CHEAT_ALLSAME ? cheat - CHEAT_FEVER + 1 : Rnd.Next(1, 4);

            // The fire cat (without a fever) turns every cell it does not hold into one symbol.
            List<byte> allSame = new List<byte>(last);
            bool fireCat = row < 0 && last.Contains(P.GAME_SYMBOL_FIRECAT) && (cheat != 0 || Rnd.Next(3) == 0);
            if (fireCat)
            {
                byte sym = cheat >= CHEAT_ALLSAME ? (byte)(cheat - CHEAT_ALLSAME + 1) : (byte)Rnd.Next(P.GAME_SYMBOL_M1, P.GAME_SYMBOL_FT + 1);
                for (int i = 0; i < 15; i++)
                    if (!Wild(allSame[i])) allSame[i] = sym;
            }

            List<iG20_WinLine> winLines = Lines(last, lineBet, 1, out uint win);
            uint allSameWin = 0;
            List<iG20_WinLine> allSameLines = fireCat ? Lines(allSame, lineBet, 1, out allSameWin) : new List<iG20_WinLine>();

            p.Face = face;
            p.LastFace = fireCat ? allSame : last;
            p.Spun = true;
            p.Pending = win + allSameWin;
            s.SyncMoney();
            c.WriteVector(face);
            c.WriteVector(last);
            c.WriteVector(allSame);
            c.WriteUint32(p.Pending);
            c.WriteUint32(allSameWin);
            c.WriteVector(winLines);
            c.WriteVector(allSameLines);
            c.WriteUint8(p.NextStatus);
            c.WriteInt32(p.RabbitRow);
            c.WriteInt32(p.Odds);
            s.Send(c);
        }

        /// <summary>A fever spin: the cells the rabbit has stomped on its row (one more each round, from
        /// the last reel) are wild, and every line win counts the rabbit's odds.</summary>
        void FeverSpin(Session s, Player p, int round)
        {
            int result = p.Status != P.GAME_STU_FEVERGAME || p.Spun || round != p.FeverRound ? P.RESULT_ERROR_STATE : P.RESULT_SUCCESS;
            Command c = Answer(P.ALICE_G2U_FEVER_SPIN_ACK, result);
            if (result == P.RESULT_SUCCESS)
            {
                p.FeverRound++;
                List<byte> face = Draw(true);
                for (int i = 0; i < Math.Min(p.FeverRound, 5); i++) face[p.RabbitRow * 5 + 4 - i] = P.GAME_SYMBOL_WILD;
                List<iG20_WinLine> winLines = Lines(face, p.LineBet, p.Odds, out uint win);
                p.LastFace = face;
                p.Spun = true;
                p.Pending = win;
                c.WriteInt32(p.FeverRound);
                c.WriteVector(face);
                c.WriteUint32(win);
                c.WriteVector(winLines);
            }
            s.Send(c);
        }

        void SettleReq(Session s, Player p, byte status, int ackType)
        {
            int result = p.Spun && p.Status == status ? P.RESULT_SUCCESS : P.RESULT_ERROR_STATE;
            Settle(s, p);
            s.SyncMoney();
            Command c = Answer(ackType, result);
            c.WriteUint8(p.Status);
            s.Send(c);
        }

        /// <summary>Pays the spin's win; the main game goes on to the fever when one follows, and the
        /// fever back to the main game (on its trigger's board) after its last round.</summary>
        void Settle(Session s, Player p)
        {
            if (!p.Spun) return;
            p.Spun = false;
            s.Money += (int)p.Pending;
            if (p.Status == P.GAME_STU_MAINGAME)
            {
                p.Status = p.NextStatus;
                p.FeverRound = 0;
                p.FeverWin = p.Pending;
                return;
            }
            p.FeverWin += p.Pending;
            if (p.FeverRound >= FEVER_ROUNDS)
            {
                p.Status = P.GAME_STU_MAINGAME;
                p.LastFace = p.Face;
            }
        }

        /// <summary>15 cells by weight; plain draws only the symbols M1 to FT.</summary>
        List<byte> Draw(bool plain)
        {
            List<byte> face = new List<byte>();
            int total = WEIGHT.Sum() - (plain ? WEIGHT[P.GAME_SYMBOL_FIRECAT] + WEIGHT[P.GAME_SYMBOL_RABBIT] : 0);
            for (int i = 0; i < 15; i++)
            {
                int r = Rnd.Next(total);
                byte sym = 0;
                while (r >= WEIGHT[sym]) r -= WEIGHT[sym++];
                face.Add(sym);
            }
            return face;
        }

        static uint Win(List<byte> face, int lineBet)
        {
            Lines(face, lineBet, 1, out uint win);
            return win;
        }

        static bool Wild(byte sym) { return sym == P.GAME_SYMBOL_WILD || sym == P.GAME_SYMBOL_FIRECAT; }

        /// <summary>The lines that win from the first reel on: 3 to 5 of a symbol in a row, wilds standing
        /// in for it (wilds alone pay as M1); a rabbit pays nothing.</summary>
        public static List<iG20_WinLine> Lines(List<byte> face, int lineBet, int odds, out uint win)
        {
            List<iG20_WinLine> lines = new List<iG20_WinLine>();
            win = 0;
            for (int l = 0; l < LINES; l++)
            {
                byte sym = 255;
                int n = 0;
                for (; n < 5; n++)
                {
                    byte cell = face[LINE[l][n] * 5 + n];
                    if (Wild(cell)) continue;
                    if (sym == 255) sym = cell;
                    else if (cell != sym) break;
                }
                if (sym == 255) sym = P.GAME_SYMBOL_M1;
                if (n < 3 || sym == P.GAME_SYMBOL_RABBIT) continue;
                iG20_WinLine line = new iG20_WinLine { LineIndex = l, LineWin = PAY[sym - 1, n - 3] * lineBet * odds };
                for (int reel = 0; reel < 5; reel++) line.SymbolWin.Add(reel < n ? (byte)(LINE[l][reel] * 5 + reel) : (byte)255);
                lines.Add(line);
                win += (uint)line.LineWin;
            }
            return lines;
        }
    }
}
