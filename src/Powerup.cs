/*
 * Defines the base for special blocks and the static queue that decides which powerup the next
 * spawned block becomes. A spawner can call AddPowerupToList to choose a random type from
 * PowerupList or to queue a given one. CreateNewPowerup then dequeues the oldest type, adds it as
 * a component to a pooled cube and registers that cube in the shared board. Each powerup block
 * also carries a particle overlay that follows it and hides while the block is hovered or
 * selected.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public abstract class Powerup : TopLevelBlock{

	private static Queue<Type> powerupsToAdd;
    protected ArtHolder _artHolder = null;

	public static List<Type> PowerupList = InitPowerupList();

    internal ParticleSystem overlay;
    Vector3 overlayPos;
    Vector3 overlayScale;

	protected override void Start(){

        // The art holder comes from the object tagged "GameController", so that object must exist
        // before any powerup starts.
        _artHolder = GameObject.FindGameObjectWithTag("GameController").GetComponent<ArtHolder>();
    
        gameObject.AddComponent<LimbBehavior>();

        if (overlay == null)
        {
            // The overlay is created only when absent, so a reused pooled block keeps its existing
            // overlay.
            overlay = Instantiate(_artHolder.powerupOverlay, new Vector3(0, 0, 0), Quaternion.identity) as ParticleSystem;
        }

		base.Start ();

		if (powerupsToAdd == null){
			powerupsToAdd = new Queue<Type> ();
		}

		if ( PowerupList == null ) {
			PowerupList = new List<Type>();
			PowerupList.Add(typeof(ClearAllOfOneColorPowerup));
			PowerupList.Add(typeof(WildcardPowerup));
			PowerupList.Add(typeof(GiantLimbPowerup));
			PowerupList.Add(typeof(IncreasedDamagePowerup));
		}
	}
	
	protected override void Update () {
        base.Update();

        overlayPos = transform.position + new Vector3(0, 0, -0.4f);

        overlay.startSize = 1;

        
        // The overlay is hidden while the block is hovered or selected, which leaves the scale
        // feedback visible.
        if ( isBeingHovered ) {
			overlay.gameObject.SetActive(false);
		}
		else if (select == transform) {
			overlay.gameObject.SetActive(false);
        }
		else {
			overlay.gameObject.SetActive(true);
		}

        overlay.transform.position = overlayPos;
    }
	protected void OnDisable(){
		if ( overlay != null ){
			overlay.Stop(true);
		}
	}

	static List<Type> InitPowerupList(){

		List<Type> powerupList = new List<Type> ();
		//add the class of the powerup for a spawn
		
		return new List<Type>{
			typeof(ClearAllOfOneColorPowerup),
			typeof(GiantLimbPowerup),
			typeof(IncreasedDamagePowerup)
		};
	}

	public static bool PowerupExistsInList() {
		if (powerupsToAdd == null)
			return false;

		return (powerupsToAdd.Count > 0);
	}
	
	public static Type AddPowerupToList() {
        // The upper bound is kept just under Count so the floor stays a valid index. With 3 types
        // the range is 0 to 2.9999, which floors to 0, 1 or 2.
        float rFloat = UnityEngine.Random.Range(0.0f, PowerupList.Count - .0001f);
        int rInt = Mathf.FloorToInt(rFloat);
        Type powerup = PowerupList[rInt];
        AddPowerupToList(powerup);
        return powerup;
	}
	
	public static void AddPowerupToList(Type powerup) {

		if (powerupsToAdd == null)
			powerupsToAdd = new Queue<Type>();

		powerupsToAdd.Enqueue(powerup);

	}

	/// <summary>
	/// Throws when the queue is empty, so callers should check PowerupExistsInList first.
	/// </summary>
	public static Type GetFirstPowerup() {
		if (powerupsToAdd.Count <= 0)
			throw new Exception("There are no current powerups in powerupsToAdd");

		Type first = powerupsToAdd.Dequeue();

		return first;
	}

	public static GameObject CreateNewPowerup(int x, int y, StaticVariables.BlockColor color) {

		GameObject block = MyPoolManager.Spawn("cube");
		Type powerup = GetFirstPowerup();

		//add the powerup as a component; a pooled cube's old one is still found until the frame ends
		TopLevelBlock b = (TopLevelBlock)block.AddComponent(powerup);

		// The block is placed at its grid cell plus the board offsets and recorded in mainBoard at
		// [x, y].
		block.transform.position = new Vector3( x + BoardBehavior.blockXOffset, y + BoardBehavior.blockYOffset , 0);

		block.transform.rotation = Quaternion.identity;

        block.GetComponent<Renderer>().material.shader = Shader.Find("Decal");
        block.GetComponent<Renderer>().material.SetColor("_Color", Algorithms.ReturnColorFor(color));
       
        b.parent = TopLevelBlock.boardBehavior.gameObject;
        b.name = "Block[X:" + x + ",Y:" + y + "]ID:" + color;    
        b.col = color;
        b.boardPosn   = new Vector2(x,y);
        TopLevelBlock.mainBoard[x,y] =  block.transform;
		block.transform.Rotate(new Vector3(0,0,180f));

		return block;
	}

	public abstract override IEnumerator OnMatch();
}
