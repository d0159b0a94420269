/*
 * Tweet opens the Twitter intent page with fixed, escaped hashtag text and an English language
 * setting. InitializeTwitterButton places twitterRect as fractions of a reference rect. For
 * example, a reference of (0,0,1000,500) gives x 450, y 425, width 100 and height 50. The OnGUI,
 * Start and Update methods are empty.
 */
using UnityEngine;

public class BasicTwitter: MonoBehaviour
{
	private Rect twitterRect;
	private Rect windowRectReference;
	public Texture2D twitterTex;
	Vector2 buttonWH = new Vector2 (0.1f, 0.1f);
	Vector2 buttonXY = new Vector2 (0.45f, 0.85f);

	private void OnGUI ()
	{
	}

	// Use this for initialization
	void Start () {
		
	}

	private void InitializeTwitterButton(Rect windowRectReference)
	{
		Debug.Log( "Twitter Rect set: " + windowRectReference);
		this.windowRectReference = windowRectReference;
		twitterRect = new Rect (windowRectReference.x + windowRectReference.width * buttonXY.x,
		                        windowRectReference.y + windowRectReference.height * buttonXY.y,
		                        windowRectReference.width * buttonWH.x,
		                        windowRectReference.height * buttonWH.y);
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void Tweet() 
	{ 
		Application.OpenURL("http://twitter.com/intent/tweet?text="+ WWW.EscapeURL("#LimbsGame I am playing Limbs!") + 
		                    "&lang=" + WWW.EscapeURL("en"));
	}
}
