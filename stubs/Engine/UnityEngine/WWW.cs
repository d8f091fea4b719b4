// Plain stand-in for the Unity engine: WWW downloads over HTTP or reads a file:// URL for real, on a
// thread of its own, and AssetBundle holds a bundle's file.
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>A download; a coroutine that yields it goes on when it is done.</summary>
    public class WWW : IWaitable
    {
        static readonly HttpClient s_http = new HttpClient();
        readonly string m_url;
        volatile bool m_done;
        volatile float m_progress;
        volatile int m_bytesDownloaded;
        byte[] m_bytes = new byte[0];
        string m_error;
        AssetBundle m_bundle;

        public WWW(string url)
        {
            m_url = url;
            Task.Run(Download);
        }

        bool IWaitable.IsDone { get { return m_done; } }
        public float progress { get { return m_progress; } }
        public int bytesDownloaded { get { return m_bytesDownloaded; } }
        /// <summary>Null unless the download failed (an HTTP status other than 2xx, or no such file).</summary>
        public string error { get { return m_done ? m_error : null; } }
        public byte[] bytes { get { return m_bytes; } }
        /// <summary>The downloaded file as a bundle.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (m_bundle == null && m_done && m_error == null) m_bundle = new AssetBundle(m_bytes);
                return m_bundle;
            }
        }

        async Task Download()
        {
            try
            {
                if (m_url.StartsWith("file://"))
                {
                    using (Stream file = File.OpenRead(m_url.Substring("file://".Length))) Read(file, file.Length);
                    return;
                }
                using (HttpResponseMessage response = await s_http.GetAsync(m_url, HttpCompletionOption.ResponseHeadersRead))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        return;
                    }
                    using (Stream body = await response.Content.ReadAsStreamAsync()) Read(body, response.Content.Headers.ContentLength ?? -1);
                }
            }
            catch (Exception ex) { m_error = ex.Message; }
            finally { m_done = true; }
        }

        void Read(Stream input, long length)
        {
            MemoryStream output = new MemoryStream();
            byte[] buffer = new byte[16384];
            int n;
            while ((n = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, n);
                m_bytesDownloaded = (int)output.Length;
                if (length > 0) m_progress = (float)output.Length / length;
            }
            m_bytes = output.ToArray();
            m_progress = 1f;
        }
    }

    /// <summary>A bundle: it holds its file, read as a zip whose entries are its assets, in the forms
    /// Resources reads (text, .prefab, images, sounds).</summary>
    public class AssetBundle : Object
    {
        readonly byte[] m_bytes;

        internal AssetBundle(byte[] bytes) { m_bytes = bytes; }

        /// <summary>Null if there is no such file.</summary>
        public static AssetBundle CreateFromFile(string path)
        {
            if (!File.Exists(path)) { Debug.LogError("Couldn't open file " + path); return null; }
            return new AssetBundle(File.ReadAllBytes(path)) { name = Path.GetFileNameWithoutExtension(path) };
        }

        /// <summary>The asset of that name and type; null if the bundle has none.</summary>
        public Object Load(string name, Type type)
        {
            using (ZipArchive zip = new ZipArchive(new MemoryStream(m_bytes)))
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    if (Path.GetFileNameWithoutExtension(entry.Name) != name) continue;
                    MemoryStream data = new MemoryStream();
                    using (Stream s = entry.Open()) s.CopyTo(data);
                    Object asset = Resources.FromFile(entry.Name, data.ToArray());
                    if (asset != null && type.IsInstanceOfType(asset)) return asset;
                }
            return null;
        }

        public void Unload(bool unloadAllLoadedObjects) { m_bDestroyed = true; }
    }
}
