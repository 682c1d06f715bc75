/*
 * Drives the rink scene through the shared test world. Enemies spawn and chase the skater, pucks
 * and the clear area destroy them, goals and blocks appear on timers, the rig scrolls until a
 * loss, and the camera tracks the skater. Most tests call Untouchable after Play so that timed
 * runs are not cut short by a loss.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RinkTests : SceneTest
{
    static Transform Player => Find("Player").transform;

    [Fact]
    public void EnemiesSpawnChaseTheSkaterAndFallAwayOncePassed()
    {
        Launch();
        Game.Play();
        Untouchable();
        // Just over the two-second spawn interval, so exactly one enemy is expected.
        Run(2.1f);
        Assert.Equal(1, Count("Enemy"));
        var enemy = One<EnemyMovingScript>();
        Assert.Equal("Rig", enemy.transform.parent.name);
        float before = Vector2.Distance(enemy.transform.position, Player.position);
        Run(0.2f);
        Assert.True(Vector2.Distance(enemy.transform.position, Player.position) < before);
        // Placed three units below the skater, the enemy is expected to keep moving downward, away
        // from the skater, rather than turn back.
        enemy.transform.position = Player.position + new Vector3(0, -3, 0);
        Run(0.1f);
        Assert.True(enemy.GetComponent<Rigidbody2D>().velocity.y < 0);
        // Setting the state directly, without Lose, is enough for the next physics step to freeze
        // the enemy's body.
        Game.state = GameManager.State.Menu;
        World.Step();
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, enemy.GetComponent<Rigidbody2D>().constraints);
    }

    [Fact]
    public void AShotPuckDestroysTheEnemyItHits()
    {
        Launch();
        Game.Play();
        var enemy = Object.Instantiate(Prefab<EnemyMovingScript>());
        enemy.transform.SetParent(Find("Rig").transform);
        enemy.transform.position = Player.position + new Vector3(0, 4, 0);
        // Zero speed keeps the enemy still, four units above the skater, so the shot's path to it
        // is known.
        enemy.GetComponent<EnemyMovingScript>().FollowingSpeed = 0;
        Shoot();
        Run(0.3f);
        Assert.True(enemy == null);
        Assert.Equal(GameManager.State.Game, Game.state);
        Assert.Equal(0, Count("HockeyPuck"));
    }

    [Fact]
    public void EnemyContactOutsidePlayDoesNotLoseAndTheBoostComesOnceAndGoesBack()
    {
        Launch();
        Game.Play();
        Untouchable();
        var enemy = Object.Instantiate(Prefab<EnemyMovingScript>()).GetComponent<EnemyMovingScript>();
        enemy.transform.position = Player.position + new Vector3(0, 5, 0);
        World.Step();
        // An enemy starting five units away gets 7 on its first step. After 1.1 seconds it is back
        // at 3, and a second placement does not raise it again.
        Assert.Equal(7f, enemy.FollowingSpeed);
        Run(1.1f);
        Assert.Equal(3f, enemy.FollowingSpeed);
        enemy.transform.position = Player.position + new Vector3(0, 5, 0);
        World.Step();
        Assert.Equal(3f, enemy.FollowingSpeed);
        Game.state = GameManager.State.Menu;
        // The collider is turned back on so the contact really happens. In the menu state it only
        // plays the skater's sound and leaves the state alone.
        Player.GetComponent<Collider2D>().enabled = true;
        enemy.transform.position = Player.position;
        World.Step();
        Assert.Equal(GameManager.State.Menu, Game.state);
        Assert.True(Player.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void FractionalCountsSpawnRoundedUpDifficultyStepsEveryTenSecondsAndReSkinResets()
    {
        Launch();
        Game.Play();
        Untouchable();
        var spawner = EnemySpawnController.Initiates;
        spawner.CountForSpawnEnemy = 1.3f;
        // A count of 1.3 yields two enemies after one interval, so fractional counts round up.
        Run(2.05f);
        Assert.Equal(2, Count("Enemy"));
        Run(8f);
        // After 10.05 seconds in total, one difficulty step has run: count 1.3 + 0.3 = 1.6 and
        // interval 2 - 0.1 = 1.9.
        Assert.Equal(1.6f, spawner.CountForSpawnEnemy, 3);
        Assert.Equal(1.9f, spawner.TimeForSpawnEnemy, 3);
        // Starting a new game puts both values back to their base of 1 and 2.
        Game.Play();
        Assert.Equal(1f, spawner.CountForSpawnEnemy);
        Assert.Equal(2f, spawner.TimeForSpawnEnemy);
    }

    [Fact]
    public void GoalsComeEveryTwoSecondsWithOneSpriteSetAndALogo()
    {
        Launch();
        Game.Play();
        Untouchable();
        Assert.Equal(1, Count("Gate"));
        Run(2.05f);
        Assert.Equal(2, Count("Gate"));
        foreach (var looks in GameObject.FindGameObjectsWithTag("Gate").Select(g => g.GetComponent<RandomGatesGeneration>()))
        {
            Assert.Equal("Gates", looks.transform.parent.name);
            // Single fails on zero or several matches, so the goal's sprite must come from exactly
            // one set, and that set's circle sprites must match too.
            var set = looks.CustomListOfSprites.Single(s => s.Gate == looks.GetComponent<SpriteRenderer>().sprite);
            Assert.Same(set.FirstCircle, looks.FirstCircle.GetComponent<SpriteRenderer>().sprite);
            Assert.Same(set.MiddleMiniCircle, looks.MiddleMiniCircle.GetComponent<SpriteRenderer>().sprite);
            Assert.Contains(looks.Logo.GetComponent<SpriteRenderer>().sprite, looks.Logos);
        }
    }

    [Fact]
    public void TheRinkScrollsSpawnsRisingBlocksAndStopsOnLose()
    {
        Launch();
        var rig = Find("Rig").transform;
        float start = rig.position.y;
        Run(1.1f);
        // Even without Play the rig scrolls, 3.3 units in 1.1 seconds, which is three units per
        // second.
        Assert.Equal(3.3f, rig.position.y - start, 1);
        Assert.True(Game.BackgroundAnimation.isPlaying);
        var blocks = World.Objects.Where(g => g.activeInHierarchy && g.GetComponent<BlockMovingScript>() != null).ToList();
        Assert.Equal(2, blocks.Count);
        Assert.True(blocks[0].transform.localPosition.y > 0);
        Game.Play();
        Game.Lose();
        World.Step();
        float stopped = rig.position.y;
        Run(1f);
        Assert.Equal(stopped, rig.position.y);
        Assert.False(Game.BackgroundAnimation.isPlaying);
        Assert.Equal(2, World.Objects.Count(g => g.GetComponent<BlockMovingScript>() != null && g.activeInHierarchy));
    }

    [Fact]
    public void BlocksGoAfterFifteenSecondsButLaterWhileLosing()
    {
        Launch();
        Run(0.6f);
        var first = One<BlockMovingScript>();
        Run(15f);
        // Blocks are destroyed fifteen seconds after they appear. During a loss they stay, and
        // they go only after FinishGame and another fifteen seconds.
        Assert.True(first == null);
        var second = One<BlockMovingScript>();
        Game.Play();
        Game.Lose();
        Run(15f);
        Assert.False(second == null);
        Game.FinishGame();
        Run(15f);
        Assert.True(second == null);
    }

    [Fact]
    public void TheColourChangesEveryThirtySecondsOfPlayUnlessThereIsOnlyOneSprite()
    {
        Launch();
        var area = BackgroundSpawnArea.Initiates;
        Game.Play();
        Untouchable();
        Run(31f);
        // After 31 seconds of play, the area's last child shows a sprite other than the first.
        Assert.NotSame(area.SpritesForBack[0], area.transform.GetChild(area.transform.childCount - 1).GetComponent<SpriteRenderer>().sprite);
        // Removing entries 1 and 2 leaves a single sprite, which is expected to stay in place
        // after another 31 seconds.
        area.SpritesForBack.RemoveRange(1, 2);
        Game.FinishGame();
        Game.Play();
        Run(31f);
        Assert.Same(area.SpritesForBack[0], area.transform.GetChild(area.transform.childCount - 1).GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void TheCameraFollowsTheSkatersXWithinItsBounds()
    {
        Launch();
        var camera = Camera.main;
        Player.localPosition = new Vector3(3, -4, 0);
        Run(1f);
        // With the skater at x 3 the camera stops at 0.5, and with the skater at x -3 it stops at
        // -0.5, so the followed x is clamped.
        Assert.Equal(0.5f, camera.transform.position.x, 3);
        Player.localPosition = new Vector3(-3, -4, 0);
        Run(1f);
        Assert.Equal(-0.5f, camera.transform.position.x, 3);
        camera.orthographicSize = 13;
        Run(1f);
        // With the skater still at -3, an orthographic size of 13 moves the camera to 1.5, so its
        // position depends on the view size as well.
        Assert.Equal(1.5f, camera.transform.position.x, 3);
    }

    [Fact]
    public void TheClearAreaDestroysEnemiesPucksAndGoalsThatReachIt()
    {
        Launch();
        var clear = Find("ClearArea").transform.position;
        var enemy = Object.Instantiate(Prefab<EnemyMovingScript>());
        var puck = Object.Instantiate(Find("Player").GetComponent<PlayerController>().HockeyPuckPrefab);
        GateSpawnController.Initiates.SpawnGate();
        var gate = GameObject.FindGameObjectsWithTag("Gate").Single();
        foreach (var go in new[] { enemy, puck, gate }) go.transform.position = clear;
        World.Step();
        Assert.True(enemy == null && puck == null && gate == null);
    }
}
