/*
 * Plays whole rounds of the hockey game through the GameManager singleton and checks score, state,
 * panels, camera zoom, sounds, saved prefs and reported achievements. The rounds cover launch,
 * starting, shooting, scoring, losing, continuing after an ad, finishing, pausing and winning.
 * Time advances only through Run or World.Step, so each assertion sits at a chosen point in
 * simulated time. ScoreAGoal is the shared opening for the tests that need one goal already
 * scored.
 */
using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.Core.InternalControllers;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameFlowTests : SceneTest
{
    /// <summary>
    /// Launches, starts play, waits, shoots and waits again, then returns the only gate so callers
    /// can inspect it after the goal.
    /// </summary>
    static GatePuckDetector ScoreAGoal()
    {
        Launch();
        Game.Play();
        var gate = One<GatePuckDetector>();
        Run(0.5f);
        Shoot();
        Run(0.5f);
        return gate;
    }

    [Fact]
    public void LaunchCountsTheStartRestoresVolumesAndShowsTheMenu()
    {
        // Volumes saved before launch must come back on the music source (0.4) and the sound
        // controller (0.3).
        PlayerPrefs.SetFloat(CONSTANTS.MUSIC, 0.4f);
        PlayerPrefs.SetFloat(CONSTANTS.NOISLY, 0.3f);
        Launch();
        // A first launch counts one start in total and one for today.
        Assert.Equal(1, PrefabController.GetCountingStart());
        Assert.Equal(1, PrefabController.GetCountingStartForToday());
        var music = MusicController.Initiates.GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.Contains(music.clip.name, new[] { "MainMusic", "GameMusic" });
        Assert.Equal(0.4f, music.volume);
        Assert.Equal(0.3f, NoislyController.Initiates.GetVolume());
        Assert.True(Advertisement.isReady());
        Assert.Contains("[ad] banner 1 shown", Output);
        Assert.Same(Games, Social.Active);
        Assert.False(Games.IsSignedIn);
        Assert.Equal(0, Count("Gate"));
        Assert.Equal("MainMenuPanel", PanelsManager.Initiates.GetPanelOnFocuse().name);
    }

    [Fact]
    public void PlayStartsAFreshGame()
    {
        Launch();
        // A spawn counter of 5 and a live enemy are left over so Play can be seen resetting them
        // to 1 and to no enemies.
        EnemySpawnController.Initiates.CountForSpawnEnemy = 5;
        Object.Instantiate(Prefab<EnemyMovingScript>());
        // TapToTapImage already enters Game, so the state is forced back to Menu before Play.
        Game.TapToTapImage();
        Assert.Equal(GameManager.State.Game, Game.state);
        Game.state = GameManager.State.Menu;
        Game.Play();
        Run(2);
        Assert.Equal(GameManager.State.Game, Game.state);
        Assert.Equal(0, Game.GetScore());
        Assert.Equal(1f, EnemySpawnController.Initiates.CountForSpawnEnemy);
        Assert.Equal(0, Count("Enemy"));
        Assert.Equal(1, Count("Gate"));
        // After 2 s the camera reaches size 13 to three decimals; in the menu it is 9.
        Assert.Equal(13f, Camera.main.orthographicSize, 3);
        Assert.StartsWith("Organ", Game.GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void HoldingMovesAndTurnsTheSkaterAndReleasingShoots()
    {
        Launch();
        Game.Play();
        var player = Find("Player").GetComponent<PlayerController>();
        var start = player.transform.position;
        // Holding at (900, 300) turns the skater within 0.1 s, moves it more than 0.5 units right
        // by 0.5 s and plays Start.
        Input.SetPointer(true, new Vector3(900, 300, 0));
        Run(0.1f);
        Assert.NotEqual(0f, player.transform.eulerAngles.z);
        Run(0.4f);
        Assert.True(player.transform.position.x > start.x + 0.5f);
        Assert.Equal("Start", NoislyController.Initiates.GetComponent<AudioSource>().clip.name);
        var puck = player.HockeyPuckCurrent;
        // Releasing shoots. One physics step detaches the puck, leaving it opaque with an upward
        // velocity of 40 and the Slap sound.
        Input.SetPointer(false, Input.mousePosition);
        World.Step();
        Assert.Null(player.HockeyPuckCurrent);
        Assert.Null(puck.transform.parent);
        Assert.Equal(1f, puck.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(40f, puck.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal("Slap", NoislyController.Initiates.GetComponent<AudioSource>().clip.name);
        Run(0.25f);
        // 0.25 s after the shot the bar is half full, and shooting before it fills plays Stop. A
        // new transparent puck appears by 0.3 s.
        Assert.Equal(0.5f, player.ImageProgressBar.fillAmount, 1);
        Shoot();
        Assert.Equal("Stop", NoislyController.Initiates.GetComponent<AudioSource>().clip.name);
        Run(0.3f);
        Assert.NotNull(player.HockeyPuckCurrent);
        Assert.Equal(0f, player.HockeyPuckCurrent.GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void APuckShotIntoAGoalScoresAndTheGoalLetsThingsPass()
    {
        var gate = ScoreAGoal();
        Assert.Equal(1, Game.GetScore());
        Assert.All(new[] { "Score", "ScoreLoseOnce", "ScoreLoseFinish", "ScoreBestResult" }, n => Assert.Equal("1", Find(n).GetComponent<UnityEngine.UI.Text>().text));
        Assert.True(gate.EllipsoidParticleEmittersGoal[0].emit);
        // A scored gate fades to alpha 0 and becomes a trigger so things pass through it. Its
        // first emitter stops within 1.8 s.
        Assert.Equal(0f, gate.GetComponent<SpriteRenderer>().color.a);
        Assert.True(gate.GetComponent<BoxCollider2D>().isTrigger);
        Run(1.8f);
        Assert.False(gate.EllipsoidParticleEmittersGoal[0].emit);
    }

    [Fact]
    public void AGoalHitInTheMenuFadesAndComesBackAfterFiveSeconds()
    {
        Launch();
        // In the menu, an enemy placed on a spawned gate fades it. After 5.1 s more the gate is
        // opaque and solid again, and the state stays Menu.
        GateSpawnController.Initiates.SpawnGate();
        var gate = One<GatePuckDetector>();
        Run(0.1f);
        Object.Instantiate(Prefab<EnemyMovingScript>()).transform.position = gate.transform.position;
        Run(0.1f);
        Assert.Equal(0f, gate.GetComponent<SpriteRenderer>().color.a);
        Run(5.1f);
        Assert.Equal(1f, gate.GetComponent<SpriteRenderer>().color.a);
        Assert.False(gate.GetComponent<BoxCollider2D>().isTrigger);
        Assert.Equal(GameManager.State.Menu, Game.state);
        GateSpawnController.Initiates.SpawnGate();
        Run(0.1f);
        // A second gate moved onto the player also fades without leaving Menu.
        var second = World.Objects.Last(g => g.tag == "Gate");
        second.transform.position = Find("Player").transform.position;
        Run(0.1f);
        Assert.Equal(GameManager.State.Menu, Game.state);
        Assert.Equal(0f, second.GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void LosingSavesTheBestReportsAndOffersToContinue()
    {
        Online();
        PrefabController.SetScoreForGameType(CONSTANTS.GameType.Hockey, 3);
        Launch();
        Game.Play();
        // With a stored best of 3 and five goals, losing shows the old best 3 and the record
        // image, saves 5 and leaves total points at 8.
        for (int i = 0; i < 5; i++) Game.AddScore();
        Game.Lose();
        Assert.Equal(GameManager.State.Lose, Game.state);
        Assert.Equal(1f, Game.SpriteRendererForDeath.color.a);
        Assert.Equal("3", Game.TextViewBestResult.text);
        Assert.True(Game.RecordImage.enabled);
        Assert.Equal(5, PrefabController.GetScoreForGameType(CONSTANTS.GameType.Hockey));
        Assert.Equal(8, PrefabController.GetAllPoints());
        Assert.Null(Find("Player").GetComponent<PlayerController>().HockeyPuckCurrent);
        Assert.Equal(0, Count("Gate"));
        Assert.Equal(13f, Camera.main.orthographicSize);
        // Online, three achievements are reported and the leaderboard receives 5.
        Assert.Equal(new[] { "ACHIEVEMENT_5_GOALS_ID", "ACHIEVEMENT_FIRST_FAIL_ID", "ACHIEVEMENT_FIRST_GOAL_ID" }, Games.Achievements.Keys.OrderBy(k => k));
        Assert.Equal(5, Games.BestScores[GooglePlayGamesServicesManager.leaderboard]);
        Assert.True(Game.LoseOncePanel.GetComponent<PanelMovingParams>().OnFocus);
    }

    [Fact]
    public void ASecondLoseInAFrameIsIgnoredAndASecondLossShowsTheFinalPanel()
    {
        Launch();
        Game.Play();
        // Two Lose calls in a row count once, so the final panel stays inactive. Losing again from
        // Game is the second loss, which focuses LoseFinishPanel and hides the record image.
        Game.Lose();
        Game.Lose();
        Assert.False(Game.LoseFinishPanel.activeSelf);
        Game.state = GameManager.State.Game;
        Game.Lose();
        Assert.True(Game.LoseFinishPanel.GetComponent<PanelMovingParams>().OnFocus);
        Assert.False(Game.RecordImage.enabled);
    }

    [Fact]
    public void AGoalMetByTheHeldPuckLosesAndAScoredGoalIgnoresFurtherContacts()
    {
        var gate = ScoreAGoal();
        Assert.Equal(1, Game.GetScore());
        var player = Find("Player");
        // The scored gate on the player changes nothing. A fresh gate 0.5 units above the held
        // puck ends the round and plays the player's sound.
        gate.transform.position = player.transform.position;
        Run(0.1f);
        Assert.Equal(GameManager.State.Game, Game.state);
        GateSpawnController.Initiates.SpawnGate();
        Run(0.1f);
        var heldPuck = player.GetComponent<PlayerController>().HockeyPuckCurrent;
        World.Objects.Last(g => g.tag == "Gate").transform.position = heldPuck.transform.position + new Vector3(0, 0.5f, 0);
        Run(0.1f);
        Assert.Equal(GameManager.State.Lose, Game.state);
        Assert.True(player.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ContinuingAfterAnAdCountsDownAndResumesFromTheStart()
    {
        Launch();
        var player = Find("Player");
        var start = player.transform.localPosition;
        Game.Play();
        // The 2-unit push lets the test check that continuing resets x to the start.
        player.transform.localPosition = start + new Vector3(2, 0, 0);
        Game.Lose();
        // With an ad ready, continuing plays a video, focuses the game panel and counts 3, 2 while
        // still in Lose. By about 3 s play resumes with the timer cleared and the overlay
        // transparent.
        Game.TryToContiniuePlay();
        Assert.Contains("[ad] video ad played", Output);
        Assert.False(Game.LoseOncePanel.activeSelf);
        Assert.True(Game.GameMenuPanel.GetComponent<PanelMovingParams>().OnFocus);
        Assert.Equal("3", Game.TextViewTimer.text);
        Run(1.1f);
        Assert.Equal("2", Game.TextViewTimer.text);
        Assert.Equal(GameManager.State.Lose, Game.state);
        Run(2f);
        Assert.Equal(GameManager.State.Game, Game.state);
        Assert.Equal(string.Empty, Game.TextViewTimer.text);
        Assert.Equal(0f, Game.SpriteRendererForDeath.color.a);
        Assert.Equal(start.x, player.transform.localPosition.x);
        Assert.True(Game.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void WithNoAdReadyContinuingShowsAPopupAndDoesNotContinue()
    {
        Launch();
        Game.Play();
        Game.Lose();
        // Reset leaves no ad ready, so continuing shows a connection popup and the round stays
        // lost.
        Advertisement.Reset();
        Game.TryToContiniuePlay();
        Run(4f);
        Assert.Contains("[popup] Check your connection: Please check your Internet connection", Output);
        Assert.Equal(GameManager.State.Lose, Game.state);
        Assert.True(Game.LoseOncePanel.GetComponent<PanelMovingParams>().OnFocus);
    }

    [Fact]
    public void FinishingReturnsToTheMenuAndTheNextGameZoomsOutAgain()
    {
        Launch();
        Game.Play();
        Run(2f);
        Game.Lose();
        // Finishing returns to the menu with the camera at 9 and no gates, and the next Play zooms
        // back to 13.
        Game.FinishGame();
        Run(1.5f);
        Assert.Equal(GameManager.State.Menu, Game.state);
        Assert.Equal(9f, Camera.main.orthographicSize, 3);
        Assert.Equal(0, Count("Gate"));
        Game.Play();
        Run(2f);
        Assert.Equal(13f, Camera.main.orthographicSize, 3);
    }

    [Fact]
    public void PauseFreezesPlayAndGivingUpLoses()
    {
        Launch();
        Game.Play();
        // UnpauseToLose does nothing while playing. While paused, 3 s of holding moves nothing and
        // spawns neither gates nor enemies.
        Game.UnpauseToLose();
        Assert.Equal(GameManager.State.Game, Game.state);
        Game.Pause();
        var player = Find("Player").transform;
        var gates = Count("Gate");
        Input.SetPointer(true, new Vector3(900, 300, 0));
        Run(3f);
        Assert.Equal(GameManager.State.Pause, Game.state);
        Assert.Equal(0f, player.localPosition.x);
        Assert.Equal(gates, Count("Gate"));
        Assert.Equal(0, Count("Enemy"));
        Game.UnpauseToLose();
        Assert.Equal(GameManager.State.Lose, Game.state);
    }

    [Fact]
    public void WinningPlaysWinAndSendsTheBestScore()
    {
        Online();
        Launch();
        // The best of 7 is stored after launch, and Win sends it to the leaderboard.
        PrefabController.SetScoreForGameType(CONSTANTS.GameType.Hockey, 7);
        Game.Win();
        Assert.Equal(GameManager.State.Win, Game.state);
        Assert.Equal("Win", NoislyController.Initiates.GetComponent<AudioSource>().clip.name);
        Assert.Equal(7, Games.BestScores[GooglePlayGamesServicesManager.leaderboard]);
    }
}
