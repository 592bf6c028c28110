using UnityEngine;

/// <summary>
/// The enemy's look; GameController reads IsBoss from it to find the boss among the living enemies.
/// </summary>
public class MinionSpriteChanger : MonoBehaviour {
	public bool IsBoss;
}
