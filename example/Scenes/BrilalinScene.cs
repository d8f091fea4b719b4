/*
 * Builds the fight scene. It puts FightGameDefine on its own node and makes one atlas of fight
 * frames. FightGameFlow goes on FightScript with the monkey, enemy, fire and two flashes,
 * FightResourceManager goes on the UI node, and CheatKey is added, followed by Kit.Load.
 */
using System.Collections.Generic;
using BRILALIN;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The fight scene's tools: FightScript with the monkey, the enemy, the fire and the two hit
    /// flashes; the UI base the ice panel goes under; and the CheatKey panel (F keys, D/S/T/P and its
    /// OnGUI buttons, clicked by label).
    /// </summary>
    public static class BrilalinScene
    {
        public static void Build(string[] args)
        {
            GameObject root = Kit.Root("BRILALIN");
            Kit.Add<FightGameDefine>(Kit.Node("FightGameDefine", root));
            // The fighters' frames, "<fighter>_<move>", as FightGameFlow names them.
            List<string> frames = new List<string> { "fire", "flash", "Spider_Poison" };
            foreach (string move in new[] { "Normal", "Stick", "StickMore", "Rock", "ScratchR", "ScratchL", "Hit", "Lose", "Win", "Mad", "MadRewind" })
                frames.Add("Monkey_" + move);
            // Every member name of State_OpenGameObject.ObjectName gets seven moves, so the atlas
            // holds 3 + 11 + 7 × (number of members) names.
            foreach (string enemy in System.Enum.GetNames(typeof(State_OpenGameObject.ObjectName)))
                foreach (string move in new[] { "Normal", "Shock", "Wind", "ThreeWind", "Ice", "Hit", "Lose" })
                    frames.Add(enemy + "_" + move);
            UIAtlas atlas = Kit.Atlas("FightAtlas", frames.ToArray());

            GameObject fight = Kit.Node("FightScript", root);
            FightGameFlow flow = Kit.Add<FightGameFlow>(fight);
            flow.m_Monkey = Kit.Sprite("Monkey", fight, atlas, "Monkey_Normal");
            // The monkey starts at x = 700 and the enemy at x = -700.
            flow.m_Monkey.transform.localPosition = new Vector3(700, 0, 0);
            flow.m_Enemy = Kit.Sprite("Enemy", fight, atlas, "Dragon_Normal");
            flow.m_Enemy.transform.localPosition = new Vector3(-700, 0, 0);
            // The enemy's spin is a looping rotation to 360 degrees around z, added disabled.
            flow.m_EnemyRotate = Kit.Add<TweenRotation>(flow.m_Enemy.gameObject);
            flow.m_EnemyRotate.to = new Vector3(0, 0, 360);
            flow.m_EnemyRotate.style = UITweener.Style.Loop;
            flow.m_EnemyRotate.enabled = false;

            GameObject fire = Kit.Node("FireEffect", fight);
            // Three Big sprites share the fire sprite, and FireScript gets one curve for each, in
            // the same order.
            for (int i = 1; i <= 3; i++) Kit.Sprite("Big" + i, fire, atlas, "fire");
            flow.m_Fire = Kit.Add<FireScript>(fire);
            flow.m_Fire.Big_Curve = new[] { Kit.Curve(0f, 0.02f, 1f, 1f, 1.01f, -1f), Kit.Curve(0f, 0.02f, 0.8f, 1f, 0.81f, -1f), Kit.Curve(0f, 0.02f, 1.2f, 1f, 1.21f, -1f) };

            // Both flashes receive the same AnimationCurve instance, so a change to that curve
            // affects both.
            AnimationCurve blink = Kit.Curve(0f, 0f, 0.1f, 1f, 0.2f, 0f, 0.21f, -1f);
            flow.m_MonkeyFlash = Kit.Add<FlashTool>(Kit.Sprite("MonkeyFlash", fight, atlas, "flash").gameObject);
            flow.m_MonkeyFlash.m_Curve = blink;
            flow.m_EnemyFlash = Kit.Add<FlashTool>(Kit.Sprite("EnemyFlash", fight, atlas, "flash").gameObject);
            flow.m_EnemyFlash.m_Curve = blink;

            GameObject ui = Kit.Node("UI", root);
            FightResourceManager resources = Kit.Add<FightResourceManager>(ui);
            // The UI objects list holds one inactive Base node.
            resources.m_UIObjects = new List<GameObject> { Kit.Node("Base", ui, false) };

            Kit.Add<CheatKey>(Kit.Node("CheatKey", root));
            Kit.Load(root);
        }
    }
}
