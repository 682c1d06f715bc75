/*
 * Drives the panel managers and slide animation of a launched scene and checks focus, active
 * state, tint and anchored x after simulated time. Sliding panels move horizontally by the width
 * W, while the two lose panels appear and close at once. Escape handling is tested last, closing a
 * focused panel before quitting.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.InternalControllers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelTests : SceneTest
{
    static PanelMovingParams Params(string panel) => Find(panel).GetComponent<PanelMovingParams>();
    static float X(string panel) => Find(panel).GetComponent<RectTransform>().anchoredPosition.x;

    [Fact]
    public void PanelsShowAndCloseByTheirTypeWithAClickEachTime()
    {
        Launch();
        var panels = PanelsManager.Initiates;
        var click = NoislyController.Initiates.GetComponent<AudioSource>();
        // Closing unfocuses the menu at once with a Click sound and slides it to -1080 within 1.5
        // s. Show brings it back to 0.
        panels.Close(Find("MainMenuPanel"));
        Assert.False(Params("MainMenuPanel").OnFocus);
        Assert.Equal("Click", click.clip.name);
        Run(1.5f);
        Assert.Equal(-1080f, X("MainMenuPanel"));
        panels.Show(Find("MainMenuPanel"));
        Run(1.5f);
        Assert.Equal(0f, X("MainMenuPanel"));
        Assert.True(Params("MainMenuPanel").OnFocus);
        // The lose panels toggle active state instantly with a gray tint.
        foreach (var name in new[] { "LoseOncePanel", "LoseFinishPanel" })
        {
            panels.Show(Find(name));
            Assert.True(Find(name).activeSelf && Params(name).OnFocus);
            Assert.Equal(Color.gray, Find(name).GetComponent<Image>().color);
            Assert.True(click.isPlaying);
            panels.Close(Find(name));
            Assert.False(Find(name).activeSelf || Params(name).OnFocus);
        }
    }

    [Fact]
    public void SlidesOvershootThenSettleAndACallWhileSlidingIsIgnored()
    {
        Launch();
        // W is 1080. A left slide overshoots to about -1123.2 (4% beyond W) at 0.6 s and then
        // settles. The UP call made mid-slide is ignored, so y stays 0.
        Assert.Equal(1080, MoveController.GetMoveController().W);
        var panel = Find("MainMenuPanel");
        MoveController.GetMoveController().MoveSide(CONSTANTS.SIDE.LEFT, panel);
        Run(0.6f);
        Assert.Equal(-1123.2f, X("MainMenuPanel"), 1);
        MoveController.GetMoveController().MoveSide(CONSTANTS.SIDE.UP, panel);
        Run(0.4f);
        Assert.Equal(-1058.4f, X("MainMenuPanel"), 1);
        Run(0.4f);
        Assert.Equal(-1080f, X("MainMenuPanel"));
        Assert.Equal(0f, panel.GetComponent<RectTransform>().anchoredPosition.y);
        // MoveToShow returns the panel to x 0 within 1.4 s.
        MoveController.GetMoveController().MoveToShow(CONSTANTS.SIDE.DOWN, panel);
        Run(1.4f);
        Assert.Equal(0f, X("MainMenuPanel"));
    }

    [Fact]
    public void ABackdropImageIsAddedWhenMissingAndCloseClearsItsTint()
    {
        Launch();
        // Each controller adds a tinted Image to a bare panel. Closing leaves alpha 0 and the
        // panel inactive.
        foreach (var show in new System.Action<GameObject>[]
                 { p => DisplayController.GetDisplayController().DisplayPanel(true, Color.white, p),
                   p => ManifestationController.GetManifestationController().DisplayPanel(true, Color.white, p) })
        {
            var panel = new GameObject("Backdrop");
            panel.AddComponent<RectTransform>();
            show(panel);
            Assert.Equal(Color.white, panel.GetComponent<Image>().color);
            DisplayController.GetDisplayController().ClosePanel(true, Color.white, panel);
            ManifestationController.GetManifestationController().ClosePanel(true, Color.white, panel);
            Assert.Equal(new Color(1, 1, 1, 0), panel.GetComponent<Image>().color);
            Assert.False(panel.activeSelf);
        }
    }

    [Fact]
    public void EscapeClosesTheFocusedClosablePanelElseQuitsInTheFirstScene()
    {
        Launch();
        PanelsManager.Initiates.Show(Find("LoseOncePanel"));
        // Escape closes the focused LoseOncePanel without quitting. A second Escape, with nothing
        // closable focused, requests quit.
        Input.PressKey(KeyCode.Escape);
        World.Step();
        Assert.False(Params("LoseOncePanel").OnFocus);
        Assert.False(World.QuitRequested);
        Input.PressKey(KeyCode.Escape);
        World.Step();
        Assert.True(World.QuitRequested);
    }
}
