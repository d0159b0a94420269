using UnityEngine;

/// <summary>
/// The combo-name pop-up. BattleController keeps a field of this type but never sets or reads it, so the
/// pop-up has nothing to show yet.
/// </summary>
public class ComboTextBehavior : MonoBehaviour
{
}
