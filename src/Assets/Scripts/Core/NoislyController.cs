#region

using System.Collections.Generic;
using Assets.Scripts.Core.Interfaces;
using Assets.Scripts.Core.InternalControllers;
using UnityEngine;

#endregion

namespace Assets.Scripts.Core
{
    /// <summary>
    /// Persistent sound-effects singleton; clips are grouped by name, and one is picked at random
    /// from each group.
    /// </summary>
    [RequireComponent(typeof (AudioSource))]
    public class NoislyController : MonoBehaviour, IAudioSource
    {
        /// <summary>
        /// Inner AudioSource
        /// </summary>
        private AudioSource _audioSourceNoisly;
        /// <summary>
        /// audio clips for noisely game effects
        /// </summary>
        public List<AudioClips> audioClips;
        /// <summary>
        /// initiates for singleton relateaing
        /// </summary>
        private static NoislyController initiates = null;

        /// <summary>
        /// properties for NoislyController
        /// </summary>
        public static NoislyController Initiates
        {
            get { return initiates; }
            set { initiates = value; }
        }

        private void Awake()
        {
            if (initiates == null)
            {
                initiates = this;
            }
            else if (!initiates.Equals(this))
            {
                // A duplicate returns before init, so its volume is never applied or saved.
                Destroy(gameObject);
                return;
            }

            DontDestroyOnLoad(initiates);
            init();
        }

        /// <summary>
        /// private initiates method for eject _audioSourceNoisly
        /// </summary>
        protected void init()
        {
            _audioSourceNoisly = GetComponent<AudioSource>();
            // The saved volume defaults to 1 when missing, and it is saved again through
            // SetVolume.
            SetVolume(PrefabController.GetNoislyVolume());
        }

        private void Start()
        {
        }

        /// <summary>
        ///     Use that for set volume
        /// </summary>
        /// <param name="volume"></param>
        public void SetVolume(float volume = 0F)
        {
            _audioSourceNoisly.volume = volume;
            PrefabController.SetNoislyVolume(volume);
        }
        /// <summary>
        ///     Use this for get noisly volume
        /// </summary>
        /// <returns>Volume of noislyaudio</returns>
        public float GetVolume()
        {
            return _audioSourceNoisly.volume;
        }
        /// <summary>
        ///  Stop when audio is play
        /// </summary>
        public void Stop()
        {
            _audioSourceNoisly.Stop();
        }
        /// <summary>
        /// Play if it stops
        /// </summary>
        public void Continue()
        {
            _audioSourceNoisly.Play();
        }
        /// <summary>
        /// Play by name of class
        /// </summary>
        /// <param name="nameAudioClip">Name of class which see in inspector</param>
        public void Play(string nameAudioClip)
        {
            // The first group whose name matches wins; an unknown name plays nothing.
            foreach (AudioClips ac in audioClips)
            {
                if (ac.name.Equals(nameAudioClip))
                {

                    // An empty group plays nothing, which avoids indexing into an empty list.
                    int s = ac.audioClips.Count;
                    if(s==0)
                        return;
                    _audioSourceNoisly.clip = ac.audioClips[Random.Range(0,s)];
                    _audioSourceNoisly.Play();
                    return;
                }
            }

        }
        /// <summary>
        /// Play by AudioClip
        /// </summary>
        /// <param name="audioClipForPlay">play when AudioClip</param>
        public void Play(AudioClip audioClipForPlay)
        {
            _audioSourceNoisly.clip = audioClipForPlay;
            _audioSourceNoisly.Play();
        }


        /// <summary>
        /// Play if not playing that clip
        /// </summary>
        /// <param name="name">Name of class which see in inspector</param>
        public void PlayNoStop(string name)
        {
            // Skips when any effect is already playing, not only one from the same group.
            if (_audioSourceNoisly.isPlaying)
            {
                return;
            }
            Play(name);
        }
        /// <summary>
        ///     Use for switch volume (If your volume high switch to lowly)
        /// </summary>
        public void SwitchVolume()
        {
            // Any volume above zero counts as on and switches to 0; zero switches to 1.
            SetVolume(GetVolume() < double.Epsilon ? 1 : 0);
        }
        /// <summary>
        /// Play by id of clip. It clips which you choose in base bank clips AudioClips
        /// </summary>
        /// <param name="nameAudioId"></param>
        /// <param name="clipId"></param>
        public void Play(int nameAudioId, int clipId)
        {
            // The indices are not range-checked; an index out of range throws.
            _audioSourceNoisly.clip = audioClips[nameAudioId].audioClips[clipId];
            _audioSourceNoisly.Play();
        }
        /// <summary>
        /// private class for structure description
        /// </summary>
        [System.Serializable]
        public class AudioClips
        {
            /// <summary>
            /// name of classClip Bunk
            /// </summary>
            public string name = "Click";

            /// <summary>
            /// Clips on this class
            /// </summary>
            public List<AudioClip> audioClips;
        }
    }
}
