/*
 * Keeps a single PlayerManager across scene loads: the first to wake stores itself statically and
 * survives, while any later one destroys its own GameObject.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    private static PlayerManager playerManagerExists;


    private void Awake()
    {
        if (playerManagerExists)
        {
            Destroy(gameObject);
        }
        else
        {
            playerManagerExists = this;
            DontDestroyOnLoad(gameObject);
        }
    }


    private void Start()
    {
		// Do nothing.
    }


    private void Update()
    {
		// Do nothing.
    }
}
