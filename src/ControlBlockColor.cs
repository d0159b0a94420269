using UnityEngine;

public class ControlBlockColor : MonoBehaviour {


    public StaticVariables.BlockColor color;


	// Use this for initialization
	void Start () {
		// Tints the block by its colour and adds LimbBehavior at start.
		Color newColor = Algorithms.ReturnColorFor(this.color);
		this.GetComponent<Renderer>().material.color = newColor;
		
		this.gameObject.AddComponent<LimbBehavior>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
