/*
 * Signs the player in to Google Play Games and sends achievement progress, leaderboard scores and
 * UI requests to it through Unity's Social API. Start turns on Play Games debug logging, activates
 * the platform and begins sign-in. LogIn sets the AllReadyLogOn flag from the authentication
 * callback, and every reporting or UI method checks that flag first. Some methods drop the call
 * while signed out. Others call LogIn with themselves as the callback, so they run again after a
 * successful sign-in. The direct casts of Social.Active to PlayGamesPlatform depend on Activate
 * having run in Start.
 */
#region
using Assets.Scripts.Core.Interfaces;
using Assets.Scripts.Core.InternalControllers;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

#endregion

namespace Assets.Scripts.Core
{
    public class GooglePlayGamesServicesManager : MonoBehaviour,IGooglePlayGamesServicesManager
    {
        #region  SceretINfomration (HashID obfuscating)

        /// <summary>
        /// Identifiers passed unchanged to Social.ReportProgress, IncrementAchievement, ReportScore
        /// and ShowLeaderboardUI; being public and static, they can also be passed to
        /// UnlockAchivment or IncrementalAchivment from elsewhere.
        /// </summary>
        public static readonly string achievementFirstGoal = "ACHIEVEMENT_FIRST_GOAL_ID";
        public static readonly string achievementFirstFail = "ACHIEVEMENT_FIRST_FAIL_ID";
        public static readonly string achievement5Goals = "ACHIEVEMENT_5_GOALS_ID";
        public static readonly string achievementHelpForDevelopers = "ACHIEVEMENT_HELP_FOR_DEVELOPERS_ID";
        public static readonly string achievementTellAFriend = "ACHIEVEMENT_TELL_A_FRIEND_ID";
        /// <summary>
        /// The single leaderboard used by both ReportLeaderboardScore overloads and by
        /// ShowLeaderBoardUI.
        /// </summary>
        public static readonly string leaderboard = "LEADERBOARD_ID";

        #endregion

        private static GooglePlayGamesServicesManager _initiates;
        /// <summary>
        /// Starts false and becomes true only in a successful Authenticate callback; SignOut, a
        /// failed sign-in or an offline LogIn set it back to false.
        /// </summary>
        private bool AllReadyLogOn;
        

        #region Properties

        public static GooglePlayGamesServicesManager Initiates
        {
            get { return _initiates; }
            set { _initiates = value; }
        }

        #endregion

        #region ObjectLifeCycle

        /// <summary>
        /// Keeps the first instance in _initiates; a later instance removes only its own component
        /// with Destroy(this), leaving its GameObject in place.
        /// </summary>
        private void Awake()
        {
            if (_initiates == null)
            {
                _initiates = this;
            }
            else if (!_initiates.Equals(this))
            {
                Destroy(this);
            }
        }
        /// <summary>
        /// Each of these five reports 100 percent through ReportAchivmentProgress, so while signed
        /// out they do nothing instead of starting sign-in.
        /// </summary>
        public void ReportFirstGoal()
        {
            ReportAchivmentProgress(achievementFirstGoal, 100);
        }
        public void ReportFirstFail()
        {
            ReportAchivmentProgress(achievementFirstFail, 100);
        }
        public void Report5Goals()
        {
            ReportAchivmentProgress(achievement5Goals, 100);
        }
        public void ReportHelpForDevelopers()
        {
            ReportAchivmentProgress(achievementHelpForDevelopers, 100);
        }
        public void ReportTellAFriend()
        {
            ReportAchivmentProgress(achievementTellAFriend, 100);
        }
        private void Start()
        {
            GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
            // Activate runs before LogIn so that Social.localUser and Social.Active route to Play
            // Games when Authenticate is called.
            GooglePlayGames.PlayGamesPlatform.Activate();
            LogIn();
        }
        public void UnlockAchivmentGameStarting()
        {
        }
        public void LogIn(System.Action whenLogged = null)
        {
            
            // Connectivity is checked synchronously first; when offline, whenLogged is never run,
            // so any call waiting on it is dropped.
            if (!InternetController.Initiates.InternetConnetionAvaliable())
            {
                AllReadyLogOn = false;
                return;
            }
            // The callback runs later, so AllReadyLogOn stays false until sign-in completes;
            // reports made before then are dropped by the guarded methods, and the others wait for it
            // through whenLogged.
            Social.localUser.Authenticate(success =>
                                              {
                                                  if (success)
                                                  {
                                                      AllReadyLogOn = true;
                                                      // Right after sign-in the stored hockey best score
                                                      // is sent, then whenLogged runs, so a deferred call
                                                      // sees AllReadyLogOn already true and reports
                                                      // instead of calling LogIn again.
                                                      ReportAllLeaderboard();
                                                      UnlockAchivmentGameStarting();
                                                      if (whenLogged != null) whenLogged();

                                                      Debug.Log("You've successfully logged!");
                                                  }
                                                  else
                                                  {
                                                      // On failure whenLogged is not called, so a deferred
                                                      // call is dropped rather than retried.
                                                      AllReadyLogOn = false;
                                                      Debug.Log("Login failed for some reason");
                                                  }
                                              });
        }
        public void ReportAllLeaderboard()
        {
            // Sends the best score PrefabController keeps for Hockey through the guarded
            // single-argument overload.
            ReportLeaderboardScore(PrefabController.GetScoreForGameType(CONSTANTS.GameType.Hockey));
        }

