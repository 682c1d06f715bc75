/*
 * Spawns background blocks at this object's position every TimeForSpawn seconds while the game is
 * not lost. Each block gets the sprite at the current index in SpritesForBack. In the Game state,
 * a second timer picks a different random sprite every TimeForChange seconds.
 * RestartTimerForColorChange puts both that timer and the index back to zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackgroundSpawnArea : MonoBehaviour {

	public static BackgroundSpawnArea Initiates;

	public List<Sprite> SpritesForBack;
	public GameObject PrefabForSpawn;
	public float TimeForChange = 30f;
	public float TimeForSpawn = 0.5f;

	private float _currentTimeForChange;
	private int _currentColorId = 0;

	private float _currentTimeForSpawn;

	/// <summary>
	/// Keeps the first instance as Initiates; a later duplicate removes only this component, not
	/// its GameObject.
	/// </summary>
	public void Awake()
	{
		if (Initiates == null)
		{
			Initiates = this;
		}
		else
		if (!Initiates.Equals (this)) 
		{
			Destroy (this);
		}
	}

	void Start () 
	{
	
	}
	

	void Update () 
	{
		if (!GameManager.Initiates.state.Equals (GameManager.State.Lose)) {
	
			_currentTimeForSpawn+=Time.deltaTime;
			if(_currentTimeForSpawn>TimeForSpawn)
			{
				Spawn();
				_currentTimeForSpawn=0f;
			}
			if(GameManager.Initiates.state.Equals(GameManager.State.Game))
			{	
				_currentTimeForChange+=Time.deltaTime;
				if(_currentTimeForChange>TimeForChange)
				{
					_currentTimeForChange=0f;
					ChangeToRandomColorBack();
				}
			
			}
		}
	}

	private void Spawn()
	{
		GameObject block = Instantiate (PrefabForSpawn);
		block.transform.parent = transform;
		block.transform.localPosition = Vector3.zero;
		block.transform.localScale = Vector3.one;
		block.GetComponent<SpriteRenderer> ().sprite = SpritesForBack [_currentColorId];
	}

	private void ChangeToRandomColorBack()
	{
		// The redraw loop below needs at least two sprites to find a different index; with one
		// sprite it would never end.
		if (SpritesForBack.Count < 2) {
			return;
		}
		int rand = Random.Range (0, SpritesForBack.Count);
		while (_currentColorId == rand) {
			rand = Random.Range (0, SpritesForBack.Count);		
		}
		_currentColorId = rand;
	}

	public void RestartTimerForColorChange()
	{
		_currentTimeForChange = 0f;
		_currentColorId = 0;
	}
}
