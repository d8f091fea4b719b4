using UnityEngine;

namespace Example
{
    /// <summary>
    /// The fish game's network layer as its scene holds it: the main game with its top bar and the
    /// labels of the game info and the room's pushes, the two server time-outs, the player's fort
    /// with its shoot, blast and cheat buttons, and the global resource that holds them.
    /// </summary>
    public static class OK2Scene
    {
        public static void Build(string[] args)
        {
            GameObject root = Kit.Root("OK2");
            OK2_MainGame main = Kit.Add<OK2_MainGame>(Kit.Node("MainGame", root));
            main.TopBar = Kit.TopBar(root);
            GameObject info = Kit.Node("Info", root);
            main.m_lbRoom = Kit.Label("Room", info);
            main.m_lbPlayers = Kit.Label("Players", info);
            main.m_lbScripts = Kit.Label("Scripts", info);
            main.m_lbShoot = Kit.Label("Shoot", info);
            main.m_lbBullets = Kit.Label("Bullets", info);
            main.m_lbBlast = Kit.Label("Blast", info);
            main.m_lbBlasts = Kit.Label("Blasts", info);

            GameObject forts = Kit.Node("Forts", root);
            OK2_FortMgr fortMgr = Kit.Add<OK2_FortMgr>(forts);
            fortMgr.myFort = Kit.Add<OK2_FortCtrl>(Kit.Node("MyFort", forts));
            fortMgr.myFort.transform.localPosition = new Vector3(-284, -300, 0);
            Kit.Button("ShootBtn", fortMgr.myFort.gameObject, fortMgr.myFort, "Shoot");
            Kit.Button("BlastBtn", fortMgr.myFort.gameObject, fortMgr.myFort, "Blast");
            Kit.Button("CheatBtn", fortMgr.myFort.gameObject, fortMgr.myFort, "Cheat");

            OK2_GlobalResource global = Kit.Add<OK2_GlobalResource>(Kit.Node("GlobalResource", root));
            global.ServerShootTimeOut = Kit.Add<OK2_ServerTimeOut>(Kit.Node("ServerShootTimeOut", root));
            global.ServerBlastTimeOut = Kit.Add<OK2_ServerTimeOut>(Kit.Node("ServerBlastTimeOut", root));
            global.FortMgr = fortMgr;
            global.MainGame = main;
            Kit.Load(root);
        }
    }
}
