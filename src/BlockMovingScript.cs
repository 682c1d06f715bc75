/*
 * Moves each block upward at SpeedMoving units per second while the game is not lost, and destroys
 * it TimeForDestroy seconds after Start unless the game is in the Lose state then.
 */
using UnityEngine;

public class BlockMovingScript : MonoBehaviour {

	public float SpeedMoving = 10f;
	public float DirectionPointLenght = 10f;
	public float TimeForDestroy = 15f;
	// Use this for initialization
	void Start () 
	{
		Invoke("DestryMe", TimeForDestroy);
	}
	

	void Update () 
	{
		if (!GameManager.Initiates.state.Equals (GameManager.State.Lose)) 
		{
			BlockMoveing();
		}
	}

	public void BlockMoveing()
	{
		float step = SpeedMoving * Time.deltaTime;
		Vector3 directionPoint = new Vector3 (transform.position.x, transform.position.y + DirectionPointLenght, transform.position.z);
		transform.position = Vector3.MoveTowards (transform.position, directionPoint, step);
	}

	/// <summary>
	/// In the Lose state, reschedules itself for another full TimeForDestroy instead of destroying,
	/// so frozen blocks stay on screen.
	/// </summary>
	private void DestryMe()
	{
		if (GameManager.Initiates.state.Equals (GameManager.State.Lose)) 
		{
			Invoke("DestryMe", TimeForDestroy);
			return;		
		}
		Destroy (gameObject);
	}
}
