/*
 * Checks the lobby's asset downloader end to end against FileServer, an HttpListener on a free
 * loopback port whose files each test publishes. The constructor points the app's data folder at a
 * fresh temp directory and the downloader's config at that port, and Dispose undoes both, so every
 * test starts with an empty cache. Publish lays a file out as split, reversed parts plus a
 * compressed XML list of CRCs. DownloadScene builds the lobby and samples the progress until the
 * label reports the scene finished. The asserts then compare the requests the server logged, the
 * progress samples and the files left in the cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Example;
using igamingslib;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
    /// <summary>The lobby downloader against a file server in the test process, whose files the tests make.</summary>
    public class LobbyTests : SceneTest
    {
        const string Scene = "FaFaFa_Main";
        /// <summary>
        /// Bundles live under a folder named after the library's version constant, so the paths
        /// published here match what the downloader asks for.
        /// </summary>
        static readonly string Dir = "/assetbundle/" + igamingslib.Version.MB_VERSION;
        readonly FileServer web = new FileServer();
        /// <summary>
        /// A unique folder per test instance keeps the caches of different tests apart; Dispose
        /// deletes it.
        /// </summary>
        readonly string data = Path.Combine(Path.GetTempPath(), "lobby-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Seeded, so Bytes gives the same content on every run.
        /// </summary>
        readonly System.Random random = new System.Random(5);

        /// <summary>Serves a folder's files from memory; answers queued for a path come first (null: 404).</summary>
        sealed class FileServer : IDisposable
        {
            readonly HttpListener m_listener = new HttpListener();
            public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
            public readonly Dictionary<string, Queue<byte[]>> First = new Dictionary<string, Queue<byte[]>>();
            public readonly List<string> Requests = new List<string>();
            public readonly int Port;

            public FileServer()
            {
                // Binding to port 0 lets the OS pick a free port, which is handed to the
                // HttpListener once the probe stops.
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                m_listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
                m_listener.Start();
                // Requests are served on a thread-pool task while the test thread drives the
                // scene.
                Task.Run(Serve);
            }

            async Task Serve()
            {
                while (true)
                {
                    HttpListenerContext ctx;
                    // GetContextAsync throws once Dispose closes the listener, and that ends the
                    // loop.
                    try { ctx = await m_listener.GetContextAsync(); } catch (Exception) { return; }
                    byte[] body;
                    // The lock keeps the request log and the answer tables consistent with Count,
                    // which reads them from the test thread.
                    lock (this)
                    {
                        string path = ctx.Request.Url.AbsolutePath;
                        Requests.Add(path);
                        // A queued answer for the path wins over the published file; a null
                        // answer, or a path never published, gives 404.
                        body = First.TryGetValue(path, out Queue<byte[]> q) && q.Count > 0 ? q.Dequeue() : Files.GetValueOrDefault(path);
                    }
                    if (body == null) ctx.Response.StatusCode = 404;
                    else ctx.Response.OutputStream.Write(body);
                    ctx.Response.Close();
                }
            }

            public int Count(string path) { lock (this) return Requests.Count(r => r == path); }
            public void Dispose() { m_listener.Close(); }
        }

        public LobbyTests()
        {
            // Cached downloads land under the temp folder, so Dispose can remove them.
            Application.dataFolder = data;
            GameConfig_IG.instance.m_iAssetbundlePort = web.Port;
            GameConfig_IG.instance.m_bUseAssetbundle = true;
            StartServer();
        }

        public override void Dispose()
        {
            // The base teardown runs first, then the web server stops, and the temp folder is
            // deleted only if something was written to it.
            base.Dispose();
            web.Dispose();
            Application.dataFolder = null;
            if (Directory.Exists(data)) Directory.Delete(data, true);
        }

        byte[] Bytes(int count)
        {
            byte[] b = new byte[count];
            random.NextBytes(b);
            return b;
        }

        /// <summary>Puts a file on the server as its publisher does: split in parts, each byte-reversed, under
        /// dir/name/, and the list of parts with their CRCs (UTF-16 XML, LZF) at dir/listName.</summary>
        List<string> Publish(string dir, string name, string listName, byte[] file, int partSize)
        {
            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\"?><IGGameConfig><" + name + " crc=\"" + Crc32.CountCrc(file) + "\">");
            List<string> parts = new List<string>();
            // One part per partSize bytes, with the last one shorter: 2500 bytes in parts of 1000
            // give parts 0 and 1 of 1000 bytes and part 2 of 500.
            for (int i = 0; i * partSize < file.Length; i++)
            {
                // Each part is reversed before it is stored, and its CRC is taken over the
                // reversed bytes as served, while the root's crc covers the whole original file.
                byte[] part = file.Skip(i * partSize).Take(partSize).Reverse().ToArray();
                parts.Add(dir + "/" + name + "/" + name + ".part" + i);
                web.Files[parts[i]] = part;
                xml.Append("<SplitFile file=\"" + name + ".part" + i + "\" crc=\"" + Crc32.CountCrc(part) + "\" />");
            }
            // The list goes out LZF-compressed under dir/listName, which the tests pass as
            // name_version.bin, or Lobby/apk_version.bin for the update.
            web.Files[dir + "/" + listName] = CLZF2.Compress(IG_StringConvert.GetBytes(xml + "</" + name + "></IGGameConfig>"));
            return parts;
        }

        static byte[] Zip(string entry, byte[] content)
        {
            MemoryStream ms = new MemoryStream();
            // Disposing the archive writes the zip's directory into ms; ToArray still works after
            // the archive has closed the stream.
            using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create))
            using (Stream s = zip.CreateEntry(entry).Open()) s.Write(content);
            return ms.ToArray();
        }

        static string Cached(string scene, string file) { return Path.Combine(Application.dataPath, "Downloads", scene, file); }

        List<float> DownloadScene(params string[] args)
        {
            LobbyScene.Build(args);
            LobbyDownloader downloader = Find<LobbyDownloader>("SceneDownloader");
            List<float> seen = new List<float>();
            // Every poll records GetProcess, so the returned list is the progress as seen over the
            // whole download.
            WaitFor(() => { seen.Add(downloader.GetProcess()); return host.Text("Progress") == Scene + " 100% finished"; }, 60f, "the download");
            return seen;
        }

        [Fact]
        public void ASceneBundleIsDownloadedInPartsCheckedCombinedCachedAndLoaded()
        {
            byte[] bundle = Bytes(2500);
            List<string> parts = Publish(Dir, Scene, Scene + "_version.bin", bundle, 1000);

            List<float> seen = DownloadScene(Scene);

            // Only the list and then the parts, in order, are requested.
            Assert.Equal(new[] { Dir + "/" + Scene + "_version.bin" }.Concat(parts), web.Requests);
            // Progress never drops by more than a rounding slack of 1e-6, passes through some
            // value strictly between 0 and 1, and ends at exactly 1.
            Assert.All(seen.Zip(seen.Skip(1)), p => Assert.True(p.Second >= p.First - 1e-6f));
            Assert.Contains(seen, p => p > 0f && p < 1f);
            Assert.Equal(1f, seen.Last());
            // The cached bundle equals the original bytes, so the reversed parts were reversed
            // back and joined in order, and no part file is left in the cache.
            Assert.Equal(bundle, File.ReadAllBytes(Cached(Scene, Scene + ".unity3d")));
            Assert.True(File.Exists(Cached(Scene, Scene + "_info.bin")));
            Assert.False(File.Exists(Cached(Scene, Scene + ".part0")));
            Assert.True(LobbyDownloader.m_bundle);
        }

        [Fact]
        public void ASecondStartLoadsTheBundleFromTheCacheWithoutDownloadingAndStaysAtTheEnd()
        {
            Publish(Dir, Scene, Scene + "_version.bin", Bytes(2500), 1000);
            DownloadScene(Scene);
            // Kept to check that the first load is gone once the cache is used again.
            AssetBundle first = LobbyDownloader.m_bundle;
            UnityEngine.Object.DestroyImmediate(GameObject.Find("Lobby"));
            web.Requests.Clear();

            DownloadScene(Scene);
            // Half a second more shows that the progress stays at the end and no new download
            // starts.
            host.Wait(0.5f);

            Assert.Equal(new[] { Dir + "/" + Scene + "_version.bin" }, web.Requests);
            Assert.Equal(Scene + " 100% finished", host.Text("Progress"));
            Assert.True(LobbyDownloader.m_bundle);
            // The first bundle tests false while a newly loaded bundle exists.
            Assert.False(first);
        }

        [Fact]
        public void TheResourcesZipIsUnpackedAndHandedToTheResourcesLoaderBeforeTheBundle()
        {
            // A zip holding a zip: the outer entry is the resources bundle, whose own entry
            // Coin.txt carries the text checked later.
            byte[] resources = Zip(Scene + "_Resources.unity3d", Zip("Coin.txt", Encoding.UTF8.GetBytes("gold coin")));
            // Parts of 100 bytes make the resources list span several parts.
            List<string> zipParts = Publish(Dir, Scene + "_Resources", Scene + "_Resources_version.bin", resources, 100);
            List<string> parts = Publish(Dir, Scene, Scene + "_version.bin", Bytes(1500), 1000);

            List<float> seen = DownloadScene(Scene, "resources");

            // The resources are fetched in full before the bundle's list is requested.
            Assert.Equal(new[] { Dir + "/" + Scene + "_Resources_version.bin" }.Concat(zipParts)
                .Concat(new[] { Dir + "/" + Scene + "_version.bin" }).Concat(parts), web.Requests);
            // At least one sample lies at or above 0.5 and below 1.
            Assert.Contains(seen, p => p >= 0.5f && p < 1f);
            Assert.True(File.Exists(Path.Combine(Application.dataPath, "FaFaFa", "AssetBundle", Scene + "_Resources.unity3d")));
            TextAsset coin = iG_ResABLoad.Instance.ResourcesLoad<TextAsset>("FaFaFa", "Textures/Coin");
            Assert.Equal("gold coin", coin.text);

            // With the zip cached (its unpacked copy gone) and a new bundle, the progress only rises and
            // the cached zip is unpacked again.
            Publish(Dir, Scene, Scene + "_version.bin", Bytes(1500), 1000);
            Directory.Delete(Path.Combine(Application.dataPath, "FaFaFa"), true);
            UnityEngine.Object.DestroyImmediate(GameObject.Find("Lobby"));
            seen = DownloadScene(Scene, "resources");
            Assert.All(seen.Zip(seen.Skip(1)), p => Assert.True(p.Second >= p.First - 1e-6f));
            Assert.Equal("gold coin", iG_ResABLoad.Instance.ResourcesLoad<TextAsset>("FaFaFa", "Textures/Coin").text);
        }

        [Fact]
        public void ABundleWhoseCombinedCrcFailsIsDownloadedAgain()
        {
            byte[] bundle = Bytes(2000);
            List<string> parts = Publish(Dir, Scene, Scene + "_version.bin", bundle, 1000);
            string list = Dir + "/" + Scene + "_version.bin";
            string xml = IG_StringConvert.GetString(CLZF2.Decompress(web.Files[list]));
            // Replaces the whole-file CRC in the list with 1, so every combine fails while each
            // part's own CRC still checks.
            web.Files[list] = CLZF2.Compress(IG_StringConvert.GetBytes(xml.Replace("crc=\"" + Crc32.CountCrc(bundle) + "\"", "crc=\"1\"")));

            LobbyScene.Build(new[] { Scene });
            // A second request for part 1 shows the download started over, and the progress never
            // reports finished.
            WaitFor(() => web.Count(parts[1]) >= 2, 60f, "the parts fetched again");

            Assert.DoesNotContain("finished", host.Text("Progress"));
        }

        [Fact]
        public void AnApkUpdateIsDownloadedAndCombined()
        {
            byte[] apk = Bytes(3000);
            List<string> parts = Publish("/assetbundle/1.0.1", "Lobby", "Lobby/apk_version.bin", apk, 1200);
            LobbyScene.Build(new string[0]);
            // Without the click nothing is fetched, even after half a second.
            host.Wait(0.5f);
            Assert.Empty(web.Requests);

            host.Click("UpdateBtn");
            WaitFor(() => host.Text("Progress") == "Lobby.apk 100% finished", 60f, "the update");

            Assert.Equal(new[] { "/assetbundle/1.0.1/Lobby/apk_version.bin" }.Concat(parts), web.Requests);
            // The update is combined into Lobby_Update.apk under persistentDataPath rather than
            // the Downloads cache.
            Assert.Equal(apk, File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "Lobby_Update.apk")));
        }

        [Fact]
        public void APartWithAWrongCrcIsFetchedAgainAndAnHttpErrorRetriesWhileConnected()
        {
            byte[] bundle = Bytes(2000);
            List<string> parts = Publish(Dir, Scene, Scene + "_version.bin", bundle, 1000);
            // The list answers 404 twice before the published copy is served; part 1 first sends
            // 1000 random bytes with the wrong CRC, then a 404.
            web.First[Dir + "/" + Scene + "_version.bin"] = new Queue<byte[]>(new byte[][] { null, null });
            web.First[parts[1]] = new Queue<byte[]>(new[] { Bytes(1000), null });

            DownloadScene(Scene);

            // That makes three requests each for the list and part 1, while part 0 passes at once,
            // and the combined file is still correct.
            Assert.Equal(3, web.Count(Dir + "/" + Scene + "_version.bin"));
            Assert.Equal(1, web.Count(parts[0]));
            Assert.Equal(3, web.Count(parts[1]));
            Assert.Equal(bundle, File.ReadAllBytes(Cached(Scene, Scene + ".unity3d")));
        }

        [Fact]
        public void AnHttpErrorStopsTheDownloadForGoodOnceDisconnected()
        {
            string list = Dir + "/" + Scene + "_version.bin";
            // With reconnect off, the drop below leaves the client disconnected for good.
            ClientNetwork.Instance.m_bEnableReconnect = false;
            LobbyScene.Build(new[] { Scene });
            // No list is published yet, so every request gets 404 and the downloader keeps
            // retrying while connected.
            WaitFor(() => web.Count(list) >= 2, 60f, "the retries");

            server.Drop("player1");
            WaitFor(() => ClientNetwork.Instance.m_userClient.IsDisconnected(), 60f, "the drop");
            // Once disconnected, the count is taken and the list is published; two more seconds
            // bring no new request, and the progress stays at 0%.
            host.Wait(4f);
            int asked = web.Count(list);
            Publish(Dir, Scene, Scene + "_version.bin", Bytes(100), 100);
            host.Wait(2f);

            Assert.Equal(asked, web.Count(list));
            Assert.Equal(Scene + " 0%", host.Text("Progress"));
        }
    }
}
