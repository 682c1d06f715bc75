/*
 * Exercises the social, ads, notification, games-service and connectivity controllers. Each effect
 * is read from the console lines and the fake service state that the shared base collects. Online
 * must run before Launch wherever a test needs the connectivity check to pass, as games-service
 * sign-in does.
 */
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Assets.Scripts.Core;
using Assets.Scripts.Core.InternalControllers;
using Xunit;

public class ServiceTests : SceneTest
{
    static SocialController Social => SocialController.Initiates;

    [Fact]
    public void SharingRatingMoreAppsAndCharactersSpeakTheSystemLanguage()
    {
        Online();
        Launch();
        PrefabController.SetScoreForGameType(CONSTANTS.GameType.Hockey, 12);
        Social.Share();
        Social.Rate();
        Social.MoreApps();
        Social.CharacterSelect();
        Assert.Contains("[share] in Ice Hockey Heroes!: 🏆 Just scored 12 in Ice Hockey Heroes!", Output);
        Assert.Contains("ACHIEVEMENT_TELL_A_FRIEND_ID", Games.Achievements.Keys);
        Assert.Contains("[url] market://details?id=com.valbefen.icehockeyheroes", Output);
        Assert.Contains("[url] https://play.google.com/store/apps/dev?id=", Output);
        Assert.Contains("[popup] : Coming soon", Output);
        var culture = CultureInfo.CurrentUICulture;
        try
        {
            // The culture is switched only around the calls that read it and is restored in
            // finally, so later tests keep the machine's language.
            CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
            Social.Share();
            Social.CharacterSelect();
        }
        finally { CultureInfo.CurrentUICulture = culture; }
        Assert.Contains("[share] Реальный Хоккей!: 🏆 Мой рекорд в Реальном хоккее 12,", Output);
        Assert.Contains("[popup] : Скоро", Output);
    }

    [Fact]
    public void TheBannerIsShownAndRefreshedAndTheNoAdsPurchaseStarts()
    {
        Launch();
        // Launching alone creates banner 1 at the lower centre, and ShowBanner then refreshes it.
        Assert.Contains("[ad] banner 1 created at LowerCenter", Output);
        Social.ShowBanner();
        Assert.Contains("[ad] banner 1 refreshed", Output);
        Social.NoAdsInApp();
        Assert.Contains("[store] purchase of com.valbefen.noads started", Output);
        // Starting a purchase does not mark the product as bought.
        Assert.False(SA_Singleton<UM_InAppPurchaseManager>.instance.IsProductPurchased(SocialController.Noads));
    }

    [Fact]
    public void TheBannerIsHiddenWhenNoAdsIsBought()
    {
        // When the product is marked bought before launch, the banner is hidden and never created,
        // and NoAdsInApp starts no purchase.
        SA_Singleton<UM_InAppPurchaseManager>.instance.MarkBoughtForTest(SocialController.Noads);
        Launch();
        Assert.Contains("[ad] banner -1 hidden", Output);
        Assert.DoesNotContain("created", Output);
        Social.NoAdsInApp();
        Assert.DoesNotContain("[store] purchase of", Output);
    }

    /// <summary>The first ready loss only clears the saved no-ads default (it reads as bought while unset).</summary>
    [Fact]
    public void AnInterstitialComesOnALossOnlyOnceThirtySecondsHavePassedOutsidePlay()
    {
        Launch();
        // This first loss comes less than thirty seconds after launch, so no interstitial is
        // shown.
        Lose();
        Run(30.1f);
        // After 30.1 seconds outside play, this is the first ready loss.
        Lose();
        Assert.DoesNotContain("interstitial", Output);
        Assert.False(PrefabController.GetNoAdsItem());
        Lose();
        Assert.Contains("[ad] interstitial shown", Output);
        Run(20f);
        // Only twenty seconds after the shown ad, this loss must not show another, which leaves
        // exactly one line mentioning interstitials.
        Lose();
        Assert.Single(Output.Split('\n'), l => l.Contains("interstitial"));
    }

