/*
 * Builds a demo scene for shared effects: a shake, a frame animation, a paged info panel, a flash
 * and a fire. For each effect it creates the component, sets its fields, and adds buttons that
 * call it either through a lambda or by a method name given as a string. Kit.Load(root) runs last,
 * once everything is wired.
 */
using System.Collections.Generic;
using BRILALIN;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The shared utilities as a scene holds them: a shaking panel, an animated sprite, an info panel
    /// with three pages, a flash and a fire effect, each with the buttons that drive it.
    /// </summary>
    public static class UtilitiesScene
    {
        public static void Build(string[] args)
        {
            GameObject root = Kit.Root("Utilities");
            Kit.Add<Camera>(Kit.Node("Camera", root)).gameObject.AddComponent<iG_CameraAspect>();
            Kit.Add<iG_ScreenSleepCtrl>(Kit.Node("ScreenSleep", root));

            GameObject shaker = Kit.Node("Shaker", root);
            iG_ShakeEffect shake = Kit.Add<iG_ShakeEffect>(shaker);
            Kit.Label("Title", shaker, "Utilities");
            // The lambdas capture the components built in this method, so each button acts on the
            // instance created here.
            Kit.Button("ShakeBtn", root, () => shake.doShake(8, 10, false, null, 0.9f));

            // The runner's first sprite "Run_00" and the animation's m_Prefix share the "Run_"
            // prefix used to make the atlas frames.
            UIAtlas runAtlas = Kit.Atlas("RunAtlas", Kit.Frames("Run_", 8));
            UISprite runner = Kit.Sprite("Runner", root, runAtlas, "Run_00");
            iG_UISpriteAnimation anim = Kit.Add<iG_UISpriteAnimation>(runner.gameObject);
            anim.m_Prefix = "Run_";
            anim.m_FPS = 10;
            // Run once resets the animation to its start before a non-looping play, so a second
            // press replays from the first frame. The loop button plays without a reset.
            Kit.Button("RunOnceBtn", root, () => { anim.ResetToBeginning(); anim.Play(false, null); });
            Kit.Button("RunLoopBtn", root, () => anim.Play(true, null));

            GameObject infoPanel = Kit.Node("InfoPanel", root, false);
            List<GameObject> pages = new List<GameObject>();
            // Pages Page1 to Page3 enter m_vecGoPage in order, so index 0 is the first page.
            for (int i = 1; i <= 3; i++)
            {
                GameObject page = Kit.Node("Page" + i, infoPanel);
                Kit.Label("Text", page, "Info page " + i);
                pages.Add(page);
            }
            iG_ShowInfoHnd info = Kit.Add<iG_ShowInfoHnd>(Kit.Node("Info", root));
            info.m_goInfo = infoPanel;
            info.m_vecGoPage = pages;
            Kit.Button("InfoBtn", root, info, "show");
            Kit.Button("ReturnBtn", infoPanel, info, "onReturnClick");
            Kit.Button("PrePageBtn", infoPanel, info, "onPrePage");
            Kit.Button("NextPageBtn", infoPanel, info, "onNextPage");

            UIAtlas fxAtlas = Kit.Atlas("FxAtlas", "flash", "fire");
            UISprite flashSprite = Kit.Sprite("Flash", root, fxAtlas, "flash");
            FlashTool flash = Kit.Add<FlashTool>(flashSprite.gameObject);
            flash.m_Curve = Kit.Curve(0f, 0f, 0.25f, 1f, 0.5f, 0f, 0.51f, -1f);
            Kit.Button("FlashBtn", root, flash, "Play");
            Kit.Button("FlashStopBtn", root, flash, "Stop");

            GameObject fire = Kit.Node("Fire", root);
            for (int i = 1; i <= 2; i++) Kit.Sprite("Big" + i, fire, fxAtlas, "fire");
            FireScript fireScript = Kit.Add<FireScript>(fire);
            // Big_Curve gets two curves, the same count as the Big1 and Big2 sprites created
            // above.
            fireScript.Big_Curve = new[] { Kit.Curve(0f, 0.02f, 1f, 1f, 1.01f, -1f), Kit.Curve(0f, 0.02f, 0.8f, 1f, 0.81f, -1f) };
            Kit.Button("FireBtn", root, fireScript, "Play");
            Kit.Button("FireStopBtn", root, fireScript, "Stop");

            Kit.Load(root);
        }
    }
}
