/*
 * Checks that launch counts, scores and volume persist through a file-backed preference store
 * across world resets. Also checks how the first-start date and the no-ads flag are stored, and
 * how scenes load by id, name and order.
 */
using System;
using System.IO;
using Assets.Scripts.Core;
using Assets.Scripts.Core.InternalControllers;
using UnityEngine;
using Xunit;

public class StatsAndScenesTests : SceneTest
{
    [Fact]
    public void StatsAndVolumesAreKeptAcrossRuns()
    {
        string file = Path.GetTempFileName();
        try
        {
            // Preferences go to a temporary file, and the path is set again after World.Reset so
            // the second launch reads the same data.
            PlayerPrefs.FilePath = file;
            Launch();
            MusicController.Initiates.SwitchVolume();
            Game.Play();
            Game.AddScore();
            Game.Lose();
            World.Reset();
            PlayerPrefs.FilePath = file;
            Launch();
            // Two launches give a start count of 2, both overall and today, while one AddScore
            // gives a best score and lifetime points of 1.
            Assert.Equal(2, PrefabController.GetCountingStart());
            Assert.Equal(2, PrefabController.GetCountingStartForToday());
            Assert.Equal(1, PrefabController.GetScoreForGameType(CONSTANTS.GameType.Hockey));
            Assert.Equal(1, PrefabController.GetAllPoints());
            // SwitchVolume from the default turns the music volume to 0, and that survives the
            // restart.
            Assert.Equal(0f, MusicController.Initiates.GetComponent<AudioSource>().volume);
        }
        finally { File.Delete(file); }
    }

    [Fact]
    public void FirstStartDateIsWrittenOnceAndTheNoAdsFlagOnlyTurnsOff()
    {
        Assert.True(PrefabController.SetFirstStartGameData());
        // Only the first call writes the date and returns true.
        Assert.False(PrefabController.SetFirstStartGameData());
        Assert.Equal(DateTime.Today.ToString("dd.MM.yyyy"), PrefabController.GetFirstStartGameData());
        Assert.Equal(DateTime.Today.AddDays(-1).ToString("dd.MM.yyyy"), PrefabController.GetPreviousDay());
        Assert.True(PrefabController.GetNoAdsItem());
        PrefabController.SetNoAdsItem(false);
        // The flag reads true while unset. Setting false keeps it true, and setting true turns it
        // false.
        Assert.True(PrefabController.GetNoAdsItem());
        PrefabController.SetNoAdsItem(true);
        Assert.False(PrefabController.GetNoAdsItem());
    }

    [Fact]
    public void ScenesLoadByIdNameNextAndPreviousKeepingWhatOutlivesLoads()
    {
        Launch();
        World.RegisterScene("Second", () => new GameObject("SecondScene"));
        var music = MusicController.Initiates;
        var oldGame = Game;
        MenuManager.Initiates.LoadLevelById(0);
        World.Step();
        World.Step();
        // After two steps the old GameManager is destroyed and a new one exists, while the music
        // controller is the same live instance.
        Assert.True(oldGame == null);
        Assert.False(Game == null);
        Assert.Same(music, MusicController.Initiates);
        Assert.False(music == null);
        // The reload counts as a second start.
        Assert.Equal(2, PrefabController.GetCountingStart());
        LevelController.GetLevelController().LoadNextLevel();
        World.Step();
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Game == null);
        LevelController.GetLevelController().LoadPreviousLevel();
        World.Step();
        Assert.Equal(0, Application.loadedLevel);
        LevelController.GetLevelController().LoadLevelByName("Second");
        World.Step();
        Assert.Equal("SecondScene", Find("SecondScene").name);
    }

    [Fact]
    public void LoadsOutOfRangeAreIgnored()
    {
        Launch();
        World.RegisterScene("Second", () => new GameObject("SecondScene"));
        var game = Game;
        // Ids 2 and 5, and a previous load from scene 0, are all out of range and leave the scene
        // and its GameManager untouched.
        MenuManager.Initiates.LoadLevelById(2);
        LevelController.GetLevelController().LoadLevelById(5);
        LevelController.GetLevelController().LoadPreviousLevel();
        World.Step();
        Assert.Same(game, Game);
        LevelController.GetLevelController().LoadNextLevel();
        World.Step();
        // With two scenes registered, a second next load from scene 1 stays there.
        LevelController.GetLevelController().LoadNextLevel();
        World.Step();
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal("SecondScene", Find("SecondScene").name);
    }
}
