/*
 * Makes the tk2dSprite on this object blink for as long as it stays active, hiding and showing it
 * for random spells of up to one second each.
 */
using UnityEngine;
using System.Collections;

public class BlinkEffect : MonoBehaviour {

    float time;
	// Use this for initialization
	void Start () {

        StartCoroutine(blinkEffect());
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator blinkEffect()
    {
        this.gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
        time = Random.Range(0f,1f);
        yield return new WaitForSeconds(time);
        this.gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
        time = Random.Range(0f, 1f);
        yield return new WaitForSeconds(time);
        // Each cycle starts a fresh coroutine, so the blinking never ends on its own.
        StartCoroutine(blinkEffect());
    }
}
