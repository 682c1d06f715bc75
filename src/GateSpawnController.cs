/*
 * Spawns gate prefabs at this object's position and the player's depth, under ParentForGates,
 * while the game state is Game. The timer fires once it passes TimeForSpawnGate, and SpawnGate
 * resets it. As a result, a direct call to SpawnGate, as GameManager.Play makes, also restarts the
 * wait. CountOfSpawningGate counts every spawn and is never reset in this class.
 */
using UnityEngine;

public class GateSpawnController : MonoBehaviour
{
    public GameObject GatePrefab;
    public int CountOfSpawningGate;
    public float TimeForSpawnGate = 2f;
    private float _currentTimeForSpawnGate;
    public GameObject ParentForGates;
    private GameObject _player;

    public static GateSpawnController Initiates;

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
    }

    private void Update()
    {
        if (!GameManager.Initiates.state.Equals(GameManager.State.Game))
            return;
        SpawnedTimer();
    }

    private void SpawnedTimer()
    {
        _currentTimeForSpawnGate += Time.deltaTime;
        if (_currentTimeForSpawnGate > TimeForSpawnGate)
        {
            Spawn();
        }

    }

    public void SpawnGate()
    {
        CountOfSpawningGate++;
        var gate = Instantiate(GatePrefab);
        // Reset here rather than in SpawnedTimer, so both timed and direct spawns restart the
        // interval.
        _currentTimeForSpawnGate = 0;
        gate.transform.position = transform.position;
        gate.transform.position = new Vector3(gate.transform.position.x, gate.transform.position.y, _player.transform.position.z);
        gate.transform.parent = ParentForGates.transform;
    }

    private void Spawn()
    {
        SpawnGate();
    }
}
