/*
 * Each frame slides the camera sideways toward the object tagged Player at FollowingSpeed, keeping
 * y and z, with the target x clamped between the bounds inset by half the orthographic size.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraMovingToPlayer : MonoBehaviour {

	private GameObject _player;
	private Camera _camera;
	public float LeftLocalX = -5f;
	public float RightLocalX = 5f;
	public float FollowingSpeed = 5f;


	void Start () 
	{
		_camera = GetComponent<Camera>();
		_player = GameObject.FindWithTag ("Player");
	}
	

	void Update () 
	{
		Following ();
	}

	private void Following()
	{
		float step = FollowingSpeed * Time.deltaTime;
		Vector3 target = new Vector3 (_player.transform.position.x, transform.position.y, transform.position.z);
		// Example: RightLocalX 5 and orthographicSize 4 cap the target at x = 3, and LeftLocalX -5
		// floors it at -3.
		if (target.x > RightLocalX - _camera.orthographicSize / 2f) 
		{
			target.x = RightLocalX - _camera.orthographicSize / 2f;
		}
		if (target.x < LeftLocalX + _camera.orthographicSize / 2f) 
		{
			target.x = LeftLocalX + _camera.orthographicSize / 2f;
		}
		transform.position = Vector3.MoveTowards (transform.position, target, step);
	}
}
