using UnityEngine;

/// <summary>
/// Game play GUI placements helps put the Gui elements from the game play scene depending on the amount of screen 
/// the device has.
/// </summary>
public class GamePlayGUIPlacement : MonoBehaviour {
		/// <summary>
		/// Reposition Refill Bar? Basically small chance that the Refill Bar needs to be adjust
		/// </summary>
		public bool repositionRefillBar = false;

		/// <summary>
		/// Ratio of the current aspect to 16:9; 4:3 gives about 0.75.
		/// </summary>
		public float factor4By3;
		/// <summary>
		/// Scales Refill blocks down if the aspect Ratio gets too small.
		/// </summary>
		public float aspectRatioCutoff = 1.5f;
		/// <summary>
		/// Static so RepositionEnemy can use it; it stays 0 until RepositionGUI has run, which puts
		/// the enemy at the Lerp start values.
		/// </summary>
		private static float aspectDelta;
		public static float blockScale = 1;

		// Use this for initialization
		void Awake () {
				// Only layouts that contain the grid underlay are repositioned; the later lookups
				// assume these children exist.
				if (transform.FindChild ("GUIGridUnderlay")) 
				{
						RepositionGUI ();
				}
		}

		void Start()
		{
			factor4By3 = (Screen.width * 1f / Screen.height) / 1.77777778f;
		}

		/// <summary>
		/// Repositions the GUI elements pieces 
		/// based on the Aspect ratio of the device. 3:2, 4:3, 16:9, and 16:10
		/// </summary>
		public void RepositionGUI() 
		{
			float aspectRatio = Screen.width * 1f / Screen.height;
			// 1 at 16:9, about 0.84 at 3:2 and 0.75 at 4:3; Lerp clamps t to 0..1, so wider
			// screens use the 16:9 end.
			aspectDelta = aspectRatio / 1.7777778f;
			transform.FindChild ("GUIBorder").localScale = new Vector3 (1*aspectDelta, 1.05f, 1);

			//GUIButtons
			if (transform.FindChild ("GUIButtons")) 
			{
				transform.FindChild ("GUIButtons").localPosition = new Vector3 (Mathf.Lerp(-3.25f, 3.518871f, aspectDelta),
			                                                                2.72502f, -0.9515734f);
			}
			float adjustHealthBarPosition;
			// Adds a fixed shift for ratios near 16:10 (1.6).
			if (aspectRatio > 1.55 && aspectRatio < 1.65) 
				adjustHealthBarPosition = 0.8f;
			else
				adjustHealthBarPosition = 0;

			//GUIEnemyHealth
			transform.FindChild ("GUIEnemyHealth").localPosition = new Vector3 (Mathf.Lerp (10.68f, 18.5f, aspectDelta) + adjustHealthBarPosition, 4.706036f
			                                                                    , 4.9f);
			//GUILimbCount
			if (aspectRatio < aspectRatioCutoff) {
					// resize the objects
					blockScale = 0.85f;
					transform.FindChild ("GUILimbCount").localPosition = new Vector3 (Mathf.Lerp (7.1f, -1.321278f, aspectDelta) + 4.1f, -1.7f, 2);
					transform.FindChild ("GUILimbCount").localScale = new Vector3(1.02f, 0.8f, 2);
					// Rotate adds to the current rotation, so calling this again turns the count
					// another 90 degrees.
					transform.FindChild ("GUILimbCount").Rotate (0, 0, -90f);

					transform.FindChild ("GUIGridUnderlay").localPosition = new Vector3 (Mathf.Lerp (11.88f, 3.276083f, aspectDelta) - 2f, 3.7f, 2);
					Debug.Log (transform.FindChild ("GUIGridUnderlay").localScale);
					// Scale multiplies each call, so repeated calls keep shrinking the underlay.
					transform.FindChild ("GUIGridUnderlay").localScale *= blockScale;
					Debug.Log (transform.FindChild ("GUIGridUnderlay").localScale);
					BoardBehavior.blockXOffset = Mathf.Lerp(6.75f, .325f, aspectDelta) - .1f;
					BoardBehavior.blockYOffset = 1.2f;
					
			} 
			else 
			{
					transform.FindChild ("GUILimbCount").localPosition = new Vector3 (Mathf.Lerp (7.1f, -1.321278f, aspectDelta), 4.928823f, 2);

					transform.FindChild ("GUIGridUnderlay").localPosition = new Vector3 (Mathf.Lerp (11.88f, 3.276083f, aspectDelta), 3.008073f, 2);
					BoardBehavior.blockXOffset = Mathf.Lerp(7.75f, 1.325f, aspectDelta);
			}
		}

		public static void RepositionEnemy()
		{
			float aspectRatio = Screen.width * 1f / Screen.height;
			float adjustHealthBarPosition = 0;
			if(aspectRatio <= 1.5)
				adjustHealthBarPosition = 0.8f;
			else
				adjustHealthBarPosition = 0;

			// Translate moves relative to the current position, so each call shifts the enemy
			// again.
			AbstractLevel.enemy.transform.Translate( 2 - adjustHealthBarPosition, 
			                                        Mathf.Lerp(-2f, 0f, aspectDelta),
			                                        Mathf.Lerp(5f, 0, aspectDelta) + 2);
		}
}
