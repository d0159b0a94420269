using UnityEngine;

//An enumeration (not an XML file, but a related type.
public enum LevelAppearsBefore {
	/// <summary>
	/// Values follow order: Boss1 is 0, Boss9 is 8.
	/// </summary>
	Boss1,
	Boss2,
	Boss3,
	Boss4,
	Boss5,
	Boss6,
	Boss7,
	Boss8,
	Boss9
}
