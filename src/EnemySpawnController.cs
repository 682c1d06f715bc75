/*
 * Spawns enemies in waves, but only while the game state is Game. A spawn timer fires a wave every
 * TimeForSpawnEnemy seconds. A separate difficulty timer raises the wave size and shortens that
 * interval every TimeForDiff seconds. Each enemy is a random prefab, placed at a random offset
 * around this object, at the player's depth, under this object's grandparent. Start records the
 * inspector values so that ReSkin can restore them when a new game begins, and the static
 * Initiates field holds the single instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawnController : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; any later instance destroys only its own component, not its
    /// GameObject.
    /// </summary>
    public static EnemySpawnController Initiates;

    public List<GameObject> EnemyPrefabs;

    public float TimeForSpawnEnemy = 2f;
    /// <summary>
    /// Overwritten in Start with the inspector value, so this initializer has no effect; ReSkin
    /// restores the interval from it.
    /// </summary>
    private float StartTimeForSpawnEnemy = 2f;
    public float DeltaForTimeSpawnEnemy = -0.1f;
    private float _currentTimeForSpawnEnemy;
    public float CountForSpawnEnemy = 1f;
    /// <summary>
    /// Overwritten in Start like the interval above; this is the wave size that ReSkin restores.
    /// </summary>
    private float StartCountForSpawnEnemy = 2f;
    public float DeltaForCountSpawnEnemy = 0.3f;

    private GameObject _player;

    public float TimeForDiff = 10f;
    private float _currentTimeForDiff;


    public void Awake()
    {
        if (Initiates == null)
        {
            Initiates = this;
        }
        else if (!Initiates.Equals(this))
        {
            Destroy(this);
        }
    }

    private void Start()
    {
        _player = GameObject.FindWithTag("Player");
        StartTimeForSpawnEnemy = TimeForSpawnEnemy;
        StartCountForSpawnEnemy = CountForSpawnEnemy;
    }

    private void Update()
    {
        if (!GameManager.Initiates.state.Equals(GameManager.State.Game))
            return;
        DiffControll();
        SpawnedTimer();
    }

    private void DiffControll()
    {
        _currentTimeForDiff += Time.deltaTime;
        if (_currentTimeForDiff > TimeForDiff)
        {
            _currentTimeForDiff = 0;
            UpDiff();
        }
    }

    private void UpDiff()
    {
        // With defaults, after 10 s: count 1.3 and interval 1.9 s; after 50 s: count 2.5, interval
        // 1.5 s. The interval stops at its last value above zero.
        CountForSpawnEnemy += DeltaForCountSpawnEnemy;
        if (TimeForSpawnEnemy + DeltaForTimeSpawnEnemy > 0)
            TimeForSpawnEnemy += DeltaForTimeSpawnEnemy;
    }

    private void SpawnedTimer()
    {
        _currentTimeForSpawnEnemy += Time.deltaTime;
        // The timer is set to zero after a wave, so any time past the interval is dropped rather
        // than carried into the next wait.
        if (_currentTimeForSpawnEnemy > TimeForSpawnEnemy)
        {
            Spawn();
            _currentTimeForSpawnEnemy = 0;
        }
    }

    private void SpawnEnemy()
    {
        var enemy = Instantiate(EnemyPrefabs[Random.Range(0, EnemyPrefabs.Count)]);
        enemy.transform.position = transform.position;
        float WidthPlayground = 12;
        float HeighPlayground = 9;

        // The offset is uniform within plus or minus 12 on x and plus or minus 9 on y around the
        // spawner.
        enemy.transform.position += new Vector3(Random.Range(-WidthPlayground, WidthPlayground), Random.Range(-HeighPlayground, HeighPlayground), 0);
        enemy.transform.position = new Vector3(enemy.transform.position.x, enemy.transform.position.y, _player.transform.position.z);
        // Needs this object to have both a parent and a grandparent, since transform.parent.parent
        // is read directly.
        enemy.transform.parent = transform.parent.parent;
    }

    private void Spawn()
    {
        // The count is a float, so the loop runs once for each integer below it: 1.0 spawns 1
        // enemy, 1.3 spawns 2, 2.5 spawns 3.
        for (int i = 0; i < CountForSpawnEnemy; i++)
            SpawnEnemy();
    }

    public void ReSkin()
    {
        // Restores only the interval and the count; the spawn and difficulty timers keep their
        // current values.
        TimeForSpawnEnemy = StartTimeForSpawnEnemy;
        CountForSpawnEnemy = StartCountForSpawnEnemy;
    }

}
