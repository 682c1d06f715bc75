/*
 * Scrolls this object upward and keeps the Background animation playing until the Lose state,
 * which stops both the animation and the movement.
 */
using UnityEngine;

public class CameraMovingForwardScript : MonoBehaviour {

	public GameObject Background;
	public float SpeedMoving = 10f;
	public float DirectionPointLenght = 10f;
	// Use this for initialization
	void Start () 
	{
	
	}
	

	void Update () 
	{
		if (!GameManager.Initiates.state.Equals (GameManager.State.Lose)) 
		{
			if(!Background.GetComponent<Animation>().isPlaying)
			{
				Background.GetComponent<Animation>().Play();
			}
			CameraMoving();
		}
		else
		{
			Background.GetComponent<Animation>().Stop();
		}
	}

	public void CameraMoving()
	{
		// MoveTowards never overshoots, so one frame moves up by at most the smaller of step and
		// DirectionPointLenght, e.g. 10 × 0.02 = 0.2 units.
		float step = SpeedMoving * Time.deltaTime;
		Vector3 directionPoint = new Vector3 (transform.position.x, transform.position.y + DirectionPointLenght, transform.position.z);
		transform.position = Vector3.MoveTowards (transform.position, directionPoint, step);
	}
}
