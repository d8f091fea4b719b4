using System;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The lobby as far as its downloader goes: the lobby's start with its progress label and update
    /// button, a downloader for the game scene's bundle (and its resources zip, with the resources
    /// loader), and one for the APK update. Arguments: the game scene to download, and "resources" to
    /// fetch its resources zip first.
    /// </summary>
    public static class LobbyScene
    {
        public static void Build(string[] args)
        {
            GameObject root = Kit.Root("Lobby");
            LobbyMain main = Kit.Node<LobbyMain>("LobbyMain", root);
            main.m_sceneDownloader = Kit.Node<LobbyDownloader>("SceneDownloader", root);
            main.m_sceneDownloader.m_isDownloadResource = Array.IndexOf(args, "resources") > 0;
            main.m_apkDownloader = Kit.Node<LobbyDownloader>("ApkDownloader", root);
            Kit.Node<iG_ResABLoad>("ResABLoad", root);
            main.m_lbProgress = Kit.Label("Progress", root);
            main.m_sSceneName = args.Length > 0 ? args[0] : "";
            main.m_sApkFile = "Lobby.apk";
            main.m_sApkVersion = "1.0.1";
            main.m_sProductName = "Lobby";
            Kit.Button("UpdateBtn", root, main, "onBtnUpdateClick");
            Kit.Load(root);
        }
    }
}
