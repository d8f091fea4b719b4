// Plain stand-in for the game server: FaFaFa's part (game 3213), not the maker's server. A spin
// draws a face of 15 symbols (cell = column*3 + row); a reel topped by a gold Fa turns all gold Fa,
// which stands in for any symbol but the scatter. Each of the 18 lines (9 paylines, read from the
// left and from the right) pays its run of 3 to 5 from the reel it starts on; a face of one symbol
// pays all its lines as the all-same win instead; 3, 4 or 5 scatters give 10, 20 or 50 free games.
// The bet leaves the wallet at the spin, the win comes in at the settle. A cheat code (251, as the
// cheat panel names them) forces the next face. Console: `3213 allsame N` (the next free spin also
// pays an all-same win of N line bets, beside what its face pays).
using System.Collections.Generic;
using Gt2.Common;
using P = FaFaFa_Protocol;

namespace GameServer
{
    public class FaFaFaGame : Game
    {
        public override int GameId { get { return 3213; } }

        readonly iG13_ThemeInfo Theme = new iG13_ThemeInfo
        {
            m_Ratio = 1,
            m_vecLineBetRange = new List<ushort> { 1, 2, 5, 10, 20, 50, 100 },
            m_minGate = 100,
        };

        // Line bets paid by a run of 3, 4 and 5 of symbols 0..9.
        static readonly int[,] PAY = {
            { 50, 200, 1000 }, { 30, 100, 500 }, { 20, 80, 400 }, { 20, 80, 400 }, { 15, 50, 200 },
            { 15, 50, 200 }, { 10, 30, 100 }, { 10, 30, 100 }, { 5, 20, 50 }, { 5, 20, 50 },
        };
        // Draw weights of symbols 0..10.
        static readonly int[] WEIGHT = { 2, 3, 4, 4, 5, 5, 6, 6, 7, 7, 2 };
        // A cheat face's ground: reels 0 and 1, and 3 and 4, share no symbol, so it pays nothing.
        static readonly byte[] GROUND = { 1, 1, 1, 4, 4, 4, 7, 8, 9, 1, 1, 1, 4, 4, 4 };
        static readonly byte[] ALL_SAME = { 0, 2, 3, 4, 5, 6, 7, 8, 9 };

        class Player
        {
            public byte Status = P.GAME_STU_MAINGAME;
            public int LineBet, Pending, Cheat;
            public List<byte> Face = new List<byte>();
            public List<iG12_WinLine> Lines = new List<iG12_WinLine>();
            public int LineWin, AllSame, Hit, FGRun, FGTotal, FGWin;
        }

        readonly Dictionary<string, Player> m_players = new Dictionary<string, Player>();
        int m_allSame;

        Player Get(Session s)
        {
            if (!m_players.TryGetValue(s.Player, out Player p))
            {
                m_players[s.Player] = p = new Player();
                Draw(p, false);
            }
            return p;
        }

        public override void OnJoin(Session s)
        {
            Player p = Get(s);
            // A spin left unsettled by a lost connection is settled now.
            if (p.Pending != 0) Settle(s, p);
            Command cmd = Answer(P.FA_G2U_JOIN_LOBBY_COMPLETE, P.ERR_NUM_NULL);
            cmd.WriteObject(Theme);
            cmd.WriteUint8(p.Status);
            cmd.WriteInt32(p.LineBet * 9);
            cmd.WriteVector(p.Face);
            cmd.WriteInt32(p.FGRun);
            cmd.WriteInt32(p.FGTotal);
            cmd.WriteInt32(p.FGWin);
            s.Send(cmd);
        }

