#region
using UnityEngine;
#endregion

namespace Assets.Scripts.Core.Interfaces
{
    /// <summary>
    /// Shared contract for the music and sound-effect controllers; both store the volume through
    /// SetVolume.
    /// </summary>
    internal interface IAudioSource
    {
        /// <summary>
        /// Use that for set volume
        /// </summary>
        /// <param name="volume"></param>
        void SetVolume(float volume = 0F);
        /// <summary>
        /// Get volume of audio source clip
        /// </summary>
        /// <returns></returns>
        float GetVolume();
        /// <summary>
        /// Method for stp 
        /// </summary>
        void Stop();
        /// <summary>
        /// Method for play
        /// </summary>
        void Continue();
        /// <summary>
        /// Method for play by method name if you describe in this AudioSource class 
        /// </summary>
        /// <param name="nameAudioClip">Name AudioClip in this AudioSource class</param>
        void Play(string nameAudioClip);
        /// <summary>
        /// Basic method for play 
        /// </summary>
        /// <param name="audioClipForPlay">AudioClip object for playing</param>
        void Play(AudioClip audioClipForPlay);
    }
}
