#region

using UnityEngine;

#endregion

/// <summary>
/// Shared names; the PlayerPrefs keys are built by concatenation, so renaming one loses the saved
/// values.
/// </summary>
public static class CONSTANTS
{
    /// <summary>
    /// Key word for google analytics service. Show when app will be restart 
    /// </summary>
    public static string GoogleAnalitics_Restart = "Restart";
    /// <summary>
    /// Key word for google analytics service. Show when app will be start 
    /// </summary>
    public static string GoogleAnalitics_Start = "Start";
    /// <summary>
    /// Key word for google analytics service. Show when player press Exit
    /// </summary>
    public static string GoogleAnalitics_ExitButton = "Exit button";
    /// <summary>
    /// Key word for google analytics service. Show when player press Play
    /// </summary>
    public static string GoogleAnalitics_PlayButton = "Play button";
    /// <summary>
    /// Basic COUNT string constant using in prefabs
    /// </summary>
    public static string COUNT = "COUNT";
    /// <summary>
    /// Counting game start
    /// </summary>
    public static string COUNTING_START = COUNT + "START";
    /// <summary>
    /// Prefabs constant for first start game
    /// </summary>
    public static string DATA = "DATA";
    /// <summary>
    /// Prefabs constant for first start game
    /// </summary>
    public static string DATA_FIRST = DATA + "_FIRST";
    /// <summary>
    /// Prefabs constant for all amount points in game
    /// </summary>
    public static string SCORE = "SCORE";
    /// <summary>
    /// Prefabs base constant for all amount points for type all type games in game for all time
    /// </summary>
    public static string COUNTING_SCORE = SCORE + "START";

    /// <summary>
    /// Prefab constant for witch accuracy sholud be players keeper
    /// </summary>
    public static string ACCURACY = "ACCURACY";

    /// <summary>
    /// Base ADS constant
    /// </summary>
    public static string ADS = "ADS";
    /// <summary>
    /// If NO_ADS_Item(InApp) was implements
    /// </summary>
    public static string NOADS = "NO" + ADS;

    /// <summary>
    /// Base MUSIC constant
    /// </summary>
    public static string MUSIC = "MUSIC";
    /// <summary>
    /// Base NOISLY constant
    /// </summary>
    public static string NOISLY = "NOISLY";


    /// <summary>
    /// Enum using side for panels moving and direction
    /// </summary>
    public enum SIDE
    {
        /// <summary>
        /// to left
        /// </summary>
        LEFT, 
        /// <summary>
        /// to Right
        /// </summary>
        RIGHT, 
        /// <summary>
        /// to Up
        /// </summary>
        UP,
        /// <summary>
        /// to Down
        /// </summary>
        DOWN
    }

    /// <summary>
    /// Constant using for type game
    /// </summary>
    public enum GameType
    {
        /// <summary>
        /// Default value is None
        /// </summary>
        None,
        /// <summary>
        /// Hockey
        /// </summary>
        Hockey
    }
}