        public void ReportAchivmentProgress(string achivment, int percent)
        {
            // Drops the report silently when signed out; UnlockAchivment is the variant that signs
            // in first.
            if (!AllReadyLogOn)
            {
                return;
            }
           
            Social.ReportProgress(achivment, percent, success =>
                                                                     Debug.Log("The achivment (" + achivment + ")unlock successfully")
                                                          );
        }
        /// <summary>
        /// Guarded overload: it does nothing while signed out, so it only reports once sign-in has
        /// finished.
        /// </summary>
        public void ReportLeaderboardScore(int score)
        {
            if (!AllReadyLogOn)
            {
                return;
            }
            Social.ReportScore(score, leaderboard, success =>
                                        {
                                                Debug.Log("Report score successfully");
                                        });
        }

        /// <summary>
        /// Unlike the overload above, this one signs in first and reports once sign-in succeeds;
        /// gameType is not used.
        /// </summary>
        public void ReportLeaderboardScore(int score, CONSTANTS.GameType gameType)
        {
            if (!AllReadyLogOn)
            {
                // Defers itself through LogIn; the callback runs only on success, when the flag is
                // already true, so this path cannot loop back here while still signed out.
                LogIn(() => ReportLeaderboardScore(score, gameType));
                return;
            }
            Social.ReportScore(score, leaderboard, success =>
                                        {
                                        Debug.Log("Report score successfully");
                                        });
        }
        /// <summary>
        /// LogIn is asynchronous, so a call made while signed out shows the UI once sign-in succeeds.
        /// </summary>
        public void ShowLeaderBoardUI()
        {
            if (!AllReadyLogOn)
            {
                LogIn(ShowLeaderBoardUI);
                return;
            }
           PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboard);
        }
        public void ShowAchivmentsUI()
        {
            if (!AllReadyLogOn)
            {
                LogIn(ShowAchivmentsUI);
                return;
            }
            Social.ShowAchievementsUI();
        }
        /// <summary>
        /// Opens the Play Games leaderboard list without an id, unlike ShowLeaderBoardUI, which
        /// opens the one leaderboard directly.
        /// </summary>
        public void ShowSpecificLeaderBoardUI()
        {
            if (!AllReadyLogOn)
            {
                LogIn(ShowSpecificLeaderBoardUI);
                return;
            }
            ((PlayGamesPlatform) Social.Active).ShowLeaderboardUI();
        }
        /// <summary>
        /// Clears the flag before calling the platform so guarded reports stop at once; calling
        /// this while signed out does nothing.
        /// </summary>
        public void SignOut()
        {
            if (!AllReadyLogOn)
            {
                return;
            }
            AllReadyLogOn = false;
            ((PlayGamesPlatform) Social.Active).SignOut();
        }
        /// <summary>
        /// Reports 100 percent, once the LogIn started just above has succeeded when signed out.
        /// </summary>
        public void UnlockAchivment(string achivment)
        {
            if (!AllReadyLogOn)
            {
                LogIn(() => UnlockAchivment(achivment));
                return;
            }
            Social.ReportProgress(achivment, 100, success =>
                                                       {
                                                               Debug.Log("The achivment (" + achivment + ")unlock successfully");
                                                       });
        }
        public void IncrementalAchivment(string achivment, int count)
        {
            if (!AllReadyLogOn)
            {
                // The increment count is captured in the closure, so after sign-in the deferred
                // call sends the same step count.
                LogIn(() => IncrementalAchivment(achivment, count));
                return;
            }
            ((PlayGamesPlatform) Social.Active).IncrementAchievement(achivment, count, success =>
                                                                                       {
                                                                                               Debug.Log("Increment achivment successfully!");
                                                                                       });
        }

        #endregion
    }
}
