/*
 * At Awake, pairs stringArray and prefabArray by index into a dictionary that maps names to
 * prefabs.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComboNameToPrefabMap : MonoBehaviour {

	internal Dictionary<string, GameObject> comboNameToPrefabDictionary;

	public GameObject[] prefabArray;
	public string[] stringArray;

	void Awake() 
	{
		comboNameToPrefabDictionary = new Dictionary<string, GameObject>();
		InitNamePrefabDict();
	}

	private void InitNamePrefabDict()
	{
		// On a length mismatch nothing is added, and the dictionary stays empty.
		if (prefabArray.Length != stringArray.Length) {
			Debug.Log("prefabArray and stringArray are not same size!",gameObject);
			return;
		}

		for (int i = 0; i < prefabArray.Length; i++) {
			if (stringArray[i] == null || prefabArray[i] == null) {
				Debug.Log("ERROR: Null prefab or string in ComboNameToPrefabMap");
			} else {
				// A repeated name makes Dictionary.Add throw, which stops the remaining entries
				// from being added.
				comboNameToPrefabDictionary.Add(stringArray[i], prefabArray[i]);
			}
		}
	}
}
