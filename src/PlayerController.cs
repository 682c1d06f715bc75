/*
 * Moves the player toward the mouse while the button is held and shoots the held puck on release,
 * only in the Game state. The held puck is a child kept at a stored local position. HockeyPuckMove
 * detaches it, makes it visible, adds VelocityForHockeyPuck and clears HockeyPuckCurrent. That
 * starts a cooldown which fills ImageProgressBar and then spawns a new, invisible held puck. The
 * Animator bool HockeyPuck tracks whether a puck is held, and GatePuckDetector reads
 * HockeyPuckCurrent to decide between a goal and a loss.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TouchPhase = UnityEngine.TouchPhase;

[RequireComponent(typeof(CircleCollider2D))]
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Animator))]
public class PlayerController : MonoBehaviour
{
    private const string HockeyPuckState = "HockeyPuck";

    public GameObject HockeyPuckPrefab;
    /// <summary>
    /// Null while no puck is held; non-null means the player carries one.
    /// </summary>
    public GameObject HockeyPuckCurrent;

    public float CoolDownForHockeyPuck = 0.5f;
    private Vector3 _localPositionForHockeyPuck;
    private float _currentCoolDownForHockeyPuck;

    private Animator _animator;

    public Vector2 VelocityForHockeyPuck;
    public Vector3 DeltaForVision = new Vector3(0, 1f, 0);

    //Mouse
    private bool _draging;
    private Vector3 _lastMousePosition;

    public Image ImageProgressBar;
    public float FollowingSpeed = 20f;
    public float ForwardSpeed = 10f;

    private void Start()
    {

            // Needs a puck assigned in the inspector; its local position becomes the spawn point
            // for every later puck.
            _localPositionForHockeyPuck = HockeyPuckCurrent.transform.localPosition;
            _animator = GetComponent<Animator>();
            _animator.SetBool(HockeyPuckState, true);
    }


    private void Update()
    {
        if (!GameManager.Initiates.state.Equals(GameManager.State.Game))
            return;

        WorkWhitMouse();

        if (HockeyPuckCurrent == null)
        {
            _currentCoolDownForHockeyPuck += Time.deltaTime;
            // The fill rises from 0 to 1 over the cooldown; for example, 0.25 s into a 0.5 s
            // cooldown gives 0.5.
            ImageProgressBar.fillAmount = _currentCoolDownForHockeyPuck / CoolDownForHockeyPuck;
        }
        // While a puck is held, the counter stays at zero after SpawnHockeyPuck, so only the else
        // branch runs, and it does nothing.
        if (_currentCoolDownForHockeyPuck > CoolDownForHockeyPuck)
        {
            if (HockeyPuckCurrent == null)
            {

                SpawnHockeyPuck();
            }
        }
        else
        {
            if (HockeyPuckCurrent == null)
            {

                _animator.SetBool(HockeyPuckState, false);
            }
        }

    }

    private void SpawnHockeyPuck()
    {
        var puck = Instantiate(HockeyPuckPrefab);
        puck.transform.parent = transform;
        puck.transform.localPosition = _localPositionForHockeyPuck;
        puck.transform.localScale = Vector3.one;
        HockeyPuckCurrent = puck;

        _currentCoolDownForHockeyPuck = 0;
        // The held puck is fully transparent and becomes visible only when shot.
        HockeyPuckCurrent.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        _animator.SetBool(HockeyPuckState, true);
    }

    private void HockeyPuckMove()
    {
        if (HockeyPuckCurrent == null)
        {

            Assets.Scripts.Core.NoislyController.Initiates.Play("Stop");
            return;
        }

        Assets.Scripts.Core.NoislyController.Initiates.Play("Slap");

        // Unparenting first stops the shot puck from following the player.
        HockeyPuckCurrent.transform.parent = null;
        _animator.SetBool(HockeyPuckState, false);
        HockeyPuckCurrent.GetComponent<SpriteRenderer>().color = Color.white;
        // The velocity is added in world space, whatever the player's rotation.
        HockeyPuckCurrent.GetComponent<Rigidbody2D>().velocity += VelocityForHockeyPuck;
        HockeyPuckCurrent = null;
    }

    public void RestartHero()
    {
        _animator.SetBool(HockeyPuckState, false);
        Destroy(HockeyPuckCurrent);
        HockeyPuckCurrent = null;
    }

    private void WorkWhitMouse()
    {
        if (Input.GetMouseButton(0))
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, 0);
            var currentMousePos = Input.mousePosition;
            var deltaMousePosition = Input.mousePosition - _lastMousePosition;
            // Began is reported only on the frame the button goes down, so a drag can start only
            // there. Movement with a squared length above 1 counts as Moved.
            TouchPhase phase = Input.GetMouseButtonDown(0) ? TouchPhase.Began :
                deltaMousePosition.sqrMagnitude > 1f ? TouchPhase.Moved : TouchPhase.Stationary;
            transform.position = new Vector3(transform.position.x, transform.position.y, 0);

            var worldPos = Camera.main.ScreenToWorldPoint(currentMousePos);
            var touchPos = new Vector2(worldPos.x, worldPos.y);

            if (phase == TouchPhase.Began && !_draging)
            {

                Assets.Scripts.Core.NoislyController.Initiates.Play("Start");

                _draging = true;
            }

            if (_draging)
            {
                FollowToTouchPosition(touchPos);
            }
            _lastMousePosition = Input.mousePosition;
        }
        else
        {
            // Releasing after a drag shoots the puck, or plays the Stop sound if no puck is held.
            if (_draging)
            {
                HockeyPuckMove();
            }
            transform.eulerAngles = Vector3.zero;
            _draging = false;
        }
    }
    /// <summary>
    /// The touch counterpart of WorkWhitMouse for the first touch: Began starts a drag, Ended
    /// shoots and resets the rotation.
    /// </summary>
    private void WorkWhitTouches()
    {
        if (Input.touchCount > 0)
        {

            transform.position = new Vector3(transform.position.x, transform.position.y, 0);
            var worldPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            var touchPos = new Vector2(worldPos.x, worldPos.y);



            if (Input.GetTouch(0).phase == TouchPhase.Began && !_draging)
            {

                Assets.Scripts.Core.NoislyController.Initiates.Play("Start");

                _draging = true;
            }

            if (Input.GetTouch(0).phase == TouchPhase.Ended && _draging)
            {
                HockeyPuckMove();

                transform.eulerAngles = Vector3.zero;
                _draging = false;
            }

            if (_draging)
            {
                FollowToTouchPosition(touchPos);
            }
        }
        else
        {


        }
    }

    public void FollowToTouchPosition(Vector3 touchPos)
    {
        MoveToPoint(touchPos);
    }

    public void MoveToPoint(Vector3 point)
    {

        Assets.Scripts.Core.NoislyController.Initiates.PlayNoStop("Start");



        // The target is raised by DeltaForVision before moving, so by default the player settles
        // one unit above the pointer.
        point += DeltaForVision;
        // The step caps the speed; for example, at 20 units per second and 0.016 s per frame, the
        // player moves at most 0.32 units.
        float step = FollowingSpeed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, point, step);
        // The aim point is pushed three more offsets up, so the facing points toward a spot above
        // the movement target.
        point += DeltaForVision * 3f;

        var X = point.x - transform.position.x;
        // Doubling the x difference strengthens the sideways tilt.
        X *= 2;
        var Y = point.y - transform.position.y;

        // A zero offset has no direction, so the rotation is reset instead.
        if (Math.Abs(X) + Math.Abs(Y) > 0f)
        {
            var angle = (float)Math.Atan2(Y, X);
            var angleInDegrees = angle * Mathf.Rad2Deg;
            // Subtracting 90 degrees makes a point straight above give zero rotation: with X = 0
            // and Y > 0, atan2 gives 90 degrees, which becomes 0.
            var targetAngle = angleInDegrees - 90f;
            transform.eulerAngles = new Vector3(0, 0, targetAngle);
        }
        else
        {
            transform.eulerAngles = Vector3.zero;
        }
    }

}
