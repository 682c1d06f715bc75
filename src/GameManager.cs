/*
 * Acts as the central state machine and UI coordinator of the hockey mode, reached through the
 * static Initiates. Spawners, the player and the gate detectors read the state field every frame,
 * so changing it starts or stops their work. Play resets the score, the player's position, the
 * gates and the enemies, then enters Game. Lose records the best score, reports achievements,
 * shows a lose panel and snaps the camera out. TryToContiniuePlay runs after an ad and resumes
 * play after a three-second countdown, while FinishGame returns to the menu. The two camera
 * coroutines share a flag, so each zoom runs only after the opposite one has finished.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.Core.InternalControllers;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class GameManager : MonoBehaviour
{
    private Vector3 _playerStartPosition;
    private GameObject _player;


    public SpriteRenderer SpriteRendererForDeath;
    public List<AudioClip> AudioSourcesOrgan;
    private AudioSource _audioSource;

    public Text TextViewScore;
    public Text TextViewScoreLoseOnce;
    public Text TextViewScoreLoseFinish;
    public Text TextViewScoreBestResult;
    public Text TextViewBestResult;
    public Image RecordImage;

    /// <summary>
    /// Set on the first loss of a game and cleared by Play; it picks which lose panel Lose shows.
    /// </summary>
    private bool AllrdyLosing = false;

    public GameObject GameMenuPanel;
    public GameObject LoseOncePanel;
    public GameObject LoseFinishPanel;
    public Text TextViewTimer;

    private GameObject _mainCamera;

    public Animation BackgroundAnimation;


    public static GameManager  Initiates;
    private CONSTANTS.GameType gameType;

    private int _levelCurrent = 1;
    /// <summary>
    /// True while the camera is zoomed in. CameraZoomOut only acts when this is true, and
    /// CameraZoomIn only when it is false.
    /// </summary>
    private bool cameraAllRdyZoomIn = true;

    private int _score;

    public State state = State.Menu;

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

    public int GetCurrentLevel()
    {
        return _levelCurrent;
    }

    public void AddScore()
    {
        _score++;
        // All four score labels always show the same value.
        TextViewScore.text = TextViewScoreLoseOnce.text = TextViewScoreLoseFinish.text =TextViewScoreBestResult.text = _score + string.Empty;
    }

    public int GetScore()
    {
        return _score;
    }

    private void Start()
    {
        _mainCamera = GameObject.FindWithTag("MainCamera");
        _audioSource = GetComponent<AudioSource>();
        _player = GameObject.FindWithTag("Player");
        // The local start position; restarts reuse its x and y but keep the player's current z.
        _playerStartPosition = _player.transform.localPosition;


        var gates = GameObject.FindGameObjectsWithTag("Gate");

        foreach (var it in gates)
        {
            it.SetActive(false);
        }
    }

    public void TapToTapImage()
    {
        // Only Menu moves to Game here; Update also calls this when Space is pressed in the menu.
        if (state.Equals(State.Menu))
            state = State.Game;
    }

    private void Update()
    {
        if (state.Equals(State.Menu) && Input.GetKeyDown(KeyCode.Space))
        {
            TapToTapImage();
        }
    }

    public void Pause()
    {
        state = State.Pause;
    }

    public void UnpauseToLose()
    {
        // Only a paused game moves to Lose; in any other state nothing changes.
        if (state.Equals(State.Pause))
            state = State.Lose;
    }

    public IEnumerator LoseAnimation()
    {
      
        yield return new WaitForSeconds(1);
        yield return new WaitForSeconds(1);

    }
    public IEnumerator WinAnimation()
    {

        yield return new WaitForSeconds(1);
        yield return new WaitForSeconds(1);
    }


    public void Lose()
    {
        // Ignores repeated calls during one loss, for example several gate hits reported one after
        // another.
        if (state.Equals(State.Lose))
            return;


        SpriteRendererForDeath.color = Color.white;
        // The record label is read before SetScoreForGameType is called, so it shows the previous
        // best. For example, with a record of 7 and a score of 9, the label shows 7 and
        // RecordImage is enabled.
        TextViewBestResult.text = "" + PrefabController.GetScoreForGameType(CONSTANTS.GameType.Hockey);
        RecordImage.enabled = (_score > PrefabController.GetScoreForGameType(CONSTANTS.GameType.Hockey));
        PrefabController.SetScoreForGameType(CONSTANTS.GameType.Hockey, _score);

        state = State.Lose;
        _player.GetComponent<PlayerController>().RestartHero();



        var gates = GameObject.FindGameObjectsWithTag("Gate");

        foreach (var it in gates)
        {
            it.SetActive(false);
        }

        // Snaps straight to 13, the same size CameraZoomOut aims for.
        _mainCamera.GetComponent<Camera>().orthographicSize = 13;



        GooglePlayGamesServicesManager.Initiates.ReportFirstFail();

        // A score of 1 to 4 reports only the first-goal event; a score of 5 or more reports the
        // five-goal event as well.
        if (_score > 0)
        {
            GooglePlayGamesServicesManager.Initiates.ReportFirstGoal();
            if (_score > 4)
            {
                GooglePlayGamesServicesManager.Initiates.Report5Goals();
            }
        }



        // The first loss of a game shows LoseOncePanel, which offers the continue path; a second
        // loss in the same game shows LoseFinishPanel.
        if (!AllrdyLosing)
        {
            PanelsManager.Initiates.Show(LoseOncePanel);
            AllrdyLosing = true;
        }
        else
        {
            PanelsManager.Initiates.Show(LoseFinishPanel);
        }



        PanelsManager.Initiates.Close(GameMenuPanel);


        SocialController.Initiates.ShowIntersitial();

        StartCoroutine(LoseAnimation());

        GooglePlayGamesServicesManager.Initiates.ReportLeaderboardScore(_score);
    }

    public void TryToContiniuePlay()
    {


        // Resumes only when ShowUnity3DAds returns true; otherwise nothing changes and the lose
        // panel stays open.
        if (SocialController.Initiates.ShowUnity3DAds())
        {
            // Destroys every enemy, so the resumed game starts with an empty field.
            var enemies = (EnemyMovingScript[])FindObjectsOfType(typeof(EnemyMovingScript));
            foreach (var it in enemies)
            {
                Destroy(it.gameObject);
            }

            // Only clears the reference; Lose already destroyed the held puck through RestartHero.
            _player.GetComponent<PlayerController>().HockeyPuckCurrent = null;


            PanelsManager.Initiates.Close(LoseOncePanel);
            PanelsManager.Initiates.Show(GameMenuPanel);

            // Does nothing while cameraAllRdyZoomIn is false, which is the case once a game has
            // zoomed out.
            StartCoroutine(CameraZoomOut());

            StartCoroutine(BackTimer());
            // Continue runs after 3 seconds, in step with the BackTimer countdown. The state stays
            // Lose until then, so the spawners and the player stay idle.
            Invoke("Continue", 3);
           
        }
    }


    public IEnumerator BackTimer()
    {
        TextViewTimer.text = "3";
        yield return new WaitForSeconds(1);
        TextViewTimer.text = "2";
        yield return new WaitForSeconds(1);
        TextViewTimer.text = "1";
        yield return new WaitForSeconds(1);
        TextViewTimer.text = string.Empty;
        // An alpha of zero hides the death overlay that Lose made visible.
        SpriteRendererForDeath.color = new Color(1, 1, 1, 0);
    }

    private void Continue()
    {
        var gates = GameObject.FindGameObjectsWithTag("Gate");
        foreach (var it in gates)
        {
            it.SetActive(true);
        }

        // Resets only x and y, so the player keeps its depth.
        _player.transform.localPosition = new Vector3(_playerStartPosition.x, _playerStartPosition.y, _player.transform.localPosition.z);

        StartCoroutine(CameraZoomOut());

        state = State.Game;
        RandomSound();

    }
      
    private void RandomSound()
    {
        // The integer Random.Range excludes its upper bound, so every clip can be picked; an empty
        // list makes the indexing throw.
        _audioSource.clip = AudioSourcesOrgan[UnityEngine.Random.Range(0, AudioSourcesOrgan.Count)];
        _audioSource.Play();
    }

    public void FinishGame()
    {
        // Menu state stops the spawners and player input from the next Update.
        state = State.Menu;

        BackgroundSpawnArea.Initiates.RestartTimerForColorChange();
        var gates = GameObject.FindGameObjectsWithTag("Gate");

        foreach (var it in gates)
        {
            it.SetActive(false);
        }

        // Zooming back in re-arms the zoom-out of the next game.
        StartCoroutine(CameraZoomIn());
    }

    public void Play()
    {
        var gates = GameObject.FindGameObjectsWithTag("Gate");

        foreach (var it in gates)
            it.SetActive(true);

        var planes = GameObject.FindGameObjectsWithTag("Plane");

        foreach (var it in planes)
            it.SetActive(false);



        // Places the first gate at once, and resets the gate timer, instead of waiting for the
        // gate spawner's interval.
        GateSpawnController.Initiates.SpawnGate();

        _player.transform.localPosition = new Vector3(_playerStartPosition.x, _playerStartPosition.y, _player.transform.localPosition.z);

        BackgroundAnimation.Play();
        SpriteRendererForDeath.color = new Color(1, 1, 1, 0);

        StartCoroutine(CameraZoomOut());

        // The score and the difficulty are reset before the state becomes Game, so the next spawns
        // start from the starting values.
        _score = 0;
        EnemySpawnController.Initiates.ReSkin();
        TextViewScore.text = TextViewScoreLoseOnce.text = TextViewScoreLoseFinish.text = TextViewScoreBestResult.text = _score + string.Empty;

        AllrdyLosing = false;

        state = State.Game;

        // Enemies left from the previous game are destroyed here; Destroy takes effect at the end
        // of the frame.
        var enemies = (EnemyMovingScript[])FindObjectsOfType(typeof(EnemyMovingScript));
        foreach (var it in enemies)
        {
            Destroy(it.gameObject);
        }
        RandomSound();
    }

    private IEnumerator CameraZoomOut()
    {
        if (cameraAllRdyZoomIn)
        {
            // 100 steps of 0.01 s move the size from its current value to 13. For example,
            // starting at 9, each step adds 0.04. Each wait lasts at least one frame, so the zoom
            // can take longer than one second.
            float stepForTime = 0.01f;
            float allTime = 1;
            float stepCount = allTime / stepForTime;
            float cameraDeltaZoom = 13 - _mainCamera.GetComponent<Camera>().orthographicSize;
            float cameraStepSize = cameraDeltaZoom / stepCount;
            for (float k = 0; k < stepCount; k++)
            {
                _mainCamera.GetComponent<Camera>().orthographicSize += cameraStepSize;
                yield return new WaitForSeconds(stepForTime);
            }
            // The flag flips only after the whole loop has run.
            cameraAllRdyZoomIn = false;
        }
    }
    private IEnumerator CameraZoomIn()
    {
        if (!cameraAllRdyZoomIn)
        {
            // This makes one step of one second: the size jumps to 9 at once, and the flag is set
            // one second later.
            float stepForTime = 1f;
            float allTime = 1;
            float stepCount = allTime / stepForTime;
            float cameraDeltaZoom = _mainCamera.GetComponent<Camera>().orthographicSize - 9;
            float cameraStepSize = cameraDeltaZoom / stepCount;
            for (float k = 0; k < stepCount; k++)
            {
                _mainCamera.GetComponent<Camera>().orthographicSize -= cameraStepSize;
                yield return new WaitForSeconds(stepForTime);
            }
            cameraAllRdyZoomIn = true;
        }
    }


    public void Win()
    {
        NoislyController.Initiates.Play("Win");
        state = State.Win;
        StartCoroutine(WinAnimation());

        GooglePlayGamesServicesManager.Initiates.ReportAllLeaderboard();
    }

    /// <summary>
    /// The values other components compare against through Initiates.state.
    /// </summary>
    public enum State
    {
        Menu, Game, Pause, Lose, Win
    }
}
