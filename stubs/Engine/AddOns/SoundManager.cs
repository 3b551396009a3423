// Stand-in for the DigitalRuby sound manager add-on: one-shot sounds and looping music on the
// engine stand-in's AudioSource, with a music volume and a stop for every looping sound.
using System.Collections.Generic;
using UnityEngine;

namespace DigitalRuby.SoundManagerNamespace
{
    public static class SoundManager
    {
        static readonly List<AudioSource> s_music = new List<AudioSource>();
        static float s_musicVolume = 1f;

        public static float MusicVolume
        {
            get { return s_musicVolume; }
            set
            {
                s_musicVolume = value;
                foreach (AudioSource source in s_music)
                    if (source)
                        source.volume = value;
            }
        }

        public static void StopAllLoopingSounds()
        {
            foreach (AudioSource source in s_music)
                if (source)
                    source.Stop();
            s_music.Clear();
        }

        /// <summary>One piece of music at a time: the one playing before stops.</summary>
        internal static void PlayMusic(AudioSource source, float volumeScale)
        {
            StopAllLoopingSounds();
            source.loop = true;
            source.volume = volumeScale * s_musicVolume;
            source.Play();
            s_music.Add(source);
        }
    }

    public static class SoundManagerExtensions
    {
        public static void PlayOneShotSoundManaged(this AudioSource source, AudioClip clip)
        {
            source.PlayOneShot(clip);
        }

        /// <summary>No fade here: the music starts at once.</summary>
        public static void PlayLoopingMusicManaged(this AudioSource source, float volumeScale, float fadeSeconds, bool persist)
        {
            SoundManager.PlayMusic(source, volumeScale);
        }
    }
}
