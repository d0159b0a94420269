/*
 * Launches limb visuals across the screen. A single limb comes from a named object pool, is
 * pushed, and is returned to the pool after a delay that also waits out any freeze. A combo is
 * instantiated from a name-to-prefab map, every rigidbody part is pushed, and the copy is
 * destroyed after four seconds. Both paths use components cached in Start, so Start must run
 * before either is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SpawnThrownLimb : MonoBehaviour {

    private ArtHolder artHolder;
    public Dictionary<string, GameObject> comboPrefabDictionary;

    public Vector3 startPos = new Vector3(0, 0, 0);
    public Vector3 myScale = new Vector3(.3f, .3f, .3f);

    void Start()
    {
        artHolder = gameObject.GetComponent<ArtHolder>();
        comboPrefabDictionary = gameObject.GetComponent<ComboNameToPrefabMap>().comboNameToPrefabDictionary;
    }

    /// <summary>
    /// The pool key must match between Spawn and Despawn, and an unknown limb type falls back to
    /// arm. The limb stays out for one second, then for as long as the freeze flag holds, then 1.5
    /// seconds more.
    /// </summary>
    public IEnumerator ThrowLimbAcrossScreen(StaticVariables.LimbType limbType)
    {
        GameObject limb;
        String limbName;

        switch (limbType)
        {
            case StaticVariables.LimbType.Arm:
                limb = artHolder.throwingArm;
                limbName = "arm";
                break;

            case StaticVariables.LimbType.Leg:
                limb = artHolder.throwingLeg;
                limbName = "leg";
                break;

            case StaticVariables.LimbType.Torso:
                limb = artHolder.throwingTorso;
                limbName = "torso";
                break;

            case StaticVariables.LimbType.Head:
                limb = artHolder.throwingHead;
                limbName = "head";
                break;

            default:
                limb = artHolder.throwingArm;
                limbName = "arm";
                break;
        }

        startPos = new Vector3(UnityEngine.Random.Range(1f, 1.5f), UnityEngine.Random.Range(2.6f, 3f), -5.5f);
        GameObject throwLimb = MyPoolManager.Spawn(limbName);
        throwLimb.transform.position = startPos;
        throwLimb.transform.rotation = Quaternion.identity;

        foreach (LimbThrowingPieceBehavior ltpb in throwLimb.GetComponentsInChildren<LimbThrowingPieceBehavior>())
        {
            ltpb.Push();
        }

        yield return new WaitForSeconds(1.0f);
        
        while (LimbThrowingPieceBehavior.freeze)
        {
            yield return null;
        }

        yield return new WaitForSeconds(1.5f);

        //disappear
        MyPoolManager.Despawn(throwLimb, limbName);
    }

    /// <summary>
    /// Returns false without spawning anything when the name is missing from the map.
    /// GetComponentsInChildren includes the root, so the root is pushed too if it has a
    /// Rigidbody2D.
    /// </summary>
    public bool ThrowComboAcrossScreen(String comboName)
    {
        GameObject comboObj;
        if (!comboPrefabDictionary.TryGetValue(comboName, out comboObj))
        {
            //combo not found
            return false;
        }
        startPos = new Vector3(0, 4.5f, -4.8f);
        GameObject combo = (GameObject)Instantiate(comboObj, startPos, Quaternion.identity);

        //make all the limbs fire off
        foreach (Transform t in combo.GetComponentsInChildren<Transform>())
        {
            if(t.GetComponent<Rigidbody2D>() != null)
            {
                LimbThrowingPieceBehavior ltpb = t.gameObject.AddComponent<LimbThrowingPieceBehavior>();
                ltpb.shouldPush = true;
                ltpb.Push(new Vector2(2f, .8f), 8);
            }
        }

        Destroy(combo, 4f);
        return true;
    }
}
