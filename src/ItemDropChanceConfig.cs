using UnityEngine;

/// <summary>
/// Chances (0 to 1) that a killed enemy drops something, read by the level config. Init sets
/// the plain values; the fields already hold them before Init.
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
        ItemChance = 0.05f;
        RefillChance = 0.1f;
        CardChance = 0.02f;
        Debug.Log("ItemDropChanceConfig -> Init");
    }
}
