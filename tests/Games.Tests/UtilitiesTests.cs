/*
 * Checks the shared helper components one by one, either on scenes put together in the test with
 * Kit or on the utilities scene that UtilitiesScene.Build loads. Most tests move the frame clock
 * forward with host.Wait and then look at sprite names, alpha, positions or enabled flags, so the
 * timing checks have ranges with some slack. Data classes are checked by writing them into one
 * Command, reading them back in the same order and comparing toString output. Global state that a
 * test changes, such as screen size, is put back in a finally block so the tests after it are not
 * affected.
 */
using System.Collections.Generic;
using System.Linq;
using BRILALIN;
using Example;
using Gt2.Common;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
    public class UtilitiesTests : SceneTest
    {
        [Fact]
        public void AfterCallRunsTheCallbackAfterItsDelayWithItsData()
        {
            List<object> got = new List<object>();
            // Two calls pending together: one after 1 second with a payload, one after 0.5 seconds
            // with no data, which gets null.
            iG_AfterCall.Instance.call(1f, data => got.Add(data), "payload");
            iG_AfterCall.Instance.call(0.5f, data => got.Add(data));
            // By 0.4 seconds neither has run, by 0.6 only the shorter one has run with null, and
            // by 1.1 the payload follows it, so the calls fire in order of delay and not in the
            // order they were registered.
            host.Wait(0.4f);
            Assert.Empty(got);
            host.Wait(0.2f);
            Assert.Equal(new object[] { null }, got);
            host.Wait(0.5f);
            Assert.Equal(new object[] { null, "payload" }, got);
        }

        [Fact]
        public void ArrayToStringAndStringConvertKeepTheirFormats()
        {
            // Items are joined with a comma and a space, and an empty list gives an empty string.
            Assert.Equal("1, -2, 3", iG_ArrayToString.toString(new[] { 1, -2, 3 }));
            Assert.Equal("", iG_ArrayToString.toString(new List<string>()));
            // The encoded bytes are fixed and have to decode back to the same string.
            byte[] bytes = IG_StringConvert.GetBytes("A中");
            Assert.Equal(new byte[] { 0x41, 0, 0x2D, 0x4E }, bytes);
            Assert.Equal("A中", IG_StringConvert.GetString(bytes));
        }

        [Fact]
        public void CameraAspectIsWidenedToTheDesignRatio()
        {
            // 1024 by 768 is 4:3, about 1.333; the component must widen the camera to 1.5 and set
            // its changed flag.
            Screen.width = 1024; Screen.height = 768;
            try
            {
                GameObject cam = new GameObject("Camera");
                cam.AddComponent<Camera>();
                iG_CameraAspect aspect = cam.AddComponent<iG_CameraAspect>();
                Assert.Equal(1.5f, cam.GetComponent<Camera>().aspect, 3);
                Assert.True(aspect.m_bChgAspect);
            }
            finally { Screen.width = 960; Screen.height = 640; }
        }

        [Fact]
        public void ConfirmFailureFadesItsPanelInAndOut()
        {
            GameObject box = new GameObject("ConfirmFailure");
            UIPanel panel = box.AddComponent<UIPanel>();
            panel.alpha = 0f;
            box.AddComponent<iG_ConfirmFailure>();
            // One frame runs before the static Instance is used, so the component has started by
            // then.
            host.Wait(0.1f);
            iG_ConfirmFailure.Instance.fadeIn();
            // A quarter second into the fade, alpha is partway (0.3 to 0.7); by 0.65 it is fully
            // 1, and 0.6 seconds of fading out brings it back to 0.
            host.Wait(0.25f);
            Assert.InRange(panel.alpha, 0.3f, 0.7f);
            host.Wait(0.4f);
            Assert.Equal(1f, panel.alpha);
            iG_ConfirmFailure.Instance.fadeOut();
            host.Wait(0.6f);
            Assert.Equal(0f, panel.alpha);
        }

        [Fact]
        public void JackpotValueStepsTowardItsTargetAndStopsThere()
        {
            iG_JpRollingMgr mgr = iG_JpRollingMgr.Instance;
            float value = 100f;
            // Steps from 100 toward 120; every step has to rise and never pass 120, and the
            // 10000-step cap keeps a stalled roll from looping forever.
            for (int i = 0; i < 10000 && value != 120f; i++)
            {
                float next = mgr.GetRollingValue(value, 120f, mgr.ROLLING_TYPE_A, 40);
                Assert.True(next > value && next <= 120f);
                value = next;
            }
            Assert.Equal(120f, value);
            // With a target below the value, the step goes down.
            Assert.True(mgr.GetRollingValue(120f, 100f, mgr.ROLLING_TYPE_A, 40) < 120f);
            // With no rolling type, the target comes back at once.
            Assert.Equal(7f, mgr.GetRollingValue(3f, 7f, null, 40));
        }

        [Fact]
        public void RatioConvertsCreditToCentAndBack()
        {
            // At a ratio of 100, 0.53 credits gives 53 cents.
            iG_RatioCtrl.Instance.Ratio = 100;
            Assert.Equal(53, iG_RatioCtrl.Instance.CreditToCent(0.53f));
            // 1.239 at ratio 100 is 123.9 cents and comes back as 123, and 250 cents comes back as
            // 2 credits, so the fraction is dropped both ways.
            Assert.Equal(123, iG_RatioCtrl.creditToCent(1.239f, 100));
            Assert.Equal(2, iG_RatioCtrl.Instance.CentToCredit(250f));
            Assert.Equal(0, iG_RatioCtrl.Instance.CreditToCent(0f));
        }

        [Fact]
        public void ScreenSleepPushKeepsAwakeAndPopRestoresAfterItsDelay()
        {
            UtilitiesScene.Build(new string[0]);
            host.Wait(0.1f);
            // A push keeps the screen awake right away.
            iG_ScreenSleepCtrl.Instance.PushScreenLockPrevent();
            Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
            // After the pop the screen stays awake for more than 100 seconds but goes back to the
            // system setting by 121.
            iG_ScreenSleepCtrl.Instance.PopScreenLockPrevent();
            host.Wait(100f);
            Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
            host.Wait(21f);
            Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
        }

        [Fact]
        public void ShakeMovesThePanelAndBringsItBack()
        {
            UtilitiesScene.Build(new string[0]);
            host.Wait(0.1f);
            Transform shaker = GameObject.Find("Shaker").transform;
            Vector3 home = shaker.localPosition;
            host.Click("ShakeBtn");
            // After 0.06 seconds the panel is off its place; by 2 seconds it is home again and the
            // effect has turned itself off.
            host.Wait(0.06f);
            Assert.NotEqual(home, shaker.localPosition);
            host.Wait(2f);
            Assert.Equal(home, shaker.localPosition);
            Assert.False(iG_ShakeEffect.Instance.enabled);

            // A new shake of another transform, then of that one again, brings both back.
            Transform title = GameObject.Find("Shaker/Title").transform;
            Vector3 titleHome = title.localPosition;
            host.Click("ShakeBtn");
            host.Wait(0.06f);
            // Starting a shake on the title while the panel is shaking, and again on the title,
            // must still leave both transforms in their starting places.
            iG_ShakeEffect.Instance.doShake(8, 10, false, title);
            host.Wait(0.06f);
            iG_ShakeEffect.Instance.doShake(8, 10, false, title);
            host.Wait(2f);
            Assert.Equal(home, shaker.localPosition);
            Assert.Equal(titleHome, title.localPosition);
        }

        [Fact]
        public void InfoPagesTurnForwardAndBackAndReturnCloses()
        {
            UtilitiesScene.Build(new string[0]);
            host.Wait(0.1f);
            host.Click("InfoBtn");
            // Only the current page exists; there are three pages, and they wrap around both ways.
            Assert.Equal("Info page 1", host.Text("Page1/Text"));
            host.Click("NextPageBtn");
            host.Click("NextPageBtn");
            Assert.Equal("Info page 3", host.Text("Page3/Text"));
            Assert.Null(GameObject.Find("Page1"));
            host.Click("NextPageBtn");
            Assert.Equal("Info page 1", host.Text("Page1/Text"));
            host.Click("PrePageBtn");
            Assert.Equal("Info page 3", host.Text("Page3/Text"));
            // Return closes the whole info panel.
            host.Click("ReturnBtn");
            Assert.Null(GameObject.Find("InfoPanel"));
        }

        [Fact]
        public void SpriteAnimationPlaysItsPrefixFramesLoopingOrOnceAndReports()
        {
            UtilitiesScene.Build(new string[0]);
            UISprite runner = Find<UISprite>("Runner");
            iG_UISpriteAnimation anim = runner.GetComponent<iG_UISpriteAnimation>();
            // The scene's runner animation is already playing, and after 0.35 seconds it shows its
            // third frame out of the eight frames its prefix matches.
            host.Wait(0.35f);
            Assert.Equal("Run_03", runner.spriteName);
            Assert.Equal(8, anim.frames);

            int ends = 0;
            // Plays frames 2 to 4 a single time: the end callback runs once, the component turns
            // itself off and the last frame stays on show.
            anim.PlayFromTo(2, 4, false, () => ends++);
            host.Wait(0.35f);
            Assert.Equal(1, ends);
            Assert.False(anim.enabled);
            Assert.Equal("Run_04", runner.spriteName);

            // With looping on, the test expects frame 4 at 0.25 seconds, one more end report by
            // 0.65 and the component still enabled.
            anim.PlayFromTo(6, 1, true, () => ends++);
            host.Wait(0.25f);
            Assert.Equal("Run_04", runner.spriteName);
            host.Wait(0.4f);
            Assert.Equal(2, ends);
            Assert.True(anim.enabled);
        }

        [Fact]
        public void SpriteAnimationWithAStartIndexBeginsItsFirstCycleThere()
        {
            GameObject root = Kit.Root("Scene");
            // The sprite starts on frame 3 of an eight-frame atlas.
            UISprite sprite = Kit.Sprite("Run", root, Kit.Atlas("RunAtlas", Kit.Frames("Run_", 8)), "Run_03");
            iG_UISpriteAnimation anim = sprite.gameObject.AddComponent<iG_UISpriteAnimation>();
            anim.m_Prefix = "Run_";
            anim.m_Loop = false;
            anim.m_iStartIndex = 3;
            anim.m_iEndIndex = 6;
            Kit.Load(root);
            List<string> seen = new List<string>();
            // Reads the sprite name on each frame until the single cycle turns the component off,
            // so every frame shown gets recorded.
            WaitFor(() => { seen.Add(sprite.spriteName); return !anim.enabled; }, 5f, "the cycle");
            // In order and without repeats, the cycle shows frames 3 to 6 only, starting at the
            // start index.
            Assert.Equal(new[] { "Run_03", "Run_04", "Run_05", "Run_06" }, seen.Distinct());
        }

        [Fact]
        public void MultiAtlasAnimationSwitchesTheAtlasWithTheFrame()
        {
            UIAtlas first = Kit.Atlas("A1", "Boom_00", "Boom_01");
            UIAtlas second = Kit.Atlas("A2", "Boom_02", "Other");
            GameObject root = Kit.Root("Scene");
            UISprite sprite = Kit.Sprite("Boom", root, first, "Boom_00");
            iG_UISpriteAnimationMultiAtlas anim = sprite.gameObject.AddComponent<iG_UISpriteAnimationMultiAtlas>();
            anim.m_vecAtlas = new List<UIAtlas> { first, second };
            anim.m_Prefix = "Boom_";
            anim.m_FPS = 10;
            anim.m_Loop = false;
            Kit.Load(root);
            // The prefix matches two frames in the first atlas and one in the second, and Other is
            // not counted, which gives three.
            Assert.Equal(3, anim.frames);
            // At 10 frames a second, 0.25 seconds reaches the third frame, which lives in the
            // second atlas, so the sprite has switched to that atlas.
            host.Wait(0.25f);
            Assert.Equal("Boom_02", sprite.spriteName);
            Assert.Same(second, sprite.atlas);
            // Going back to the start also restores the first atlas.
            anim.ResetToBeginning();
            Assert.Same(first, sprite.atlas);
        }

        [Fact]
        public void DataClassesReadBackFromACommandAsWritten()
        {
            iG12_WinLine w12 = new iG12_WinLine { m_lineIndex = 4, m_lineWin = -7 };
            w12.m_isSymbolWin.AddRange(new sbyte[] { 1, 0, -1 });
            iG13_ThemeInfo theme = new iG13_ThemeInfo { m_Ratio = 100, m_maxGate = 90000, m_minGate = 10 };
            theme.m_vecLineBetRange.AddRange(new ushort[] { 1, 2, 5 });
            iG17_ThemeSetting setting = new iG17_ThemeSetting { m_iRatio = 3, m_iMaxBet = 900, m_iDoubleMaxBet = 50 };
            setting.m_vecLineBetRange.Add(-2);
            setting.m_pjpLevel.Add(new S4R_PJPLevel { m_iValue = 5000, m_iLevel = 2, m_iFallBack = 1000 });
            iG17_ReelInfo reels = new iG17_ReelInfo();
            iG17_ReelData strip = new iG17_ReelData();
            strip.m_vecSymbol.AddRange(new byte[] { 3, 1, 4 });
            reels.m_vecFreeGameReel.Add(strip);
            iG17_WinLine w17 = new iG17_WinLine { m_iLineIndex = 2, m_iLineWinValue = 40 };
            w17.m_vecSymbolWin.AddRange(new byte[] { 0, 9 });

            Command cmd = new Command(7);
            cmd.WriteObject(w12); cmd.WriteObject(theme); cmd.WriteObject(setting); cmd.WriteObject(reels); cmd.WriteObject(w17);
            // The body is copied into a new Command so the reads start from the beginning, and the
            // objects are read in the same order they were written.
            Command read = new Command(cmd.type, cmd.GetBody());

            Assert.Equal(w12.toString(), read.ReadObject<iG12_WinLine>().toString());
            Assert.Equal(theme.toString(), read.ReadObject<iG13_ThemeInfo>().toString());
            iG17_ThemeSetting setting2 = read.ReadObject<iG17_ThemeSetting>();
            Assert.Equal(setting.toString(), setting2.toString());
            // The fall-back value is checked on its own, next to the toString comparison.
            Assert.Equal(1000, setting2.m_pjpLevel[0].m_iFallBack);
            iG17_ReelInfo reels2 = read.ReadObject<iG17_ReelInfo>();
            // A reel list left empty reads back as empty, and the filled one keeps its bytes in
            // order.
            Assert.Empty(reels2.m_vecMainGameReel);
            Assert.Equal(new byte[] { 3, 1, 4 }, reels2.m_vecFreeGameReel[0].m_vecSymbol);
            iG17_WinLine w17b = read.ReadObject<iG17_WinLine>();
            Assert.Equal((2, 40), (w17b.m_iLineIndex, w17b.m_iLineWinValue));
            Assert.Equal(new byte[] { 0, 9 }, w17b.m_vecSymbolWin);
        }

        [Fact]
        public void FlashAndFireEffectsPlayAndStop()
        {
            UtilitiesScene.Build(new string[0]);
            host.Wait(0.1f);
            UISprite flash = Find<UISprite>("Flash");
            FlashTool flashTool = flash.GetComponent<FlashTool>();
            host.Click("FlashBtn");
            // 0.24 seconds after it starts, the flash is playing at nearly full alpha (0.8 to 1),
            // and it is still playing at 0.74 seconds.
            host.Wait(0.24f);
            Assert.True(flashTool.IsPlay());
            Assert.InRange(flash.alpha, 0.8f, 1f);
            host.Wait(0.5f);
            Assert.True(flashTool.IsPlay());
            // Stopping it clears playing and sets alpha to 0 within 0.04 seconds.
            host.Click("FlashStopBtn");
            host.Wait(0.04f);
            Assert.False(flashTool.IsPlay());
            Assert.Equal(0f, flash.alpha);

            Transform big1 = GameObject.Find("Fire/Big1").transform;
            host.Click("FireBtn");
            // The fire starts Big1 at -150, and within 0.5 seconds it has risen (between -100 and
            // 150) and partly faded.
            Assert.Equal(-150f, big1.localPosition.y);
            host.Wait(0.5f);
            float risen = big1.localPosition.y;
            Assert.InRange(risen, -100f, 150f);
            Assert.True(Find<UISprite>("Fire/Big1").alpha < 1f);
            // After the stop, Big1 stays where it was.
            host.Click("FireStopBtn");
            host.Wait(0.5f);
            Assert.Equal(risen, big1.localPosition.y);
        }

        [Fact]
        public void AFlashStoppedPlaysAgain()
        {
            UtilitiesScene.Build(new string[0]);
            host.Wait(0.1f);
            UISprite flash = Find<UISprite>("Flash");
            host.Click("FlashBtn");
            // A flash stopped straight away fades to 0, and a new start must play at full alpha
            // again.
            host.Click("FlashStopBtn");
            host.Wait(0.04f);
            Assert.Equal(0f, flash.alpha);
            host.Click("FlashBtn");
            host.Wait(0.24f);
            Assert.True(flash.GetComponent<FlashTool>().IsPlay());
            Assert.InRange(flash.alpha, 0.8f, 1f);
        }
    }
}
