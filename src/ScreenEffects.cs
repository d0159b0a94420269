/*
 * Shakes the object this is on and flashes a GUITexture overlay when hit. Shake sets an intensity
 * and a decay. Update spends the intensity by one decay step per frame, jittering position and
 * rotation around the pose saved in Start, and snaps back to that pose once the intensity reaches
 * zero. FlashWhenHit fades the overlay's alpha from startAlpha to endAlpha and back.
 */
using UnityEngine;
using System.Collections;

public class ScreenEffects : MonoBehaviour {
    Vector3 originPosition;
    Quaternion originRotation;
    public float shake_decay;
    public float shake_intensity;

    public GameObject guiTextureObject;
    public float degreeIncrement;
    public float startAlpha;
    public float endAlpha;

    public GameObject lak;
    Animator lakAnimator;
    
	// Use this for initialization
	void Start () {
        // This is the rest pose every shake returns to; Update rewrites the position every frame,
        // so other moves of the object are overwritten.
        originPosition = transform.position;
        originRotation = transform.rotation;

        //re-set alpha of texture to zero
        float red = guiTextureObject.GetComponent<GUITexture>().color.r;
        float green = guiTextureObject.GetComponent<GUITexture>().color.g;
        float blue = guiTextureObject.GetComponent<GUITexture>().color.b;

        // The overlay starts fully transparent but keeps its colour.
        guiTextureObject.GetComponent<GUITexture>().color = new Vector4(red, green, blue, 0.0f);
	}



    void Update() {
        if (shake_intensity > 0)
        {
            // Position moves within a sphere of radius shake_intensity. The decay is linear, so
            // the default Shake (0.2, 0.012) lasts about 17 frames.
            transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
            transform.rotation = new Quaternion(
                originRotation.x + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.y + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.z + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.w + Random.Range(-shake_intensity, shake_intensity) * .2f);
            shake_intensity -= shake_decay;
        }
        else
        {
            transform.position = originPosition;
            transform.rotation = originRotation;
        }
    }
    
    internal void Shake() {
        // The object is reset to the rest pose first, so a new shake does not build on the offset
        // of one already in progress.
        transform.position = originPosition;
        transform.rotation = originRotation;
        shake_intensity = 0.2f;
        shake_decay = 0.012f;
    }

    internal void Shake(float intensity, float decay) {
        transform.position = originPosition;
        transform.rotation = originRotation;
        shake_intensity = intensity;
        shake_decay = decay;
    }

    IEnumerator Fade(float start, float end, GameObject currentObject) {
        // i grows by deltaTime / degreeIncrement, so the fade lasts about degreeIncrement seconds
        // at any frame rate.
        for (float i = 0.0f; i <= 1.0f; i += Time.deltaTime * (1 / degreeIncrement)) {
            Color col = currentObject.GetComponent<GUITexture>().color;
            float newA = Mathf.Lerp(start, end, i);
            currentObject.GetComponent<GUITexture>().color = new Vector4(col.r, col.g, col.b, newA);
            yield return null;
        }

        // The loop can stop short of i = 1, so the alpha is set to end exactly here.
        currentObject.GetComponent<GUITexture>().color = new Vector4(currentObject.GetComponent<GUITexture>().color.r, currentObject.GetComponent<GUITexture>().color.g, currentObject.GetComponent<GUITexture>().color.b, end);
    }

    internal IEnumerator FlashWhenHit() {
        // Waits for the fade-in to finish, then starts the fade-out without waiting for it.
        yield return StartCoroutine(Fade(startAlpha, endAlpha, guiTextureObject));
        StartCoroutine(Fade(endAlpha, startAlpha, guiTextureObject));
    }
}
