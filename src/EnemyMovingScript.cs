/*
 * Chases the object tagged Player, with the Rigidbody2D frozen whenever the state is not Game.
 * Once the player is above it, the enemy stops chasing and falls while still facing the player.
 * Coming within AccelerationDistance gives one temporary speed boost. Touching the player, or
 * touching a puck while the player holds one, calls Lose.
 */
using UnityEngine;

public class EnemyMovingScript : MonoBehaviour {

	private GameObject _player;
	public float FollowingSpeed = 10f;
	public float AccelerationDistance = 6f;
	public float AccelerationForce = 4f;
	public float TimeForAcceleration = 1f;

	/// <summary>
	/// Set after the boost so each enemy accelerates at most once.
	/// </summary>
	private bool _allRdyAcceleration = false;
	private bool LostPlayer = false;

	void Start () 
	{
		_player = GameObject.FindWithTag ("Player");
	}


	void Update () 
	{
		if (!GameManager.Initiates.state.Equals (GameManager.State.Game)) 
		{
			GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
			return;
		}
		GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.None;
		if (!LostPlayer) {
			MoveToPlayer ();		
		} 
		else 
		{
			MoveToDown();
		}
		if (!_allRdyAcceleration) {
			if(Vector2.Distance(transform.position, _player.transform.position) < AccelerationDistance)
			{
				// The boost lasts TimeForAcceleration seconds: 10 plus 4 gives 14 until
				// GetBackSpeed subtracts 4 again.
				FollowingSpeed+=AccelerationForce;
				Invoke("GetBackSpeed", TimeForAcceleration);
				_allRdyAcceleration=true;
			}		
		}
	}

	public void MoveToDown()
	{
		transform.LookAt (_player.transform.position);
		float deltaX = _player.transform.position.x - transform.position.x;
		float deltaY = _player.transform.position.y - transform.position.y;
		float angle = (float)System.Math.Atan2 (deltaY, deltaX);
		float angleInDegrees = angle * Mathf.Rad2Deg;
		// Atan2 measures from the +x axis, so subtracting 90 degrees points the local up axis at
		// the player; this replaces the LookAt rotation.
		transform.eulerAngles = new Vector3 (0f, 0f, angleInDegrees - 90f);
		
		// Falls at half the current FollowingSpeed, driven by velocity rather than by moving the
		// transform.
		GetComponent<Rigidbody2D>().velocity = Vector2.down * FollowingSpeed/2;
	}

	private void GetBackSpeed()
	{
		FollowingSpeed -= AccelerationForce;
	}

	private void MoveToPlayer()
	{
		float step = FollowingSpeed * Time.deltaTime;
		transform.position = Vector3.MoveTowards (transform.position, _player.transform.position, step);
		transform.LookAt (_player.transform.position);

		float deltaX = _player.transform.position.x - transform.position.x;
		float deltaY = _player.transform.position.y - transform.position.y;
		float angle = (float)System.Math.Atan2 (deltaY, deltaX);
		float angleInDegrees = angle * Mathf.Rad2Deg;
		transform.eulerAngles = new Vector3 (0f, 0f, angleInDegrees - 90f);
		// A positive deltaY means the player is above, so LostPlayer latches and MoveToDown takes
		// over from the next frame.
		if (deltaY > 0f) 
		{
			LostPlayer = true;		
		}
	}

	public void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.Equals (_player)) {
			_player.GetComponent<AudioSource>().Play();
			if(!GameManager.Initiates.state.Equals(GameManager.State.Game))
			{
				return;
			}
			GameManager.Initiates.Lose();
		}
		if (collision.gameObject.tag.Equals ("HockeyPuck")) 
		{				
			// While the player holds a puck, touching any puck counts as a hit; otherwise the puck
			// and this enemy destroy each other.
			if (_player.GetComponent<PlayerController>().HockeyPuckCurrent!=null) {
				_player.GetComponent<AudioSource>().Play();
				if(!GameManager.Initiates.state.Equals(GameManager.State.Game))
				{
					return;
				}
				GameManager.Initiates.Lose();
			} 
			else 
			{
				Destroy (collision.gameObject);
				Destroy (gameObject);
			}
		}
	}

	public void OnCollisionExit2D(Collision2D collision)
	{
		
	}

	public void OnCollisionStay2D(Collision2D collision)
	{
		
	}
}
