// Plain stand-in for the game server: the fish game OK2's part. One room of PlayerMax seats. The
// join sends the theme (bet range); the game info request seats the player. A shot is charged from
// the wallet (the credit) when its bet is in range and affordable. A blast kills each hit fish of
// the current main script with a chance of 1 in its odds (2 + fish index) and pays bet x odds; after
// a cheat request the next blast kills every hit fish. The room is told of players, scripts,
// bullets and blasts. Console: "3606 script" starts the next main script, "3606 mute" stops and
// starts answering requests.
using System.Collections.Generic;
using Gt2.Common;
using iG06;

namespace GameServer
{
    /// <summary>
    /// Imitates the OK2 fish room of the game server: a seat list holds each seated session, its
    /// seat id (the lowest free one) and its unblasted bullets by ID. Requests do nothing until a
    /// game info request has seated the player, and nothing at all while Mute is set. A shot takes
    /// the bet from the wallet and records the bullet; a blast removes the bullet first, so each
    /// bullet pays once, then kills each hit fish of the current script with a chance of 1 in (2 +
    /// fish index), or every one after a cheat request. Each kill pays bet times those odds; for
    /// example, fish index 3 at bet 10 pays 50. Tick or the console starts the next script after
    /// ScriptTime, which clears the dead list, and the room hears of every change of seats,
    /// bullets, blasts and scripts.
    /// </summary>
    public class OK2Game : Game
    {
        public const int Id = 3606;
        public override int GameId { get { return Id; } }

        public const int RoomID = 1, MinBet = 1, MaxBet = 1000;
        public int PlayerMax = 4;
        /// <summary>Seconds a main script runs before the next.</summary>
        public double ScriptTime = 120;
        /// <summary>Requests are taken but not answered.</summary>
        public bool Mute;

        class Seat
        {
            public Session s;
            public sbyte id;
            public bool cheat;
            public readonly Dictionary<int, (int bet, sbyte type)> bullets = new Dictionary<int, (int bet, sbyte type)>();  // by bullet ID
        }
        readonly List<Seat> m_seats = new List<Seat>();
        readonly List<int> m_dead = new List<int>();
        int m_iScriptID = 1, m_iNextBullet = 1;
        double m_dNow, m_dScriptStart = -1;

        public override void OnJoin(Session s)
        {
            Command c = Packet(OK2_PkCmdType.OK2_PK_JOIN_LOBBY_COMPLETE);
            c.WriteObject(new iG06_ThemeSettings { m_iMinBet = MinBet, m_iMaxBet = MaxBet });
            s.Send(c);
        }

        public override void OnLeave(Session s)
        {
            if (m_seats.RemoveAll(x => x.s == s) > 0) PushPlayers();
        }

        public override void OnCommand(Session s, Command cmd)
        {
            if (Mute) return;
            Seat seat = m_seats.Find(x => x.s == s);
            switch ((OK2_PkCmdType)cmd.type)
            {
                case OK2_PkCmdType.OK2_PK_REQ_GAME_INFO: GameInfo(s, seat); break;
                case OK2_PkCmdType.OK2_PK_SHOOT_REQ: if (seat != null) Shoot(seat, cmd); break;
                case OK2_PkCmdType.OK2_PK_BLAST_REQ: if (seat != null) Blast(seat, cmd); break;
                case OK2_PkCmdType.OK2_PK_CHEAT_REQ:
                    int item = cmd.ReadInt32();
                    if (seat != null) seat.cheat = item != 0;
                    Command echo = Packet(OK2_PkCmdType.OK2_PK_CHEAT_REQ);
                    echo.WriteInt32(item);
                    s.Send(echo);
                    break;
            }
        }

        void GameInfo(Session s, Seat seat)
        {
            OK2_PkResult result = seat != null ? OK2_PkResult.OK2_PK_RESULT_ERROR_ALREADY_IN_ROOM
                : m_seats.Count >= PlayerMax ? OK2_PkResult.OK2_PK_RESULT_ERROR_ROOM_IS_FULL : OK2_PkResult.OK2_PK_RESULT_SUCCESS;
            Command c = Packet(OK2_PkCmdType.OK2_PK_RECV_GAME_INFO_ACK, result);
            if (result == OK2_PkResult.OK2_PK_RESULT_SUCCESS)
            {
                sbyte id = 0;
                while (m_seats.Exists(x => x.id == id)) id++;
                m_seats.Add(new Seat { s = s, id = id });
                c.WriteInt32(RoomID);
                c.WriteInt32(PlayerMax);
                c.WriteInt8(id);
                c.WriteVector(Scripts());
                c.WriteVector(Players());
                c.WriteVector(m_dead);
            }
            s.Send(c);
            if (result == OK2_PkResult.OK2_PK_RESULT_SUCCESS) PushPlayers();
        }

