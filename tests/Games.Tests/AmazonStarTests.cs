/*
 * Xunit tests that play the AmazonStar scene by clicking its objects while a test server runs
 * AmazonStarGame. Each spin's face and each bonus pick's result are forced on the game before the
 * click, so the scene's animations, sounds and music can be checked against known outcomes. Three
 * suns lead into the Sun Temple bonus with its three stages of picks. Sent decodes the first Int32
 * of each request body, so tests can check which pick index or value the client sent.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using GameServer;
using igamingslib;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
    /// <summary>AmazonStar played through its scene against the server stand-in.</summary>
    public class AmazonStarTests : SceneTest
    {
        /// <summary>
        /// Pick results queued with ForcePicks. In the tests, WIN gives a prize, KEY opens the next
        /// stage or the final reward, and MONSTER ends the bonus with "Game Over".
        /// </summary>
        const int WIN = (int)Define.SelectAnimalResultList.Result_Statue1;
        const int KEY = (int)Define.SelectAnimalResultList.Reslut_NextStage;
        const int MONSTER = (int)Define.SelectAnimalResultList.Result_Monster;
        AmazonStarGame game;

        void Join()
        {
            game = new AmazonStarGame();
            StartServer(game);
            // Clears earlier sounds so that Played counts only this test's sounds.
            SoundManager.Instance().Played.Clear();
            AmazonStarScene.Build(new string[0]);
            // The join is complete once the top bar shows the starting balance.
            WaitFor(() => host.Text("TopBar/Money") == "100000", what: "the join");
            Assert.True(SpinEnabled());
        }

        void Spin(params int[] face)
        {
            // Forced before the click, so the spin started by the click lands on exactly this
            // face.
            game.ForceFace(face);
            host.Click("SpinBtn");
        }

        /// <summary>Three suns, then the Sun Temple's first stage once the transition has gone.</summary>
        void EnterTemple(params int[] picks)
        {
            Join();
            game.ForcePicks(picks);
            // A face of 7 is the sun, so three sevens enter the bonus.
            Spin(7, 7, 7);
            // Stage1 appears while the transition is still showing, so the wait also requires the
            // transition to be gone.
            WaitFor(() => Shown("Stage1") && !Shown("TransformGroup"), 20f, "the Sun Temple");
        }

        /// <summary>Picks, then waits for the stage to show the pick (its button locked until then).</summary>
        void Pick(string name, System.Func<bool> shown, string what)
        {
            host.Click(name);
            WaitFor(shown, 15f, what);
        }

        static bool SpinEnabled() { return Find<UIButton>("SpinBtn").isEnabled; }
        static bool Shown(string name) { return GameObject.Find(name) != null; }
        static string Sprite(string name) { return Find<UISprite>(name).spriteName; }
        static float Alpha(string name) { return Find<UIWidget>(name).alpha; }
        static int Played(string clip) { return SoundManager.Instance().Played.Count(p => p.Key == clip); }
        static string Music() { return SoundManager.Instance().Music == null ? null : SoundManager.Instance().Music.name; }

        /// <summary>The int each request of this type carried (-1 for none).</summary>
        List<int> Sent(AmazonStar_Protocol type)
        {
            lock (server.Lock)
                return server.Received.Where(r => r.type == (byte)type)
                    .Select(r => r.body.Length >= 4 ? System.BitConverter.ToInt32(r.body, 0) : -1).ToList();
        }

        [Fact]
        public void ASpinRunsTheStripAndStopsOnTheServersFaceWithPreWinOnTheLastWheel()
        {
            Join();
            Spin(2, 5, 3);
            host.Wait(0.1f);
            Assert.All(new[] { "Wheel0", "Wheel1", "Wheel2" }, w => Assert.Contains("Fuzzy_", Sprite(w)));
            // One spin at bet 1 takes 1 from 100000.
            Assert.Equal("99999", host.Text("TopBar/Money"));
            WaitFor(() => Sprite("Wheel2").StartsWith("LeopardStop_"), what: "the last wheel's stop");
            Assert.StartsWith("AlligatorStop_", Sprite("Wheel0"));
            Assert.StartsWith("EagleStop_", Sprite("Wheel1"));
            WaitFor(() => SpinEnabled(), what: "the round's end");
            // One stop sound per wheel.
            Assert.Equal(3, Played("_mainGameWheelsStop"));
            Assert.Equal(new List<int> { 1 }, Sent(AmazonStar_Protocol.AS_U2G_SPIN_REQ));

            // Suns on the first two wheels: the last spins on through the fast strip first.
            Spin(7, 7, 3);
            WaitFor(() => Sprite("Wheel1").StartsWith("SunStop_"), what: "the second wheel's stop");
            WaitFor(() => Sprite("Wheel2").Contains("Fast_"), what: "the fast spin");
            // Two suns send the last wheel through the fast strip first.
            Assert.Equal(1, Played("_mainGameLastWheelPreWinSpining"));
            WaitFor(() => SpinEnabled(), what: "the pre-win round's end");
            Assert.StartsWith("LeopardStop_", Sprite("Wheel2"));
            Assert.Equal(1, Played("_mainGameLastWheelPreWinStop"));
            // The pre-win wheel plays its own stop sound instead, so ordinary stops total 3 + 2 =
            // 5.
            Assert.Equal(5, Played("_mainGameWheelsStop"));
            Assert.Equal("99998", host.Text("TopBar/Money"));
        }

        [Fact]
        public void AWinAnimatesItsSymbolsWithTheirSoundsAndTheWizardsEffect()
        {
            Join();
            Spin(1, 6, 1);
            WaitFor(() => Sprite("Wheel2").StartsWith("MonkeyWin_"), what: "the win animations");
            Assert.StartsWith("MonkeyWin_", Sprite("Wheel0"));
            Assert.StartsWith("WizardWin_", Sprite("Wheel1"));
            Assert.Equal("CircleMonkey", Sprite("Circle0"));
            Assert.Equal("CircleWizard", Sprite("Circle1"));
            Assert.True(Played("_mainGameSymbolAnime_Monkey") > 0);
            Assert.True(Played("_mainGameSymbolAnime_Wizard") >= 2);
            host.Wait(1f);
            Assert.StartsWith("WizardCast_", Sprite("SunEffect"));
            // The wizard's effect shows the wild background.
            Assert.True(Shown("WildBG"));
            // Ten times the bet is a big win.
            Assert.Equal("10", host.Text("BigWinMoney"));
            WaitFor(() => SpinEnabled(), 10f, "the round's end");
            Assert.False(Shown("BigWinGroup"));
            Assert.Equal("10", host.Text("WinMoney"));
            // 99999 after the bet, plus the win of 10.
            Assert.Equal("100009", host.Text("TopBar/Money"));

            // Three wizards: each cell's win animation, with its sound, starts once.
            int wizard = Played("_mainGameSymbolAnime_Wizard");
            Spin(6, 6, 6);
            host.Wait(0.1f);
            // The background is cleared as soon as the next spin starts.
            Assert.False(Shown("WildBG"));
            WaitFor(() => Sprite("Wheel2").StartsWith("WizardWin_"), what: "the three wizards");
            Assert.Equal(wizard + 4, Played("_mainGameSymbolAnime_Wizard"));
        }

        [Fact]
        public void HomeLeavesTheGame()
        {
            Join();
            host.Click("HomeBtn");
            WaitFor(() => Application.loadedLevelName == "Lobby", what: "the lobby");
            WaitFor(() => { lock (server.Log) return server.Log.Contains("player1 left game 3715"); }, what: "the leave");
        }

        [Fact]
        public void ThreeSunsPlayTheSunsEffectAndTheTransitionIntoTheTemple()
        {
            Join();
            Spin(7, 7, 7);
            WaitFor(() => Shown("SunEffect"), what: "the sun's effect");
            Assert.True(Shown("Scatter0") && Shown("Scatter1") && Shown("Scatter2"));
            host.Wait(1f);
            Assert.StartsWith("Sun", Sprite("SunEffect"));
            Assert.Equal(1, Played("_scatterSymbolAnime_Sun"));
            // The wheels are tinted during the sun's effect.
            Assert.NotEqual(Color.white, Find<UISprite>("Wheel0").color);
            WaitFor(() => Shown("TransformGroup"), what: "the transition");
            WaitFor(() => Played("_scatterIntoFreeOrBouns") == 1, what: "the halves closing");
            Assert.True(Shown("BounsUp") && Shown("BounsDown"));
            Assert.False(Shown("FreeUp") || Shown("FreeDown"));
            // The up part's position after the halves have closed.
            Assert.Equal(new Vector3(0f, -26.6f, 0f), Find<Transform>("UpPart").localPosition);
            Assert.False(Shown("Stage1"));
            WaitFor(() => Shown("Stage1"), what: "the first stage");
            Assert.False(Shown("Wheel0") || Shown("Scatter0") || Shown("SunEffect"));
            Assert.Equal("BGM_Bouns01", Music());
            host.Wait(0.1f);
            // Shortly after Stage1 appears, the transition is gone; EnterTemple waits for this.
            Assert.False(Shown("TransformGroup"));
        }

        [Fact]
        public void Stage1TotemsGlowInTurnAndAPickShowsAGemOrTheKeyToTheGate()
        {
            EnterTemple(WIN, KEY);
            Assert.StartsWith("Totem1Glow_", Sprite("Totem0"));
            // The glow starts on the first totem while the second is still at frame 00.
            Assert.Equal("Totem2Glow_00", Sprite("Totem1"));
            WaitFor(() => Sprite("Totem1") != "Totem2Glow_00", what: "the glow passing on");
            Assert.True(Played("_bouns01TotamGlow") > 0);

            Pick("Totem0", () => Sprite("Totem0") == "TotemBroke", "the gem");
            Assert.Equal(1f, Alpha("Gem0"));
            // A gem's win shows both as this pick's win and as the total win.
            Assert.NotEqual("0", host.Text("ThisWin"));
            Assert.Equal(host.Text("ThisWin"), host.Text("WinMoney"));
            Assert.Equal(1, Played("_bouns01TotamBreak"));
            Assert.Equal(1, Played("_bounsGetReward"));

            Pick("Totem1", () => Shown("Stage2"), "the second stage");
            Assert.Equal(1f, Alpha("Sprite_Key1"));
            // The key itself wins nothing, so this pick's win is reset to 0.
            Assert.Equal("0", host.Text("ThisWin"));
            Assert.Equal("Gate1Open_07", Sprite("Gate1"));
            Assert.Equal(1, Played("_bounsOpenGate"));
            Assert.Equal("BGM_Bouns02", Music());
            // Each select request carries the picked totem's index, and each pick is followed by
            // its own settle request.
            Assert.Equal(new List<int> { 0, 1 }, Sent(AmazonStar_Protocol.AS_U2G_SUN_TEMPLE_SELECT_REQ));
            Assert.Equal(2, Sent(AmazonStar_Protocol.AS_U2G_SUN_TEMPLE_SETTLE_REQ).Count);
        }

        [Fact]
        public void Stage2StatuesPulseAndAPickShowsAWinOrTheKeyToStage3()
        {
            EnterTemple(KEY, WIN, KEY);
            Pick("Totem0", () => Shown("Stage2"), "the second stage");
            WaitFor(() => Find<UISprite>("Statue0").color != Color.white, what: "the first statue's pulse");
            WaitFor(() => Find<UISprite>("Statue1").color != Color.white, what: "the pulse passing on");

            Pick("Statue2", () => Sprite("Statue2") == "Statue3Win_05", "the win");
            WaitFor(() => Find<UIButton>("Statue3").isEnabled, what: "the statues unlocked");
            // A statue already opened stays disabled while the others unlock.
            Assert.False(Find<UIButton>("Statue2").isEnabled);
            Assert.Equal(host.Text("ThisWin"), host.Text("WinMoney"));
            Assert.Equal(1, Played("_bouns02StatueOpenMonth"));

            Pick("Statue3", () => Shown("Stage3"), "the third stage");
            Assert.Equal(1f, Alpha("Key2"));
            Assert.Equal("Gate2Open_07", Sprite("Gate2"));
            Assert.Equal("BigStatue1Open_00", Sprite("BigStatue0"));
            Assert.Equal("BGM_Bouns03", Music());
        }

        [Fact]
        public void Stage3KeyBringsTheFinalRewardShow()
        {
            EnterTemple(KEY, KEY, KEY);
            Pick("Totem2", () => Shown("Stage2"), "the second stage");
            Pick("Statue1", () => Shown("Stage3"), "the third stage");
            Pick("BigStatue1", () => Alpha("Key3") == 1f, "the key");
            WaitFor(() => Alpha("BigSun") == 1f, what: "the big sun");
            WaitFor(() => Sprite("GoldFlow") == "GoldFlow_07", what: "the gold flow");
            // Read after the key is shown, so it is the bonus's final total.
            int total = AmazonStar_GameData.m_SunTemple.m_iTotalWin;
            WaitFor(() => host.Text("WinMoney") == total.ToString(), what: "the reward's total");
            Assert.Equal(total.ToString(), host.Text("ThisWin"));
            Assert.Equal(1, Played("_bouns03BigSun"));
            Assert.Equal(1, Played("_bounsShowGoldMontain"));
            // The reward is asked for with a pick of 0 once the key has shown.
            Assert.Equal(new List<int> { 2, 1, 1, 0 }, Sent(AmazonStar_Protocol.AS_U2G_SUN_TEMPLE_SELECT_REQ));
            WaitFor(() => Shown("Wheel0"), 10f, "the main game");
            WaitFor(() => SpinEnabled(), 10f, "the round's end");
            Assert.Equal((99999 + total).ToString(), host.Text("TopBar/Money"));
            // The client's balance and the server's agree: 99999 after the spin, plus the total.
            Assert.Equal(99999 + total, server.GetMoney("player1"));
        }

        [Fact]
        public void TheBonusEndsInTheMainGameWithItsTotalAndTheNextStartsAfresh()
        {
            EnterTemple(WIN, KEY, WIN, MONSTER);
            Pick("Totem0", () => Sprite("Totem0") == "TotemBroke", "the gem");
            Pick("Totem3", () => Shown("Stage2"), "the second stage");
            Pick("Statue0", () => Find<UIButton>("Statue1").isEnabled, "the win");
            // Read before the monster pick, which adds nothing, so it is the total the main game
            // must show.
            int total = AmazonStar_GameData.m_SunTemple.m_iTotalWin;
            Pick("Statue1", () => host.Text("ThisWin") == "Game Over", "the monster");
            Assert.Equal("Statue2Monster_05", Sprite("Statue1"));
            WaitFor(() => Shown("Wheel0"), 10f, "the main game");
            Assert.Equal("BGM_Main", Music());
            Assert.False(Shown("BounsGame"));
            WaitFor(() => SpinEnabled(), what: "the round's end");
            Assert.Equal(total.ToString(), host.Text("WinMoney"));
            Assert.Equal((99999 + total).ToString(), host.Text("TopBar/Money"));

            // The next bonus starts from stage one with every symbol unopened; a monster in stage
            // three ends it.
            game.ForcePicks(KEY, KEY, MONSTER);
            Spin(7, 7, 7);
            WaitFor(() => Shown("Stage1") && !Shown("TransformGroup"), 20f, "the second Sun Temple");
            Assert.Equal("BGM_Bouns01", Music());
            Assert.StartsWith("Totem1Glow_", Sprite("Totem0"));
            Pick("Totem3", () => Shown("Stage2"), "the second stage again");
            Assert.StartsWith("Statue1Loop_", Sprite("Statue0"));
            Pick("Statue0", () => Shown("Stage3"), "the third stage");
            Pick("BigStatue0", () => host.Text("ThisWin") == "Game Over", "the stage-three monster");
            Assert.Equal("BigStatue1Monster_05", Sprite("BigStatue0"));
            WaitFor(() => Shown("Wheel0") && SpinEnabled(), 15f, "the main game again");
            // A bonus with only keys and a monster wins nothing.
            Assert.Equal("0", host.Text("WinMoney"));
        }

        [Fact]
        public void ASecondPickBeforeTheLastSettledIsIgnored()
        {
            EnterTemple(WIN);
            host.Click("Totem0");
            // The second click comes before the first pick settles. Only index 0 is sent, and
            // Totem1 is still glowing.
            host.Click("Totem1");
            WaitFor(() => Sprite("Totem0") == "TotemBroke", 10f, "the first pick");
            Assert.Equal(new List<int> { 0 }, Sent(AmazonStar_Protocol.AS_U2G_SUN_TEMPLE_SELECT_REQ));
            Assert.StartsWith("Totem2Glow_", Sprite("Totem1"));
            Assert.Equal(1, Played("_bouns01TotamBreak"));
        }
    }
}
