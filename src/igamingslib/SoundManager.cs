using System.Collections.Generic;
using UnityEngine;

namespace igamingslib
{
    /// <summary>
    /// The platform's audio: a sound channel and a music channel, each with its volume. The clips are
    /// blank placeholders, so it keeps what plays: the music now and the sounds played.
    /// </summary>
    public class SoundManager
    {
        static readonly SoundManager m_Instance = new SoundManager();
        public static SoundManager Instance() { return m_Instance; }

        float m_fSoundVolume = 1f;
        float m_fMusicVolume = 1f;

        /// <summary>The music playing, or null.</summary>
        public AudioClip Music { get; private set; }
        /// <summary>Every sound played, with the volume it played at, last at the end.</summary>
        public readonly List<KeyValuePair<string, float>> Played = new List<KeyValuePair<string, float>>();

        public void PlaySound(AudioClip clip) { PlaySound(clip, 1f); }
        public void PlaySound(AudioClip clip, float volume) {
            if (clip != null)
                Played.Add(new KeyValuePair<string, float>(clip.name, volume * m_fSoundVolume));
        }
        /// <summary>Stops the sounds; with bMusicToo the music as well.</summary>
        public void StopSound(bool bMusicToo) { if (bMusicToo) Music = null; }

        public void PlayMusic(AudioClip clip) { Music = clip; }
        public void RemoveMusic() { Music = null; }

        public void SetSoundVolume(float volume) { m_fSoundVolume = Mathf.Clamp01(volume); }
        public void SetMusicVolume(float volume) { m_fMusicVolume = Mathf.Clamp01(volume); }
        public float GetMusicVolume() { return m_fMusicVolume; }
    }
}
