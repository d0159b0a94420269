/*
 * Makes a wildcard powerup whose color is Any, so it can join matches of any color. Its material
 * color cycles continuously through green, salmon, yellow, blue and purple, then back to green.
 * Each step moves 0.015 along the blend, so each leg takes about 67 frames and a full loop about
 * 335 frames. A match only starts the shared destroy routine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WildcardPowerup : Powerup {
	
	static Color greenC 	= new Color(	18f/255f, 					114f/255f,					 0f/255f, 				  1 );
	static Color salmonC 	= new Color(	248f/255f, 					153f/255f,					 91f/255f, 				  1 );
	static Color yellowC 	= new Color( 	 255f/255f, 				 237f/255f, 					 0f/255f,				  1 );
	static Color blueC 		= new Color(	 45f/255f, 					 125f/255f, 					 158f/255f,				  1 );
	static Color purpleC	= new Color( 	123f/255f, 					 14f/255f, 					 141f/255f,				  1 );

	protected void Start(){
		base.Start();
		// The color is set after base.Start, so it replaces whatever color the block was spawned
		// with.
		col = StaticVariables.BlockColor.Any ;
		StartCoroutine( ChangeActualColor()  );
	}

	public override IEnumerator	OnMatch() {

		StartCoroutine( RunDestroyRoutine() );
		yield break;
	}

	IEnumerator ChangeActualColor() {
      
        float increment = 0.015f ;
        float t = 0;

        // green to salmon
        while (t <= 1) {

            Color newCol = Color.Lerp(greenC, salmonC, t);
            // Only the shader color changes; col stays Any for matching.
            gameObject.GetComponent<Renderer>().material.SetColor("_Color", newCol);
            yield return null;
            t += increment;

        }

        // salmon to yellow
        t = 0;
        while (t <= 1) {

            Color newCol = Color.Lerp(salmonC, yellowC, t);
			gameObject.GetComponent<Renderer>().material.SetColor("_Color", newCol);
            yield return null;
            t += increment;
        }

        // yellow to blue
        t = 0;
        while (t <= 1) {

            Color newCol = Color.Lerp(yellowC, blueC, t);
			gameObject.GetComponent<Renderer>().material.SetColor("_Color", newCol);
            yield return null;
            t += increment;
        }

        // blue to purple
        t = 0;
        while (t <= 1) {

            Color newCol = Color.Lerp(blueC, purpleC, t);
			gameObject.GetComponent<Renderer>().material.SetColor("_Color", newCol);
            yield return null;
            t += increment;
        }

        // purple to green
        t = 0;
        while (t <= 1) {

            Color newCol = Color.Lerp(purpleC, greenC, t);
			gameObject.GetComponent<Renderer>().material.SetColor("_Color", newCol);
            yield return null;
            t += increment;
        }

        // Starting a new copy repeats the five-color loop for as long as the block is active.
        StartCoroutine ( ChangeActualColor() );
    }
}
