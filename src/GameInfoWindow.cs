using UnityEngine;

/// <summary>
/// The info panel over the board. A tap lowers it, showing the power-ups, and a tap on a power-up block
/// then shows that power-up's effect; another tap on the panel raises it and shows the enemy again.
/// </summary>
public class GameInfoWindow : MonoBehaviour
{
	static bool isDown;

	void Start()
	{
		isDown = false;
	}

	public static bool GetIsDown()
	{
		return isDown;
	}

	void Update()
	{
		if (isDown && TopLevelBlock.select != null && TopLevelBlock.select.GetComponent<Powerup>() != null)
		{
			AbstractLevel.ShowPowerupInfo(TopLevelBlock.select.GetComponent<Powerup>());
		}
	}

	void OnMouseUp()
	{
		isDown = !isDown;
		if (isDown)
		{
			AbstractLevel.SetupPowerupInfo();
		}
		else
		{
			GameObject.FindGameObjectWithTag("GameController").GetComponent<AbstractLevel>().ShowEnemyInfo();
		}
	}
}
