/*
 * Holds a static counter and a static threshold of 25; Start and Update do nothing.
 */
using UnityEngine;

public class FillBoardAfterEnoughDamage : SpawnBlockAbstract
{
    internal static int currentFill;
    internal static int damageToFill = 25;

    private void Start()
    {
        // Do nothing.
    }


    private void Update()
    {
        // Do nothing.
    }
}
