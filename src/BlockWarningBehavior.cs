/*
 * Makes a sprite pulse red by fading its alpha from 1 to endTransparency and back forever. Each
 * frame advances the interpolation by lerpSpeed, so with 0.05 each half-cycle lasts about 20
 * frames. At the end of a cycle the coroutine starts a fresh copy of itself, so the pulse never
 * stops while the object is active.
 */
using UnityEngine;
using System.Collections;

public class BlockWarningBehavior : MonoBehaviour {
    public float endTransparency;

    Vector4 startColor;
    Vector4 endColor;

    public float lerpSpeed;

	// Use this for initialization
	void Start () {
        startColor = new Vector4(1, 0, 0, 1);
        endColor = new Vector4(1, 0, 0, endTransparency);

        gameObject.GetComponent<SpriteRenderer>().color = startColor;

        StartCoroutine(LerpColor());
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator LerpColor()
    {
        float t = 0;
        while (t <= 1)
        {
            gameObject.GetComponent<SpriteRenderer>().color = Vector4.Lerp(startColor, endColor, t);
            t += lerpSpeed;
            yield return null;
        }
        // The color is snapped to the exact endpoint, because t can step past 1 without landing on
        // it.
        gameObject.GetComponent<SpriteRenderer>().color = endColor;

        t = 0;
        while (t <= 1)
        {
            gameObject.GetComponent<SpriteRenderer>().color = Vector4.Lerp(endColor, startColor, t);
            t += lerpSpeed;
            yield return null;
        }
        gameObject.GetComponent<SpriteRenderer>().color = startColor;

        // Starting a new coroutine restarts the cycle, and this one then finishes.
        StartCoroutine(LerpColor());
    }
}
