/*
 * Serializable map from a level key to an unlocked flag; adding overwrites an existing key, and
 * removing an absent key does nothing.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SaveData
{
    public Dictionary<String, bool> customLevels;

    public SaveData()//Constructor
    {
        customLevels = new Dictionary<String, bool>();
    }

    public void AddUpdateLevel(String levelIndicator, bool isUnlocked)
    {
        customLevels[levelIndicator] = isUnlocked;
    }

    public void RemoveLevel(String levelIndicator)
    {
        customLevels.Remove(levelIndicator);
    }
}
