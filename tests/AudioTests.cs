/*
 * Exercises the music and sound-effect controllers of a launched scene and checks their
 * AudioSource after each call. The calls cover volume toggles, stop and resume, clip choice by
 * name, group or indices, and playing without interrupting.
 */
using System.IO;
using Assets.Scripts.Core;
using Assets.Scripts.Core.InternalControllers;
using UnityEngine;
using Xunit;

public class AudioTests : SceneTest
{
    [Fact]
    public void MusicSwitchesStopsContinuesAndPlaysAClipOrAName()
    {
        Launch();
        var music = MusicController.Initiates;
        var source = music.GetComponent<AudioSource>();
        // SwitchVolume toggles. The first call stores 0 in prefs and the second restores the
        // source to 1.
        music.SwitchVolume();
        Assert.Equal(0f, PrefabController.GetMusicVolume());
        music.SwitchVolume();
        Assert.Equal(1f, source.volume);
        music.Stop();
        Assert.False(source.isPlaying);
        music.Continue();
        Assert.True(source.isPlaying);
        // After these three names the clip is MainMusic, so the unknown name leaves the previous
        // clip playing.
        foreach (var name in new[] { "GameMusic", "MainMusic", "Unknown" })
            Commands.Execute("click MusicController Play " + name, TextWriter.Null);
        Assert.Equal("MainMusic", source.clip.name);
        Commands.Execute("click MusicController Play GameMusic", TextWriter.Null);
        Assert.Equal("GameMusic", source.clip.name);
        Assert.True(source.isPlaying);
        music.Play(music.musicClips[1].AudioClip);
        Assert.Equal("GameMusic", source.clip.name);
    }

    [Fact]
    public void SoundsPlayARandomClipOfAGroupOrByIndicesAndKeepTheirVolume()
    {
        Launch();
        var noisly = NoislyController.Initiates;
        var source = noisly.GetComponent<AudioSource>();
        noisly.Play("Slap");
        Assert.Equal("Slap", source.clip.name);
        Assert.True(source.isPlaying);
        // Play(1, 0) picks by group and clip index, here the clip named Start.
        noisly.Play(1, 0);
        Assert.Equal("Start", source.clip.name);
        noisly.SwitchVolume();
        Assert.Equal(0f, PrefabController.GetNoislyVolume());
    }

    [Fact]
    public void UnknownAndEmptyGroupsPlayNothingAndPlayNoStopWaitsForTheClipToEnd()
    {
        Launch();
        var noisly = NoislyController.Initiates;
        var source = noisly.GetComponent<AudioSource>();
        // The empty group and the unknown name must both leave Slap in place.
        noisly.audioClips.Add(new NoislyController.AudioClips { name = "Empty", audioClips = new System.Collections.Generic.List<AudioClip>() });
        noisly.Play("Slap");
        noisly.Play("Empty");
        noisly.Play("Unknown");
        noisly.PlayNoStop("Win");
        Assert.Equal("Slap", source.clip.name);
        // After 0.25 s Slap has ended, so PlayNoStop can now switch to Win.
        Run(0.25f);
        noisly.PlayNoStop("Win");
        Assert.Equal("Win", source.clip.name);
        noisly.SetVolume(0.3f);
        noisly.SwitchVolume();
        Assert.Equal(0f, source.volume);
        noisly.SwitchVolume();
        Assert.Equal(1f, source.volume);
    }
}