        public override void OnCommand(Session s, Command cmd)
        {
            Player p = Get(s);
            bool free = cmd.type == P.FA_U2G_FREE_SPIN_REQ || cmd.type == P.FA_U2G_FREE_SETTLE_REQ;
            byte status = free ? P.GAME_STU_FREEGAME : P.GAME_STU_MAINGAME;
            switch (cmd.type)
            {
                case P.FA_U2G_MAIN_SPIN_REQ:
                case P.FA_U2G_FREE_SPIN_REQ:
                {
                    int ack = free ? P.FA_G2U_FREE_SPIN_ACK : P.FA_G2U_MAIN_SPIN_ACK;
                    int lineBet = free ? p.LineBet : cmd.ReadUint16();
                    short err = P.ERR_NUM_NULL;
                    if (p.Status != status || p.Pending != 0) err = P.ERR_NUM_PLAYER_STATE;
                    else if (!Theme.m_vecLineBetRange.Contains((ushort)lineBet)) err = P.ERR_NUM_PLAYER_BET_OUT_OF_RANGE;
                    else if (!free && s.Money < lineBet * 9) err = P.ERR_NUM_PLAYER_MONEY_NOT_ENOUGH_BET;
                    if (err != P.ERR_NUM_NULL) { s.Send(Answer(ack, err)); break; }

                    p.LineBet = lineBet;
                    p.Pending = cmd.type;
                    if (!free) { s.Money -= lineBet * 9; s.SyncMoney(); }
                    Draw(p, free);
                    Command answer = Answer(ack, P.ERR_NUM_NULL);
                    answer.WriteVector(p.Face);
                    answer.WriteVector(p.Lines);
                    s.Send(answer);
                    break;
                }
                case P.FA_U2G_MAIN_SETTLE_REQ:
                case P.FA_U2G_FREE_SETTLE_REQ:
                {
                    int ack = free ? P.FA_G2U_FREE_SETTLE_ACK : P.FA_G2U_MAIN_SETTLE_ACK;
                    // A settle (21x) follows its own spin (20x).
                    if (p.Pending != cmd.type - 10) { s.Send(Answer(ack, P.ERR_NUM_PLAYER_STATE2)); break; }
                    int win = Settle(s, p);
                    Command answer = Answer(ack, P.ERR_NUM_NULL);
                    answer.WriteInt32(p.LineWin);
                    answer.WriteInt32(p.AllSame);
                    answer.WriteInt32(p.Hit);
                    answer.WriteInt32(win);
                    answer.WriteUint8(p.Status);
                    answer.WriteInt32(p.FGRun);
                    answer.WriteInt32(p.FGTotal);
                    s.Send(answer);
                    break;
                }
                case P.FA_U2G_CHEAT_REQ:
                    p.Cheat = cmd.ReadUint16();
                    Server.Write(s.Player + " cheat " + p.Cheat + " for the next spin");
                    break;
            }
        }

        public override bool Console(string[] a)
        {
            if (a.Length != 2 || a[0] != "allsame") return false;
            m_allSame = int.Parse(a[1]);
            return true;
        }

        static Command Answer(int type, short err)
        {
            Command cmd = new Command((byte)type);
            cmd.WriteInt16(err);
            return cmd;
        }

        /// <summary>Credits the pending spin's win and moves the free game on; returns the win.</summary>
        int Settle(Session s, Player p)
        {
            int win = p.LineWin + p.AllSame;
            s.Money += win;
            s.SyncMoney();
            if (p.Pending == P.FA_U2G_FREE_SPIN_REQ)
            {
                p.FGRun++;
                p.FGTotal += p.Hit;
                p.FGWin += win;
                if (p.FGRun >= p.FGTotal) p.Status = P.GAME_STU_MAINGAME;
            }
            else if (p.Hit > 0)
            {
                p.Status = P.GAME_STU_FREEGAME;
                p.FGRun = 0;
                p.FGTotal = p.Hit;
                p.FGWin = win;
            }
            p.Pending = 0;
            return win;
        }

