/*
 * Runs a text command session through Commands.Execute: it clicks Play, drags to shoot, waits and
 * prints the scene, then checks the score, the losing panel and the quit request.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class HostTests : SceneTest
{
    [Fact]
    public void ASessionOfCommandsScoresLosesAndQuits()
    {
        Launch();
        var shown = new StringWriter();
        foreach (var line in new[] { "click GameManager Play # the Play button", "wait 0.5", "down 540 300", "move 560 300", "up", "wait 2", "show" })
            Commands.Execute(line, shown);
        Assert.Contains("text Score: 1", shown.ToString());
        Assert.Contains("player: at (0.", shown.ToString());
        // Eight seconds without a goal ends in Lose. The first Escape closes the panel and the
        // second requests quit.
        foreach (var line in new[] { "wait 8", "show", "key Escape", "key Escape" })
            Commands.Execute(line, shown);
        Assert.Contains("state: Lose", shown.ToString());
        Assert.Contains("panel LoseOncePanel: focused at (0, 0)", shown.ToString());
        Assert.True(World.QuitRequested);
    }
}
