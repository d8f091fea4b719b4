/*
 * Drives the Brilalin fight scene through the test host: the constructor builds the scene and lets
 * it run for a tenth of a second, then each test presses keys or clicks on-screen buttons by name.
 * Each test then checks the sprite names, colours and transforms that the moves leave behind.
 * Waits give tweened moves time to finish before a position, rotation or scale is read, while
 * sprite swaps are checked right after the key or click. Static state that a test changes, such as
 * the debug console, is put back before the test ends.
 */
using BRILALIN;
using Example;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
    public class BrilalinTests : SceneTest
    {
        public BrilalinTests()
        {
            // The scene is built with no arguments, and the short wait lets its first frames run
            // before any key is pressed.
            BrilalinScene.Build(new string[0]);
            host.Wait(0.1f);
        }

        UISprite Sprite(string name) { return Find<UISprite>(name); }

        [Fact]
        public void FunctionAndLetterKeysCallTheirMoves()
        {
            host.Key("F1");
            host.Wait(0.6f);
            // F1 brings both fighters to their fight positions. The 0.6 seconds covers the move,
            // and precision 1 compares the positions to one decimal place.
            Assert.Equal(FightGameDefine.MonkeyFightInPos, Sprite("Monkey").transform.localPosition.x, 1);
            Assert.Equal(FightGameDefine.EnemyFightInPos, Sprite("Enemy").transform.localPosition.x, 1);
            host.Key("S");
            Assert.Equal("Spider_Normal", Sprite("Enemy").spriteName);
            host.Key("F2");
            Assert.Equal("Monkey_Stick", Sprite("Monkey").spriteName);
            host.Key("F3");
            Assert.Equal("Spider_Poison", Sprite("Enemy").spriteName);
            host.Key("P");
            host.Key("F7");
            Assert.Equal("Monkey_Rock", Sprite("Monkey").spriteName);
            host.Key("F8");
            Assert.Equal("Princess_Shock", Sprite("Enemy").spriteName);
            host.Key("F10");
            Assert.Equal("Princess_Lose", Sprite("Enemy").spriteName);
            host.Key("F9");
            host.Wait(0.3f);
            // F9 starts a rotation of the enemy, which shows as a rotation that is no longer the
            // identity after 0.3 seconds.
            Assert.NotEqual(Quaternion.identity, Sprite("Enemy").transform.localRotation);
            host.Key("F11");
            host.Wait(0.6f);
            // F11 grows the enemy to 1.5 times its size within 0.6 seconds.
            Assert.Equal(1.5f, Sprite("Enemy").transform.localScale.x, 2);

            // DebugConsole.IsOpen is static, so the test reads it first, checks that F6 flips it,
            // and restores it for the tests that follow.
            bool consoleOpen = DebugConsole.IsOpen;
            host.Key("F6");
            Assert.Equal(!consoleOpen, DebugConsole.IsOpen);
            Assert.Equal("Princess_Wind", Sprite("Enemy").spriteName);
            DebugConsole.IsOpen = consoleOpen;

            // Each F5 adds one child under UI/Base. The first child is an ice panel placed with x
            // from 100 to 299 at scale 0.3.
            host.Key("F5");
            host.Key("F5");
            Transform baseUI = GameObject.Find("UI/Base").transform;
            Assert.Equal(2, baseUI.childCount);
            Transform ice = baseUI.GetChild(0);
            Assert.StartsWith("IcePanel", ice.name);
            Assert.InRange(ice.localPosition.x, 100f, 299f);
            Assert.Equal(0.3f, ice.localScale.x, 3);
        }

        [Fact]
        public void AnUnknownKeyNameIsSaidAndTheNextCommandRuns()
        {
            // Execute returns true even for a key name the scene has no move for, and the next
            // command still runs.
            Assert.True(host.Execute("key F4"));
            host.Execute("key F1");
            host.Wait(0.6f);
            Assert.Equal(FightGameDefine.MonkeyFightInPos, Sprite("Monkey").transform.localPosition.x, 1);
        }

        [Fact]
        public void OnGuiButtonsCallTheirMovesAndCloseQuits()
        {
            host.Click("In");
            host.Wait(0.6f);
            // In moves the monkey to x 700, and Play then brings it on to its fight position.
            Assert.Equal(700f, Sprite("Monkey").transform.localPosition.x, 1);
            host.Click("Play");
            host.Wait(0.6f);
            Assert.Equal(FightGameDefine.MonkeyFightInPos, Sprite("Monkey").transform.localPosition.x, 1);
            host.Click("ScratchL");
            Assert.Equal("Monkey_ScratchL", Sprite("Monkey").spriteName);
            host.Click("ThreeWind");
            Assert.Equal("Dragon_ThreeWind", Sprite("Enemy").spriteName);
            host.Click("EnemyGray");
            Assert.Equal(Color.gray, Sprite("Enemy").color);
            host.Click("EnemyNormal");
            // EnemyNormal restores both the normal sprite and the white colour after the gray.
            Assert.Equal(("Dragon_Normal", Color.white), (Sprite("Enemy").spriteName, Sprite("Enemy").color));
            host.Click("Win");
            Assert.Equal("Monkey_Win", Sprite("Monkey").spriteName);
            // Close is the only click in this test that asks the application to quit.
            Assert.False(Application.quitRequested);
            host.Click("Close");
            Assert.True(Application.quitRequested);
        }

        [Fact]
        public void FireAndTheBlowsPlayTheirEffectsUntilStopped()
        {
            FlashTool enemyFlash = Sprite("EnemyFlash").GetComponent<FlashTool>();
            FlashTool monkeyFlash = Sprite("MonkeyFlash").GetComponent<FlashTool>();
            Transform big1 = GameObject.Find("FireEffect/Big1").transform;
            host.Key("F12");
            host.Wait(0.5f);
            Assert.True(big1.localPosition.y > -150f);

            host.Click("Fight");
            // Fight alone does not play the enemy flash; Play does, and Wind plays the monkey's
            // flash.
            Assert.False(enemyFlash.IsPlay());
            host.Click("Play");
            Assert.True(enemyFlash.IsPlay());
            host.Click("Wind");
            Assert.True(monkeyFlash.IsPlay());
            host.Wait(0.6f);
            // The enemy flash stops by itself within 0.6 seconds.
            Assert.False(enemyFlash.IsPlay());

            host.Click("Stop");
            // After Stop, the fire's Big1 no longer moves and the monkey flash is off.
            float y = big1.localPosition.y;
            host.Wait(0.3f);
            Assert.Equal(y, big1.localPosition.y);
            Assert.False(monkeyFlash.IsPlay());
            host.Click("MonkeyHit");
            Assert.True(monkeyFlash.IsPlay());
            host.Wait(0.1f);
            // MonkeyHit's flash is still playing a tenth of a second later.
            Assert.True(monkeyFlash.IsPlay());
        }
    }
}
