/*
 * Builds the AmazonStar scene. Two atlases are filled from the symbol and bonus animation tables,
 * and GameManager and GlobalResource are created with sound, bars and atlases. The main-game
 * wheels, sun effect, scatter suns, big win, transition and three bonus stages are then built,
 * each wired back to the manager or its stage. The manager receives its controls only at the end,
 * just before Kit.Load. Every tween from the Tween helper starts disabled, so nothing animates
 * until a control enables it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// AmazonStar as its scene holds it: the top bar and the slot bar, three wheels with the sun and
    /// wizard effect, the scatter suns, the big win, the transition's halves, and the Sun Temple's three
    /// stages (totems, gems, keys and gate; statues, key and gate; two statues, key and the reward's
    /// suns, gold flow and gold mountain) with their shared win label. The atlases hold the frames the
    /// animation tables name.
    /// </summary>
    public static class AmazonStarScene
    {
        public static void Build(string[] args)
        {
            GameObject root = Kit.Root("AmazonStar");
            // Each table entry expands to its frame names through Frames. The circle backgrounds
            // and WildBG are appended after them.
            UIAtlas symbolAtlas = Kit.Atlas("SymbolAtlas", Kit.Concat(Frames(AmazonStar_Define.SlotGame_SymbolAnime),
                new[] { "CircleFrog", "CircleMonkey", "CircleAlligator", "CircleLeopard", "CirclePython", "CircleEagle", "CircleWizard", "WildBG" }));
            // The bonus atlas also gets six BigSun_ frames for the reward's looping big sun.
            UIAtlas bounsAtlas = Kit.Atlas("BounsAtlas", Kit.Concat(Frames(AmazonStar_Define.BounsGame_SymbolAnime), Kit.Frames("BigSun_", 6),
                new[] { "TotemBroke", "Key", "SmallSun", "GoldMountain", "Background" }));

            AmazonStar_GameManager manager = Kit.Add<AmazonStar_GameManager>(Kit.Node("GameManager", root));
            AmazonStar_GlobalResource res = Kit.Add<AmazonStar_GlobalResource>(Kit.Node("GlobalResource", root));
            AmazonStar_SoundMgr sound = Kit.Add<AmazonStar_SoundMgr>(res.gameObject);
            Kit.Clips(sound);
            // These assignments come after Kit.Clips, so the one main and three bonus music clips
            // set here are what these fields hold. Each atlas is then handed over as a one-element
            // array.
            sound.m_bgmOfMainGame = new[] { Kit.Clip("BGM_Main") };
            sound.m_bgmOfBounsGame = new[] { Kit.Clip("BGM_Bouns01"), Kit.Clip("BGM_Bouns02"), Kit.Clip("BGM_Bouns03") };
            res.SoundManager = sound;
            res.m_atlasOfSymbol = new[] { symbolAtlas };
            res.m_atlasOfBounsGame = new[] { bounsAtlas };
            res.TopBar = Kit.TopBar(root);
            res.SlotBar = Kit.SlotBar(root, 1);
            manager.GlobalResource = res;

            // The main game: three wheels, each one cell, and the sun/wizard effect over them.
            GameObject main = Kit.Node("MainGame", root);
            AmazonStar_WheelsControl wheels = Kit.Add<AmazonStar_WheelsControl>(Kit.Node("Wheels", main));
            wheels.m_GameManager = manager;
            // The list has nine entries, 0 to 7 and then 0 again, so the first value also closes
            // it.
            wheels.m_listOfFakeWheel = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 0 };
            wheels.m_SymbolControls = new AmazonStar_SymbolControl[3];
            TweenColor[] tints = new TweenColor[3];
            for (int i = 0; i < 3; i++)
            {
                GameObject cellRoot = Kit.Node("Cell" + i, wheels.gameObject);
                // The cells sit at x = -200, 0 and 200 for i = 0, 1 and 2.
                cellRoot.transform.localPosition = new Vector3((i - 1) * 200f, 0f, 0f);
                UISprite circle = Kit.Sprite("Circle" + i, cellRoot, symbolAtlas, "", false);
                // The wheel sprite starts on FrogStop_05, and the circle behind it starts hidden
                // with an empty sprite name.
                AmazonStar_SymbolControl cell = Kit.Add<AmazonStar_SymbolControl>(Kit.Sprite("Wheel" + i, cellRoot, symbolAtlas, "FrogStop_05").gameObject);
                cell.go_RootObject = cellRoot;
                cell.wheelsControl = wheels;
                cell.m_spriteOfBG = circle;
                // Only the third wheel is marked last. m_iRunTimeBeforeStop is 2, 5 and 8 from
                // left to right.
                cell.isLastWheel = i == 2;
                cell.m_iRunTimeBeforeStop = 2 + 3 * i;
                // The animation is looked up, not added, so this line needs an
                // AmazonStar_UISpriteAnimation already on the wheel's object.
                cell.GetComponent<AmazonStar_UISpriteAnimation>().enabled = false;
                wheels.m_SymbolControls[i] = cell;
                // Each wheel gets a disabled 1 s tint toward mid grey. The array of all three
                // tints is then handed to the sun effect.
                tints[i] = Tween<TweenColor>(cell.gameObject, 1f);
                tints[i].to = new Color(0.5f, 0.5f, 0.5f, 1f);
            }
            GameObject sunRoot = Kit.Node("SunRoot", main);
            // The sun effect starts inactive on SunBig_00 under its own root, with the WildBG
            // sprite as its child. It shares the wheels control with the cells.
            AmazonStar_SunSymbolAnimeControl sun = Kit.Add<AmazonStar_SunSymbolAnimeControl>(Kit.Sprite("SunEffect", sunRoot, symbolAtlas, "SunBig_00", false).gameObject);
            sun.go_RootObject = sunRoot;
            sun.wheelsControl = wheels;
            sun.m_bgOfWild = Kit.Sprite("WildBG", sun.gameObject, symbolAtlas, "WildBG", false).gameObject;
            sun.m_WheelsTweenColor = tints;

            AmazonStar_ScatterWheelsControl scatter = Kit.Add<AmazonStar_ScatterWheelsControl>(Kit.Node("ScatterWheels", root));
            scatter.m_ScatterWheels = new TweenAlpha[3];
            for (int i = 0; i < 3; i++)
            {
                // The scatter suns start hidden. Each 0.5 s alpha tween is turned from the
                // helper's 0 to 1 into 1 to 0.
                TweenAlpha ta = Tween<TweenAlpha>(Kit.Sprite("Scatter" + i, scatter.gameObject, symbolAtlas, "SunStop_05", false).gameObject, 0.5f);
                ta.from = 1f;
                ta.to = 0f;
                scatter.m_ScatterWheels[i] = ta;
            }

            AmazonStar_BigWinControl bigWin = Kit.Add<AmazonStar_BigWinControl>(Kit.Node("BigWin", root));
            // The big win group is created inactive under the control and holds a title sprite and
            // the win label.
            bigWin.m_goBigWin = Kit.Node("BigWinGroup", bigWin.gameObject, false);
            Kit.Sprite("BigWinTitle", bigWin.m_goBigWin, bounsAtlas, "Background");
            bigWin.m_lbWin = Kit.Label("BigWinMoney", bigWin.m_goBigWin);

            // The transition: the halves slide in over the screen and out again.
            AmazonStar_TransformEffectControl transform = Kit.Add<AmazonStar_TransformEffectControl>(Kit.Node("Transform", root));
            transform.m_GameManager = manager;
            transform.m_GlobalResource = res;
            // delayTimeForIn is 0.5. The group starts inactive, and the mask collider on it starts
            // disabled.
            transform.delayTimeForIn = 0.5f;
            transform.m_Group = Kit.Node("TransformGroup", transform.gameObject, false);
            transform.m_colliderOfMask = Kit.Add<BoxCollider2D>(transform.m_Group);
            transform.m_colliderOfMask.enabled = false;
            // Both halves are nodes with a disabled 0.5 s position tween. Each carries one Bouns
            // and one Free sprite, both on the Background sprite.
            transform.m_tpUpPart = Tween<TweenPosition>(Kit.Node("UpPart", transform.m_Group), 0.5f);
            transform.m_BounsUpPart = Kit.Sprite("BounsUp", transform.m_tpUpPart.gameObject, bounsAtlas, "Background").gameObject;
            transform.m_FreeUpPart = Kit.Sprite("FreeUp", transform.m_tpUpPart.gameObject, bounsAtlas, "Background").gameObject;
            transform.m_tpDownPart = Tween<TweenPosition>(Kit.Node("DownPart", transform.m_Group), 0.5f);
            transform.m_BounsDownPart = Kit.Sprite("BounsDown", transform.m_tpDownPart.gameObject, bounsAtlas, "Background").gameObject;
            transform.m_FreeDownPart = Kit.Sprite("FreeDown", transform.m_tpDownPart.gameObject, bounsAtlas, "Background").gameObject;

            // The Sun Temple: its manager stays active; the stages sit in a group that fades.
            AmazonStar_BounsManager bouns = Kit.Add<AmazonStar_BounsManager>(Kit.Node("BounsManager", root));
            bouns.m_GameManager = manager;
            GameObject bounsGame = Kit.Node("BounsGame", root);
            // The group gets its own UIPanel and a disabled 0.5 s alpha tween whose to is set to
            // 0.
            Kit.Add<UIPanel>(bounsGame);
            TweenAlpha fade = Tween<TweenAlpha>(bounsGame, 0.5f);
            fade.to = 0f;
            // ThisWin carries a disabled alpha tween from 0 to 1 and a disabled position tween
            // toward (0, -300, 0). The one label object serves all three stages through the bonus
            // manager.
            UILabel thisWin = Kit.Label("ThisWin", bounsGame);
            Tween<TweenAlpha>(thisWin.gameObject, 0.5f);
            Tween<TweenPosition>(thisWin.gameObject, 0.5f).to = new Vector3(0f, -300f, 0f);
            bouns.m_gObjLabelOfThisWin = thisWin.gameObject;

            AmazonStar_Bouns01_GameControl stage1 = Stage<AmazonStar_Bouns01_GameControl>("Stage1", bounsGame, bouns);
            // Stage makes every stage's alpha tween run from 1, and the helper leaves to at 1.
            // Only the first stage's to becomes 0, so it alone fades from 1 to 0.
            stage1.GetComponent<TweenAlpha>().to = 0f;
            // Four totems, each pointing back to stage1 through the wire callback.
            stage1.m_bouns01_TotamControls = Symbols<AmazonStar_Bouns01_TotamControl>("Totem", 4, stage1, bounsAtlas, totem => totem.m_bouns01_GameControl = stage1);
            stage1.m_KeyObj = new GameObject[4];
            stage1.m_RubyObj = new GameObject[4];
            // Four keys and four gem textures, each with a disabled 0.5 s alpha tween from 0 to 1.
            // The arrays keep the objects, not the tweens.
            for (int i = 0; i < 4; i++)
            {
                stage1.m_KeyObj[i] = Tween<TweenAlpha>(Kit.Sprite("Sprite_Key" + i, stage1.gameObject, bounsAtlas, "Key").gameObject, 0.5f).gameObject;
                stage1.m_RubyObj[i] = Tween<TweenAlpha>(Kit.Texture("Gem" + i, stage1.gameObject).gameObject, 0.5f).gameObject;
            }
            // The gate's frame prefix comes from the bonus table entry at the int value of the
            // given AnimeList member.
            stage1.m_GateAnime = Gate("Gate1", stage1.gameObject, bounsAtlas, Define.AnimeList.GameOneAnime_GateOpen);

            AmazonStar_Bouns02_GameControl stage2 = Stage<AmazonStar_Bouns02_GameControl>("Stage2", bounsGame, bouns);
            // The callback runs after Symbols has added the UIButton, so GetComponent finds the
            // button each statue stores.
            stage2.m_bouns02_StatueControls = Symbols<AmazonStar_Bouns02_StatueControl>("Statue", 4, stage2, bounsAtlas, statue =>
            {
                statue.m_bouns02_GameControl = stage2;
                statue.m_Button = statue.GetComponent<UIButton>();
            });
            stage2.m_KeyObj = Tween<TweenAlpha>(Kit.Sprite("Key2", stage2.gameObject, bounsAtlas, "Key").gameObject, 0.5f).gameObject;
            stage2.m_GateAnime = Gate("Gate2", stage2.gameObject, bounsAtlas, Define.AnimeList.GameBouns02_OpenGate);

            AmazonStar_Bouns03_GameControl stage3 = Stage<AmazonStar_Bouns03_GameControl>("Stage3", bounsGame, bouns);
            stage3.m_bouns03_StatueControls = Symbols<AmazonStar_Bouns03_StatueControl>("BigStatue", 2, stage3, bounsAtlas, statue =>
            {
                statue.m_bouns03_GameControl = stage3;
                statue.m_Button = statue.GetComponent<UIButton>();
            });
            stage3.m_KeyObj = Tween<TweenAlpha>(Kit.Sprite("Key3", stage3.gameObject, bounsAtlas, "Key").gameObject, 0.5f).gameObject;
            AmazonStar_Bouns03_RewardEffectControl reward = Kit.Add<AmazonStar_Bouns03_RewardEffectControl>(Kit.Node("Reward", stage3.gameObject));
            reward.m_bouns03_GameControl = stage3;
            stage3.m_bouns03_RewardEffectControl = reward;
            reward.m_bigSun = Tween<TweenAlpha>(Kit.Sprite("BigSun", reward.gameObject, bounsAtlas, "BigSun_00").gameObject, 0.5f).gameObject;
            // The big sun loops through its six BigSun_ frames at 12 fps and also carries a
            // disabled alpha tween.
            Anime(reward.m_bigSun, "BigSun_", true);
            reward.m_smallSun = new GameObject[3];
            for (int i = 0; i < 3; i++)
                reward.m_smallSun[i] = Tween<TweenAlpha>(Kit.Sprite("SmallSun" + i, reward.gameObject, bounsAtlas, "SmallSun").gameObject, 0.5f).gameObject;
            reward.m_goldFlow = Kit.Sprite("GoldFlow", reward.gameObject, bounsAtlas, "GoldFlow_00").gameObject;
            // The gold flow plays once using the prefix of the bonus table's
            // BOUNES_ANIMINDEX_BG_3_DIAMOND entry, while its sprite starts on GoldFlow_00.
            Anime(reward.m_goldFlow, AmazonStar_Define.BounsGame_SymbolAnime[(int)AmazonStar_Define.BounsGame_AnimeIndex.BOUNES_ANIMINDEX_BG_3_DIAMOND].m_strOfAnimePrefix, false);
            // Over 1 s the mountain moves from y = -400 to y = -150, a rise of 250.
            TweenPosition mountain = Tween<TweenPosition>(Kit.Sprite("GoldMountain", reward.gameObject, bounsAtlas, "GoldMountain").gameObject, 1f);
            mountain.from = new Vector3(0f, -400f, 0f);
            mountain.to = new Vector3(0f, -150f, 0f);
            reward.m_goldMountain = mountain.gameObject;
            // Both arrays keep the same order, so in each one index 0 is stage1, index 1 is stage2
            // and index 2 is stage3.
            bouns.m_bounsLvControl = new AmazonStar_Bouns_GameControlTemplate[] { stage1, stage2, stage3 };
            bouns.m_gameObjectLevel = new[] { stage1.gameObject, stage2.gameObject, stage3.gameObject };

            // The manager gets its controls last, after each has been fully built and wired.
            manager.m_WheelsControl = wheels;
            manager.m_SunSymbolAnimeControl = sun;
            manager.m_TransformEffectControl = transform;
            manager.m_BounsManager = bouns;
            manager.m_BigWinControl = bigWin;
            manager.scatterWheelsControl = scatter;
            manager.m_goMainGame = main;
            manager.m_goBounsGame = bounsGame;
            Kit.Load(root);
        }

        /// <summary>Every frame name of an animation table.</summary>
        static string[] Frames(AmazonStar_AnimeInfo[] table)
        {
            // Null entries are skipped. An entry whose m_intOfMaxOfAnimeFrame is 5 asks Kit.Frames
            // for six names.
            List<string> names = new List<string>();
            foreach (AmazonStar_AnimeInfo anime in table)
                if (anime != null) names.AddRange(Kit.Frames(anime.m_strOfAnimePrefix, anime.m_intOfMaxOfAnimeFrame + 1));
            return names.ToArray();
        }

        /// <summary>A tween as the inspector leaves it: not playing, from 0 (white) to 1 (white).</summary>
        static T Tween<T>(GameObject go, float duration) where T : UITweener
        {
            // Added through Kit.Add and always left disabled. Only a TweenAlpha gets from 0 and to
            // 1; other tweens keep their component defaults, and callers often overwrite these
            // afterwards.
            T tween = Kit.Add<T>(go);
            tween.duration = duration;
            tween.enabled = false;
            if (tween is TweenAlpha ta) { ta.from = 0f; ta.to = 1f; }
            return tween;
        }

        static T Stage<T>(string name, GameObject parent, AmazonStar_BounsManager bouns) where T : AmazonStar_Bouns_GameControlTemplate
        {
            // Each stage is its own node with a UIPanel and a disabled alpha tween from 1, and it
            // holds the bonus manager.
            GameObject go = Kit.Node(name, parent);
            Kit.Add<UIPanel>(go);
            Tween<TweenAlpha>(go, 0.5f).from = 1f;
            T stage = Kit.Add<T>(go);
            stage.m_bounsManager = bouns;
            return stage;
        }

        /// <summary>The pickable symbols of a stage: each its sprite animation and the button whose
        /// click picks it; a statue also its idle pulse, once from white to gold.</summary>
        static T[] Symbols<T>(string name, int count, AmazonStar_Bouns_GameControlTemplate stage, UIAtlas atlas, System.Action<T> wire) where T : AmazonStar_Bouns_SymbolControlTemplate
        {
            T[] symbols = new T[count];
            for (int i = 0; i < count; i++)
            {
                // Sprites start with an empty sprite name. The animation runs at 12 fps but is
                // added disabled, and each symbol's ID is its index in the array, 0 to count - 1.
                GameObject go = Kit.Sprite(name + i, stage.gameObject, atlas, "").gameObject;
                AmazonStar_UISpriteAnimation anime = Kit.Add<AmazonStar_UISpriteAnimation>(go);
                anime.m_FPS = 12;
                anime.enabled = false;
                symbols[i] = Kit.Add<T>(go);
                symbols[i].m_bounsGameControl = stage;
                symbols[i].m_iID = i;
                symbols[i].m_spriteAnimeTool = anime;
                // A click calls OnSymbolClick on the symbol component by name, through an
                // EventDelegate.
                Kit.Add<UIButton>(go).onClick.Add(new EventDelegate(symbols[i], "OnSymbolClick"));
                // The pulse is set up only if the object already carries a TweenColor; this method
                // adds none.
                TweenColor pulse = go.GetComponent<TweenColor>();
                if (pulse != null)
                {
                    pulse.to = new Color(1f, 0.8f, 0.3f, 1f);
                    pulse.duration = 0.6f;
                    pulse.enabled = false;
                }
                // The callback runs last, after the button, animation, ID and stage have been set.
                wire(symbols[i]);
            }
            return symbols;
        }

        static AmazonStar_UISpriteAnimation Gate(string name, GameObject stage, UIAtlas atlas, Define.AnimeList gate)
        {
            // The gate starts on frame prefix + "00", plays once and is left disabled here.
            string prefix = AmazonStar_Define.BounsGame_SymbolAnime[(int)gate].m_strOfAnimePrefix;
            AmazonStar_UISpriteAnimation anime = Anime(Kit.Sprite(name, stage, atlas, prefix + "00").gameObject, prefix, false);
            anime.enabled = false;
            return anime;
        }

        static AmazonStar_UISpriteAnimation Anime(GameObject go, string prefix, bool loop)
        {
            // Runs at 12 fps with the given prefix and loop flag. Unlike Gate, it leaves the
            // component enabled.
            AmazonStar_UISpriteAnimation anime = Kit.Add<AmazonStar_UISpriteAnimation>(go);
            anime.m_Prefix = prefix;
            anime.m_Loop = loop;
            anime.m_FPS = 12;
            return anime;
        }
    }
}
