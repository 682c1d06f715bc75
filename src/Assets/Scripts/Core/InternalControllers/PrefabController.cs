#region

using System;
using UnityEngine;

#endregion

namespace Assets.Scripts.Core.InternalControllers
{
    /// <summary>
    /// PlayerPrefs wrapper for play counts, points, first-run date, volumes, best scores and the
    /// no-ads flag; nothing here calls PlayerPrefs.Save.
    /// </summary>
    public static class PrefabController
    {
        private const string DataFormat = "dd.MM.yyyy";

        /// <summary>
        /// get game counting start for all time
        /// </summary>
        /// <returns></returns>
        public static int GetCountingStart()
        {
            return PlayerPrefs.GetInt(CONSTANTS.COUNTING_START, 0);
        }

        /// <summary>
        /// add counting start to overall amount 
        /// </summary>
        public static void AddCountingStart()
        {
            // Increments the total and then the per-day counter, so both go up by one per call.
            PlayerPrefs.SetInt(CONSTANTS.COUNTING_START, GetCountingStart() + 1);
            AddCountingStartForToday();
        }

        /// <summary>
        /// get game count on today
        /// </summary>
        /// <returns></returns>
        public static int GetCountingStartForToday()
        {
            // The key carries the date, for example "COUNTSTART" + "05.03.2024", so each day gets
            // a new key and old keys are never removed.
            return PlayerPrefs.GetInt(CONSTANTS.COUNTING_START + GetToday(), 0);
        }

        /// <summary>
        /// add counting start to the next one day
        /// </summary>
        public static void AddCountingStartForToday()
        {
            PlayerPrefs.SetInt(CONSTANTS.COUNTING_START + GetToday(), GetCountingStartForToday() + 1);
        }

        /// <summary>
        /// Add points to summary game points
        /// </summary>
        /// <param name="points">points which we add to the all points summary</param>
        public static void AddAllPoints(int points)
        {
            // Has no overflow guard; an int total past int.MaxValue wraps to a negative number.
            PlayerPrefs.SetInt(CONSTANTS.COUNTING_SCORE, GetAllPoints() + points);
        }
        /// <summary>
        /// get established point for all time
        /// </summary>
        /// <returns></returns>
        public static int GetAllPoints()
        {
            return PlayerPrefs.GetInt(CONSTANTS.COUNTING_SCORE, 0);
        }
        /// <summary>
        /// set first start game data (if game first init date be established)
        /// </summary>
        /// <returns>Date behind will be setted of or 0</returns>
        public static bool SetFirstStartGameData()
        {
            // Writes only when no date is stored yet; returns true only on the call that writes
            // it.
            if (GetFirstStartGameData().Equals(string.Empty))
            {
                PlayerPrefs.SetString(CONSTANTS.DATA_FIRST, GetToday());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get first game init date
        /// </summary>
        /// <returns></returns>
        public static string GetFirstStartGameData()
        {
            return PlayerPrefs.GetString(CONSTANTS.DATA_FIRST, string.Empty);
        }

        /// <summary>
        /// get music volume
        /// </summary>
        /// <returns></returns>
        public static float GetMusicVolume()
        {
            return PlayerPrefs.GetFloat(CONSTANTS.MUSIC, 1f);
        }

        /// <summary>
        /// set music valume
        /// </summary>
        /// <returns></returns>
        public static void SetMusicVolume(float volume = 1f)
        {
            PlayerPrefs.SetFloat(CONSTANTS.MUSIC, volume);
        }

        /// <summary>
        /// get noisly volume
        /// </summary>
        /// <returns></returns>
        public static float GetNoislyVolume()
        {
            return PlayerPrefs.GetFloat(CONSTANTS.NOISLY, 1f);
        }

        /// <summary>
        /// set noisly volume
        /// </summary>
        /// <returns></returns>
        public static void SetNoislyVolume(float volume = 1f)
        {
            PlayerPrefs.SetFloat(CONSTANTS.NOISLY, volume);
        }

        /// <summary>
        /// Get today date for format data
        /// </summary>
        /// <returns></returns>
        public static string GetToday()
        {
            // The dd.MM.yyyy format makes keys and stored dates depend on the local calendar date.
            return DateTime.Today.ToString(DataFormat);
        }
        /// <summary>
        ///  Get data formatted from previous day
        /// </summary>
        /// <param name="idBack">Will get at after id days</param>
        /// <returns></returns>
        public static string GetPreviousDay(int idBack = 1)
        {
            // Uses DateTime.Now, not Today like GetToday, but the format drops the time so the
            // strings match.
            return DateTime.Now.AddDays(-idBack).ToString(DataFormat);
        }

        /// <summary>
        /// Set Score for gameType
        /// </summary>
        /// <param name="gameType">Game type (Now only Hockey)</param>
        /// <param name="score">Number of score</param>
        public static void SetScoreForGameType(CONSTANTS.GameType gameType, int score)
        {
            // Every score adds to the lifetime points, even when it is not a new best.
            AddAllPoints(score);          
            // Only a strictly higher score replaces the best; with nothing stored the baseline is
            // -1, so 0 is saved.
            if (GetScoreForGameType(gameType) < score)
                PlayerPrefs.SetInt(CONSTANTS.SCORE + gameType, score);
        }


        /// <summary>
        /// Get score for gameType
        /// </summary>
        /// <param name="gameType">game tuype (Now only Hockey)</param>
        /// <returns></returns>
        public static int GetScoreForGameType(CONSTANTS.GameType gameType)
        {         
            // The key is SCORE plus the enum name, for example "SCOREHockey"; returns -1 when
            // nothing is stored.
            return PlayerPrefs.GetInt(CONSTANTS.SCORE + gameType, -1);
        }

        /// <summary>
        /// Get NO ADS item or not
        /// </summary>
        /// <returns>Default value is true</returns>
        public static bool GetNoAdsItem()
        {
            // Returns true when the key is missing; the setter only ever writes -1, which makes it
            // return false.
            return PlayerPrefs.GetInt(CONSTANTS.NOADS, 1) == 1;
        }

        /// <summary>
        /// Set No Ads item
        /// </summary>
        /// <param name="noAdsRly">Is better realy you want do this? default ==false</param>
        public static void SetNoAdsItem(bool noAdsRly= false)
        {
            if(noAdsRly)
                PlayerPrefs.SetInt(CONSTANTS.NOADS, -1);
        
        }
    }
}
