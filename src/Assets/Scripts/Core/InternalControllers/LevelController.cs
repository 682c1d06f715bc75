#region

using Assets.Scripts.Core.Interfaces;
using UnityEngine;

#endregion

namespace Assets.Scripts.Core.InternalControllers
{
    /// <summary>
    /// Scene loading by build index or name; the index loaders do nothing when they are out of
    /// range.
    /// </summary>
    public class LevelController : ILevelController
    {
        /// <summary>
        ///     private initiates for singleton realising
        /// </summary>
        private static LevelController initiates = new LevelController();

        /// <summary>
        ///     Default constructor
        /// </summary>
        public LevelController()
        {
            if (initiates == null)
            {
                initiates = this;
            }
        }

        #region properties

        /// <summary>
        ///     Properties for LevelController singleton
        /// </summary>
        public static LevelController Initiates
        {
            get { return initiates; }
            set { initiates = value; }
        }

        #endregion

        /// <summary>
        ///     Return LevelController singleton
        /// </summary>
        /// <returns></returns>
        public static LevelController GetLevelController()
        {
            return initiates;
        }

        /// <summary>
        ///     this function load scene by point ID
        /// </summary>
        /// <param name="levelID">ID of level</param>
        public void LoadLevelById(int levelID = 0)
        {
            // Ids at or above levelCount are ignored; a negative id is not checked here.
            if (Application.levelCount > levelID)
            {
                Application.LoadLevel(levelID);
            }
        }

        /// <summary>
        ///     This scene load level for him name
        /// </summary>
        /// <param name="levelName">name of level</param>
        public void LoadLevelByName(string levelName = "MainMenu")
        {
            // No existence check is made for the name; it is handed straight to
            // Application.LoadLevel.
            Application.LoadLevel(levelName);
        }

        /// <summary>
        ///     This function load next level
        /// </summary>
        /// <param name="levelID">intparameter</param>
        public void LoadNextLevel(int levelID = 0)
        {
            // On the last scene nothing loads; the levelID parameter is not used.
            if (Application.loadedLevel + 1 < Application.levelCount)
            {
                LoadLevelById(Application.loadedLevel + 1);
            }
        }

        /// <summary>
        ///     This function load previous scene
        /// </summary>
        /// <param name="levelID"></param>
        public void LoadPreviousLevel(int levelID = 0)
        {
            // On scene 0 nothing loads; the levelID parameter is not used.
            if (Application.loadedLevel > 0)
            {
                LoadLevelById(Application.loadedLevel - 1);
            }
        }
    }
}
