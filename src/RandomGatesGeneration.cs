/*
 * Skins a gate with one randomly chosen set of six sprites and a random logo. Start picks an index
 * into CustomListOfSprites once. Compleate copies that set's sprites onto the six assigned
 * renderers and draws a fresh logo on each call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RandomGatesGeneration : MonoBehaviour
{
    public GameObject Gate;
    public GameObject FirstCircle;
    public GameObject GateBackground;
    public GameObject MiddleCircle;
    public GameObject SecondCircle;
    public GameObject MiddleMiniCircle;

    public GameObject Logo;
    public List<CustomList> CustomListOfSprites;
    public List<Sprite> Logos;

    /// <summary>
    /// Serializable so that each sprite set can be edited as a list entry in the inspector.
    /// </summary>
    [Serializable]
    public class CustomList
    {
        public Sprite FirstCircle;
        public Sprite MiddleMiniCircle;
        public Sprite SecondCircle;
        public Sprite MiddleCircle;
        public Sprite Gate;
        public Sprite GateBackground;
    }

    private int _currentID = 0;

    private void Start()
    {
        // The integer Random.Range excludes its upper bound, so every set can be picked; an empty
        // list makes the lookup in Compleate throw.
        _currentID = UnityEngine.Random.Range(0, CustomListOfSprites.Count);

        Compleate();
        }

    public void Compleate()
    {
        var current = CustomListOfSprites[_currentID];
        Gate.GetComponent<SpriteRenderer>().sprite = current.Gate;
        FirstCircle.GetComponent<SpriteRenderer>().sprite = current.FirstCircle;
        GateBackground.GetComponent<SpriteRenderer>().sprite = current.GateBackground;
        MiddleCircle.GetComponent<SpriteRenderer>().sprite = current.MiddleCircle;
        SecondCircle.GetComponent<SpriteRenderer>().sprite = current.SecondCircle;
        MiddleMiniCircle.GetComponent<SpriteRenderer>().sprite = current.MiddleMiniCircle;

        // The logo is drawn independently of the chosen sprite set.
        Logo.GetComponent<SpriteRenderer>().sprite = Logos[UnityEngine.Random.Range(0,Logos.Count)];
    }

    private void Update()
    {
    }

}
