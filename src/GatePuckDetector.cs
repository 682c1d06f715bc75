/*
 * Handles hits on a gate. Depending on the game state and on what hits it, the gate scores a goal,
 * ends the game or just fades. A puck scores only while the player holds no puck; a puck arriving
 * while the player holds one, or the player touching the gate, calls GameManager.Lose. The
 * collision and trigger callbacks run the same logic, because a hit turns the gate's collider into
 * a trigger. Within this class, only the menu path schedules GetThisBack, which restores the gate
 * after five seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class GatePuckDetector : MonoBehaviour
{
    private GameObject _player;

    private void Start()
    {
        _player = GameObject.FindWithTag("Player");
    }

    private void Update()
    {
        // Keeps the gate at the player's depth every frame.
        transform.position = new Vector3(transform.position.x, transform.position.y, _player.transform.position.z);
    }

    public List<EllipsoidParticleEmitter> EllipsoidParticleEmittersGoal;
    /// <summary>
    /// Set after a goal or a menu hit, and blocks OnTriggerEnter2D until GetThisBack clears it.
    /// </summary>
    private bool _allRdyGoal = false;


    public void OnCollisionEnter2D(Collision2D collision)
    {

        if (GameManager.Initiates.state.Equals(GameManager.State.Menu))
        {
            // In the menu any hit only makes the goal fade and turn into a trigger, then restores
            // it after 5 seconds.
            _allRdyGoal = true;

            GetComponent<AudioSource>().Play();
            GetComponent<BoxCollider2D>().isTrigger = true;
            // Multiplying by a color with zero alpha keeps r, g and b but makes the sprite fully
            // transparent.
            GetComponent<SpriteRenderer>().color *= new Color(1, 1, 1, 0);
            Invoke("GetThisBack",5);
            return;
        }
        if (collision.gameObject.tag.Equals("HockeyPuck"))
        {
            // A goal counts only while the player holds no puck. Once the cooldown has given the
            // player a new puck, any puck reaching the gate calls Lose instead.
            if (_player.GetComponent<PlayerController>().HockeyPuckCurrent == null)
            {
                OnEmit();
                GetComponent<BoxCollider2D>().isTrigger = true;

                GameManager.Initiates.AddScore();
                // The scoring puck is destroyed so it cannot hit anything again.
                Destroy(collision.gameObject);
                _allRdyGoal = true;
                GetComponent<AudioSource>().Play();
                GetComponent<SpriteRenderer>().color *= new Color(1, 1, 1, 0);
            }
            else
            {
                _player.GetComponent<AudioSource>().Play();
                GameManager.Initiates.Lose();
            }
        }
        // Checked separately from the puck branch, so outside the menu a player hit always calls
        // Lose.
        if (collision.gameObject.tag.Equals("Player"))
        {
            _player.GetComponent<AudioSource>().Play();
            GameManager.Initiates.Lose();
        }
    }

    private void GetThisBack()
    {
        _allRdyGoal = false;
        GetComponent<BoxCollider2D>().isTrigger = false;
        // Brings back full opacity while keeping the faded color's r, g and b.
        GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, 1);
    }

    public void OnCollisionExit2D(Collision2D collision)
    {
    }

    public void OnCollisionStay2D(Collision2D collision)
    {
    }


    public void OnTriggerEnter2D(Collider2D collision)
    {
        // Trigger hits are ignored while the gate is spent; the collision callback has no such
        // guard.
        if (_allRdyGoal)
            return;

        if (GameManager.Initiates.state.Equals(GameManager.State.Menu))
        {
            _allRdyGoal = true;
            GetComponent<AudioSource>().Play();
            GetComponent<BoxCollider2D>().isTrigger = true;
            GetComponent<SpriteRenderer>().color *= new Color(1, 1, 1, 0);
            Invoke("GetThisBack",5);
            return;
        }


        if (collision.gameObject.tag.Equals("HockeyPuck"))
        {
            if (_player.GetComponent<PlayerController>().HockeyPuckCurrent == null)
            {

                OnEmit();
                GetComponent<BoxCollider2D>().isTrigger = true;
                GameManager.Initiates.AddScore();
                Destroy(collision.gameObject);
                _allRdyGoal = true;
                GetComponent<AudioSource>().Play();
                GetComponent<SpriteRenderer>().color *= new Color(1, 1, 1, 0);
            }
            else
            {
                _player.GetComponent<AudioSource>().Play();
                GameManager.Initiates.Lose();
            }
        }
        if (collision.gameObject.tag.Equals("Player"))
        {
            _player.GetComponent<AudioSource>().Play();
            GameManager.Initiates.Lose();
        }
    }

    private void OnEmit()
    {
        Debug.Log("OnEmit");

        OnOffEmit(true);
        // Particles emit for 1.8 s, then OffEmit switches them off.
        Invoke("OffEmit", 1.8f);
    }

    private void OnOffEmit(bool state)
    {
        foreach (var it in EllipsoidParticleEmittersGoal)
            it.emit = state;
    }

    private void OffEmit()
    {
        Debug.Log("OffEmit");
        OnOffEmit(false);
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
    }

    public void OnTriggerStay2D(Collider2D collision)
    {
    }
}
