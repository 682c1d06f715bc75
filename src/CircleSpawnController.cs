using UnityEngine;

public class CircleSpawnController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	

	void Update () {
	
	}
}