        /// <summary>Draws the face (or the cheat's) and works out its wins.</summary>
        void Draw(Player p, bool free)
        {
            byte[] face = p.Cheat != 0 ? CheatFace(p.Cheat) : RandomFace();
            p.Cheat = 0;
            byte[] spread = (byte[])face.Clone();
            for (int c = 0; c < 15; c += 3)
            {
                // In the free game two gold Fa on top bring the gold bat: the reel lands all gold Fa.
                if (free && face[c] == 0 && face[c + 1] == 0) face[c + 2] = 0;
                if (face[c] == 0) spread[c + 1] = spread[c + 2] = 0;
            }
            p.Face = new List<byte>(face);

            p.Lines = new List<iG12_WinLine>();
            p.LineWin = 0;
            for (int line = 0; line < FaFaFa_GameData.LINE_MAX; line++)
            {
                byte[] cells = new byte[5];
                for (int n = 0; n < 5; n++) cells[n] = spread[FaFaFa_GameData.GetReelIndexByLineInfo(line, n)];
                int run = Run(cells, out byte sym);
                if (run < 3) continue;
                iG12_WinLine win = new iG12_WinLine { m_lineIndex = line, m_lineWin = PAY[sym, run - 3] * p.LineBet };
                for (int n = 0; n < 5; n++) win.m_isSymbolWin.Add((sbyte)(n < run ? 1 : 0));
                p.Lines.Add(win);
                p.LineWin += win.m_lineWin;
            }

            // A face of one symbol pays its lines as the all-same win (its lines still name the cells).
            p.AllSame = 0;
            if (Run(spread, out byte _) == 15)
            {
                p.AllSame = p.LineWin;
                p.LineWin = 0;
            }
            if (free) { p.AllSame += m_allSame * p.LineBet; m_allSame = 0; }

            int scatters = p.Face.FindAll(x => x == P.GAME_SYMBOL_SCATTER).Count;
            p.Hit = scatters >= 5 ? 50 : scatters == 4 ? 20 : scatters == 3 ? 10 : 0;
        }

        /// <summary>How many cells from the first show one symbol (gold Fa standing in for it); sym is it.</summary>
        static int Run(byte[] cells, out byte sym)
        {
            sym = 0;
            int run = 0;
            foreach (byte cell in cells)
            {
                if (cell == P.GAME_SYMBOL_SCATTER || (cell != 0 && sym != 0 && cell != sym)) break;
                if (cell != 0) sym = cell;
                run++;
            }
            return run;
        }

        byte[] RandomFace()
        {
            int total = 0;
            foreach (int w in WEIGHT) total += w;
            byte[] face = new byte[15];
            for (int i = 0; i < 15; i++)
            {
                int r = Server.Random.Next(total);
                byte sym = 0;
                while (r >= WEIGHT[sym]) r -= WEIGHT[sym++];
                face[i] = sym;
            }
            return face;
        }

        /// <summary>The face a cheat code names (FaFaFa_CheatKeyHnd): wins laid on the ground face.</summary>
        static byte[] CheatFace(int code)
        {
            byte[] face = (byte[])GROUND.Clone();
            switch (code)
            {
                case 1: Row(face, 0, 5, 9); break;                      // YouWin_1: 100 line bets
                case 2: Row(face, 1, 5, 6); break;                      // YouWin_2: 200
                case 3: Row(face, 2, 5, 2); break;                      // BigWin: 800
                case 4: Cells(face, 10, 1, 7, 13); break;               // FreeSpins_1x10
                case 5: Cells(face, 10, 4, 7, 13); face[3] = 0; break;  // FreeSpins_2x10: one scatter under a gold Fa
                case 6: Cells(face, 10, 1, 4, 7, 13); break;            // FreeSpinsx20
                case 7: Cells(face, 10, 1, 4, 7, 10, 13); break;        // FreeSpinsx50
                case 8: Cells(face, 0, 3, 9); break;                    // Featurex2
                case 9: Cells(face, 0, 0, 6, 12); break;                // Featurex3
                case 10: Cells(face, 0, 0, 3, 9, 12); break;            // Featurex4
                case 37: Row(face, 1, 3, 3); break;                     // Fux3
                case 38: Row(face, 1, 4, 7); break;                     // Jadex4
                case 39: Row(face, 0, 4, 6); Row(face, 2, 3, 2); break; // Drumx4_Caix3
                default:
                    if (code >= 11 && code <= 28)                       // AllSame_*_1: all one symbol; _2: two reels by gold Fa
                    {
                        byte sym = ALL_SAME[(code - 11) / 2];
                        for (int i = 0; i < 15; i++)
                            if ((code - 11) % 2 == 0 || i / 3 % 2 == 0) face[i] = sym;
                        if ((code - 11) % 2 == 1) face[3] = face[9] = 0;
                    }
                    else if (code >= 29 && code <= 36) Row(face, 1, 5, ALL_SAME[code - 28]); // Caix5 .. Coinsx5
                    break;
            }
            return face;
        }

        static void Row(byte[] face, int row, int count, byte sym)
        {
            for (int c = 0; c < count; c++) face[c * 3 + row] = sym;
        }

        static void Cells(byte[] face, byte sym, params int[] cells)
        {
            foreach (int i in cells) face[i] = sym;
        }
    }
}
