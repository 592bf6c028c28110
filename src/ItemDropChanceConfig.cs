using UnityEngine;

/// <summary>
/// Chances (0 to 1) that a killed enemy drops something, read by the level config. The fields
/// hold them from the start.
/// </summary>
public static class ItemDropChanceConfig
{
    /// <summary>Chance of an item (passive or active).</summary>
    public static float ItemChance = 0.05f;
    /// <summary>Chance of a refill (heart, half heart or shield).</summary>
    public static float RefillChance = 0.1f;
    /// <summary>Chance of a collectible card.</summary>
    public static float CardChance = 0.02f;

    public static void Init()
    {
        Debug.Log("ItemDropChanceConfig -> Init");
    }
}