        void Shoot(Seat seat, Command cmd)
        {
            Session s = seat.s;
            cmd.ReadInt8(); cmd.ReadInt8();                     // player, gun
            int bet = cmd.ReadInt32();
            cmd.ReadInt8(); cmd.ReadInt32(); cmd.ReadInt32(); cmd.ReadInt32();  // locked fish, fish SID, x, y
            sbyte type = cmd.ReadInt8();
            OK2_PkRechargeFailed reason = bet < MinBet || bet > MaxBet ? OK2_PkRechargeFailed.OK2_PK_ERROR_REASON_BET
                : bet > s.Money ? OK2_PkRechargeFailed.OK2_PK_IOCOIN_LESS_THAN_BET : 0;
            if (reason != 0)
            {
                Command f = Packet(OK2_PkCmdType.OK2_PK_CHARGE_FAILED);
                f.WriteInt32((int)reason);
                f.WriteInt32(bet);
                f.WriteInt32(s.Money);
                s.Send(f);
                return;
            }
            s.Money -= bet;
            int bulletID = m_iNextBullet++;
            seat.bullets[bulletID] = (bet, type);
            s.SyncMoney();
            Command a = Packet(OK2_PkCmdType.OK2_PK_SHOOT_ACK);
            a.WriteInt32(bet);
            a.WriteInt32(s.Money);
            a.WriteObject(new iG06_BulletInfo { m_cPlayerID = seat.id, m_iBulletID = bulletID, m_cBulletProperty = type });
            s.Send(a);
            PushBullets();
        }

        void Blast(Seat seat, Command cmd)
        {
            Session s = seat.s;
            cmd.ReadInt8();
            iG06_BlastResultInfo r = new iG06_BlastResultInfo { m_cPlayerID = seat.id, m_iBulletID = cmd.ReadInt32(), m_cBulletProperty = cmd.ReadInt8() };
            iG06_BlastInfo info = cmd.ReadObject<iG06_BlastInfo>();
            if (!seat.bullets.Remove(r.m_iBulletID, out (int bet, sbyte type) bullet))
            {
                // Already blasted (or never shot): answered, but nothing is paid.
                r.m_iCredit = s.Money;
                Command old = Packet(OK2_PkCmdType.OK2_PK_BLAST_ACK, OK2_PkResult.OK2_Pragma_BLAST_ACK_CODE);
                old.WriteObject(r);
                s.Send(old);
                return;
            }
            foreach (iG06_HitFishInfo fish in info.m_vecHitFishInfo)
            {
                int odds = 2 + fish.m_iFishIndexID;
                if (fish.m_iMainScriptID != m_iScriptID || (!seat.cheat && Server.Random.Next(odds) != 0)) continue;
                r.m_iWin += bullet.bet * odds;
                r.m_vecDieFishInfo.Add(fish);
                m_dead.Add(fish.m_iGroupIndexID * 10000 + fish.m_iLineID * 100 + fish.m_iFishIndexID);
            }
            seat.cheat = false;
            s.Money += r.m_iWin;
            r.m_iCredit = s.Money;
            s.SyncMoney();
            Command a = Packet(OK2_PkCmdType.OK2_PK_BLAST_ACK);
            a.WriteObject(r);
            s.Send(a);
            Command u = Packet(OK2_PkCmdType.OK2_PK_BLAST_UPDATE);
            u.WriteVector(new List<iG06_BlastResultInfo> { r });
            ToRoom(u);
            PushBullets();
        }

        public override void Tick(double now)
        {
            m_dNow = now;
            if (m_dScriptStart < 0) m_dScriptStart = now;
            if (now - m_dScriptStart >= ScriptTime) NextScript();
        }

        public override bool Console(string[] args)
        {
            if (args.Length == 0) return false;
            if (args[0] == "script") NextScript();
            else if (args[0] == "mute") Mute = !Mute;
            else return false;
            return true;
        }

        /// <summary>The next main script: its fish are all alive again.</summary>
        void NextScript()
        {
            m_iScriptID++;
            m_dScriptStart = m_dNow;
            m_dead.Clear();
            Command c = Packet(OK2_PkCmdType.OK2_PK_SCRIPT_UPDATE);
            c.WriteVector(Scripts());
            ToRoom(c);
        }

        List<iG06_MainScriptInfo> Scripts()
        {
            int elapsed = (int)((m_dNow - System.Math.Max(m_dScriptStart, 0)) * 1000);
            return new List<iG06_MainScriptInfo> { new iG06_MainScriptInfo { m_iMainScriptID = m_iScriptID, m_iElapsedTime = elapsed } };
        }

        List<iG06_PlayerInfo> Players()
        {
            return m_seats.ConvertAll(x => new iG06_PlayerInfo { m_cPlayerID = x.id, m_szName = x.s.Player, m_iCredit = x.s.Money });
        }

        void PushPlayers()
        {
            Command c = Packet(OK2_PkCmdType.OK2_PK_PLAYER_UPDATE);
            c.WriteVector(Players());
            ToRoom(c);
        }

        void PushBullets()
        {
            List<iG06_BulletInfo> bullets = new List<iG06_BulletInfo>();
            foreach (Seat x in m_seats)
                foreach (KeyValuePair<int, (int bet, sbyte type)> b in x.bullets)
                    bullets.Add(new iG06_BulletInfo { m_cPlayerID = x.id, m_iBulletID = b.Key, m_cBulletProperty = b.Value.type });
            Command c = Packet(OK2_PkCmdType.OK2_PK_BULLET_UPDATE);
            c.WriteVector(bullets);
            ToRoom(c);
        }

        static Command Packet(OK2_PkCmdType type, OK2_PkResult result = OK2_PkResult.OK2_PK_RESULT_SUCCESS)
        {
            Command c = new Command((byte)type);
            c.WriteInt32((int)result);
            return c;
        }

        void ToRoom(Command c)
        {
            foreach (Seat x in m_seats) x.s.Send(c);
        }
    }
}
