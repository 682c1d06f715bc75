/*
 * Destroys any object tagged Enemy, HockeyPuck or Gate that collides with this object; other tags
 * are ignored, and the empty callbacks do nothing.
 */
using UnityEngine;

public class ClearArea : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	

	void Update () 
	{
	
	}


	public void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.tag.Equals ("Enemy") ||
		    collision.gameObject.tag.Equals ("HockeyPuck")||
		    collision.gameObject.tag.Equals ("Gate")) {
			Destroy(collision.gameObject);		
		}
	}

	public void OnCollisionExit2D(Collision2D collision)
	{
		
	}

	public void OnCollisionStay2D(Collision2D collision)
	{
		
	}
}
