/*
 * Checks that the best score kept for a game type and the lifetime points total are both fed by
 * the same setter.
 */
using Assets.Scripts.Core.InternalControllers;
using Xunit;

public class PrefabControllerTests : SceneTest
{
    [Fact]
    public void BestScoreKeepsTheHighestWhileEveryScoreAddsToLifetimePoints()
    {
        // An unset best score reads as -1.
        Assert.Equal(-1, PrefabController.GetScoreForGameType(CONSTANTS.GameType.Hockey));
        PrefabController.SetScoreForGameType(CONSTANTS.GameType.Hockey, 0);
        Assert.Equal(0, PrefabController.GetScoreForGameType(CONSTANTS.GameType.Hockey));
        PrefabController.SetScoreForGameType(CONSTANTS.GameType.Hockey, 5);
        PrefabController.SetScoreForGameType(CONSTANTS.GameType.Hockey, 3);
        Assert.Equal(5, PrefabController.GetScoreForGameType(CONSTANTS.GameType.Hockey));
        // Lifetime points add up every recorded score, 0 + 5 + 3 = 8, even though the best score
        // stayed 5.
        Assert.Equal(8, PrefabController.GetAllPoints());
    }
}
