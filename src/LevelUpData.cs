/*
 * A lazily created singleton holding the upgrade price tables and the stat multiplier tables. The
 * getters index the arrays directly, so an index outside their range throws
 * IndexOutOfRangeException. The price tables have six entries, so a maxed track at index 5 still
 * reads a price, a repeat of the last one. The multiplier tables have five entries and are indexed
 * 0 to 4 by the level before the increment.
 */
using UnityEngine;

public class LevelUpData {
    private static LevelUpData instance;
    private int[] weaponsUpNeedGold = { 1500, 3000, 6000, 9000, 12000 ,12000};
    private int[] bloodUpNeedGold = { 1500, 3000, 6000, 9000, 12000, 12000 };
    private int[] scoreUpNeedGold = { 1000, 2500, 5000, 8000, 11000, 11000 };
    private int[] timeLoseNeedGold = { 1200, 2400, 5500, 8500, 11500, 11500 };
    private int[] skillUpNeedGold = { 2000, 5000, 8000, 11000, 14000, 14000 };


    /// <summary>
    /// Skill-damage multipliers, from 1.2 at the first buy to 3.0 at the fifth.
    /// </summary>
    private float[] skillUp = { 1.2f, 1.5f, 2.0f, 2.5f, 3.0f };
    /// <summary>
    /// Shared by the weapon-attack and score tracks.
    /// </summary>
    private float[] hitAndScoreUp = {1.1f ,1.2f , 1.3f, 1.4f,1.5f};
    public static LevelUpData Instance
    {
        get
        {
            // Created on the first access to Instance.
            if(instance == null)
            {
                instance = new LevelUpData();
            }
            return instance;
        }
    }
    public int GetWeaponsUpNeedGold(int index)
    {
        return weaponsUpNeedGold[index];
    }
    public int GetBloodUpNeedGold(int index)
    {
        return bloodUpNeedGold[index];
    } 
    public int GetScoreUpNeedGold(int index)
    {
        return scoreUpNeedGold[index];
    }
    public int GetTimeLoseNeedGold(int index)
    {
        return timeLoseNeedGold[index];
    }
    public int GetSkillUpNeedGold(int index)
    {
        return skillUpNeedGold[index];
    }
    public float GetSkillUp(int index)
    {
        return skillUp[index];
    }
    public float GetHitAndScoreUp(int index)
    {
        return hitAndScoreUp[index];
    }
}
