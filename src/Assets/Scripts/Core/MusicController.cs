#region

using System.Collections.Generic;
using Assets.Scripts.Core.Interfaces;
using Assets.Scripts.Core.InternalControllers;
using UnityEngine;

#endregion

namespace Assets.Scripts.Core
{
    /// <summary>
    /// Persistent background-music singleton that plays a random clip on startup and stores its
    /// volume.
    /// </summary>
    [RequireComponent(typeof (AudioSource))]
    public class MusicController : MonoBehaviour, IAudioSource
    {
        /// <summary>
        /// inner audiocpource
        /// </summary>
        private AudioSource _audioSourceMusic;
        /// <summary>
        /// audio clips for background music
        /// </summary>
        public List<MusicClips> musicClips;

        /// <summary>
        /// Singleton initiates
        /// </summary>
        public static MusicController Initiates = null;

        private void Awake()
        {
            if (Initiates == null)
            {
                Initiates = this;
            }
            else if (!Initiates.Equals(this))
            {
                // Returns early so a duplicate never replaces the clip or restarts playback.
                Destroy(gameObject);
                return;
            }
            // Passing a component keeps its whole GameObject across scene loads.
            DontDestroyOnLoad(Initiates);
            init();
        }

        /// <summary>
        /// private initiates method for eject _audioSourceMusic
        /// </summary>
        protected void init()
        {
            _audioSourceMusic = GetComponent<AudioSource>();
            // The saved volume is written back to PlayerPrefs by SetVolume here.
            SetVolume(PrefabController.GetMusicVolume());
            SetClip();
            _audioSourceMusic.Play();
        }

        /// <summary>
        ///     Use for switch volume (If your volume high switch to lowly)
        /// </summary>
        public void SwitchVolume()
        {
            // Any volume above zero counts as on, so 0.3 switches to 0 and 0 switches to 1.
            SetVolume(GetVolume() < double.Epsilon ? 1 : 0);
        }

        /// <summary>
        /// Use that for set volume
        /// </summary>
        /// <param name="volume">default value==0</param>
        public void SetVolume(float volume = 0F)
        {
            _audioSourceMusic.volume = volume;
            PrefabController.SetMusicVolume(volume);
        }

        /// <summary>
        ///     Use this for get music volume
        /// </summary>
        /// <returns>Volume of music audio</returns>
        public float GetVolume()
        {
            return _audioSourceMusic.volume;
        }
        /// <summary>
        ///  Stop when audio is play
        /// </summary>
        public void Stop()
        {
            _audioSourceMusic.Stop();
        }

        /// <summary>
        /// Play if it stops
        /// </summary>
        public void Continue()
        {
            _audioSourceMusic.Play();
        }
        /// <summary>
        /// Play by name of class
        /// </summary>
        /// <param name="nameAudioClip">Name of class which see in inspector</param>
        /// 
        public void Play(string nameAudioClip)
        {
            // The first entry whose name matches plays; an unknown name plays nothing.
            foreach (MusicClips mc in musicClips)
            {
                if (mc.Name.Equals(nameAudioClip))
                {
                    Play(mc.AudioClip);
                    return;
                }
            }
        }

        /// <summary>
        /// Set random clip
        /// </summary>
        private void SetClip()
        {
            // Throws when musicClips is empty, because Random.Range(0,0) returns 0 and index 0
            // does not exist.
            _audioSourceMusic.clip = musicClips[Random.Range(0, musicClips.Count)].AudioClip;
        }

        /// <summary>
        /// Play by AudioClip 
        /// </summary>
        /// <param name="audioClipForPlay"></param>
        public void Play(AudioClip audioClipForPlay)
        {
            _audioSourceMusic.clip = audioClipForPlay;
            _audioSourceMusic.Play();
        }

        /// <summary>
        /// private class for structure description
        /// </summary>
        [System.Serializable]
        public class MusicClips
        {
            /// <summary>
            /// Name of key
            /// </summary>
            public string Name = "MainMusic";
            /// <summary>
            /// AudioClip for audio music
            /// </summary>
            public AudioClip AudioClip;
        }
    }
}