    /// <summary>
    /// Each call begins with FinishGame, so a fresh game is started from whatever state the
    /// previous call left, and then lost.
    /// </summary>
    static void Lose()
    {
        Game.FinishGame();
        Game.Play();
        Game.Lose();
    }

    [Fact]
    public void RemindersAreCancelledAndFiveScheduled()
    {
        Launch();
        Social.PushNotifier();
        Social.PushNotifier();
        // The first call finds nothing to cancel, and the second cancels the five that the first
        // scheduled.
        Assert.Contains("[notification] 0 reminders cancelled", Output);
        Assert.Contains("[notification] 5 reminders cancelled", Output);
        Assert.Contains("[notification] reminder 10 after 28: in Ice Hockey Heroes! / 🏆 Play to Hockey! 🏆", Output);
    }

    [Fact]
    public void SignedInTheGamesServiceRecordsAchievementsAndScoresAndShowsItsScreens()
    {
        Online();
        Launch();
        var games = GooglePlayGamesServicesManager.Initiates;
        Assert.True(Games.IsSignedIn);
        Assert.Equal(-1, Games.BestScores[GooglePlayGamesServicesManager.leaderboard]);
        games.ReportFirstGoal();
        games.ReportLeaderboardScore(9, CONSTANTS.GameType.Hockey);
        games.UnlockAchivment("X");
        games.IncrementalAchivment("Y", 2);
        games.IncrementalAchivment("Y", 2);
        games.ShowLeaderBoardUI();
        games.ShowAchivmentsUI();
        games.ShowSpecificLeaderBoardUI();
        Assert.Equal(100, Games.Achievements["ACHIEVEMENT_FIRST_GOAL_ID"]);
        Assert.Equal(100, Games.Achievements["X"]);
        Assert.Equal(4, Games.AchievementSteps["Y"]);
        Assert.Contains("[games] leaderboard LEADERBOARD_ID shown, best 9", Output);
        // Two are unlocked: the first-goal achievement and X. Y only gained steps, 2 + 2 = 4.
        Assert.Contains("[games] achievements shown: 2 unlocked", Output);
        Assert.Contains("[games] all leaderboards shown", Output);
        games.SignOut();
        Assert.False(Games.IsSignedIn);
        games.UnlockAchivment("Z");
        // After an explicit sign-out, an unlock is still expected to be recorded, unlike the
        // never-signed-in case in the next test.
        Assert.Equal(100, Games.Achievements["Z"]);
    }

    [Fact]
    public void ReportsAreDroppedWhileSignedOut()
    {
        Launch();
        var games = GooglePlayGamesServicesManager.Initiates;
        games.ReportFirstFail();
        games.ReportLeaderboardScore(5);
        games.ReportLeaderboardScore(5, CONSTANTS.GameType.Hockey);
        games.UnlockAchivment("X");
        Assert.False(Games.IsSignedIn);
        // Without Online at launch the service never signed in, so no report or unlock leaves a
        // trace, and going online later then calling SignOut does not sign in.
        Assert.Empty(Games.Achievements);
        Assert.Empty(Games.BestScores);
        Online();
        games.SignOut();
        Assert.DoesNotContain("[games] signed in", Output);
    }

    [Fact]
    public void TheConnectionCountsOnlyForASuccessfulPageWithTheMarker()
    {
        var check = InternetController.Initiates;
        // With the proxy still on the unreachable default port, the check fails.
        Assert.False(check.InternetConnetionAvaliable());
        Online(500);
        // A 500 status fails, and so does a 200 page lacking the marker. Only the default page
        // counts.
        Assert.False(check.InternetConnetionAvaliable());
        Online(200, "<!doctype html><html lang=\"en\"><body>A page</body></html>");
        Assert.False(check.InternetConnetionAvaliable());
        Online();
        Assert.True(check.InternetConnetionAvaliable());
        // This listener accepts connections but never answers, so the check must give up on its
        // own within ten seconds.
        var silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port);
        var clock = Stopwatch.StartNew();
        Assert.False(check.InternetConnetionAvaliable());
        Assert.InRange(clock.Elapsed.TotalSeconds, 0, 10);
        silent.Stop();
    }
}
