using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Thin wrapper over a list of GameObjects, which it can only grow and index.
/// </summary>
public class BlockList
{
	private List<GameObject> blockList;

    public BlockList()
    {
        this.blockList = new List<GameObject>();
    }
    
	/// <para>Ony returns a backbuffer of the gameObject: It doesn't modify blockList</para>
	/// <param name = "index" > The index of the list we want to get the GameObject from.</param>
	public GameObject Get(int index)
    {
		// Throws ArgumentOutOfRangeException when index is negative or not below GetSize().
		return blockList[index];
    }

	/// <para>Returns the size of the list.</para>
	public int GetSize()
	{
		return blockList.Count;
	}

	/// <para>Adds a GameObject to the BlockList.</para>
	/// <param name = "blockObj" > The GameObject that will be added to BlockList.</param>
	public void Add(GameObject blockObj)
	{
		blockList.Add (blockObj);
	}
}
