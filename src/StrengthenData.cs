/*
 * A lazily created singleton over PlayerPrefs. DataInitialization writes a fresh save with default
 * values. InitializationStaticData copies the saved values into StaticData, and the Save methods
 * write single values back.
 */
using UnityEngine;

public class StrengthenData{//数据操作类

    private static StrengthenData instance;
    /// <summary>
    /// Cached levels for indexNum0 to indexNum4, filled one at a time by GetAllIndex.
    /// </summary>
    int[] allIndex = new int[5];
    //singleton
    public static StrengthenData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new StrengthenData();
            }
            return instance;
        }
    }

    /// <summary>
    /// Default charges are 5 chain and 20 laser. Because the skill buttons hold back 3 and 18, a
    /// fresh save has 2 usable of each.
    /// </summary>
    public void DataInitialization()//初始化数据
    {
        //初始化存档信息
        SaveBloodData(300);
        SaveAttackData(1);
        SaveAddScoreData(1);
        SaveSkillData(6);
        SaveChainSkillData(8);
        SaveGoldData(0);
        SaveChainNumData(5);
        SaveShieldNumData(10);
        SaveMovingNumData(20);
        SaveAllDamageData(1);
        SaveAllSkillTimeData(0);
        PlayerPrefs.SetInt("scoreCount", 2);
        PlayerPrefs.SetInt("randomCount", 2);
        PlayerPrefs.SetInt("kingCount", 2);
        PlayerPrefs.SetInt("armoredCount", 2);
        // Writes the current cache. On a new instance every entry is still 0.
        for (int i = 0; i < allIndex.Length;i++ )
        {
            SaveAllindex(i, allIndex[i]);
        }
        Debug.Log("------------------isOK-------------------------");
    }
    /// <summary>
    /// Keys that were never saved read as 0, so a missing save loads zeros here.
    /// </summary>
    public void InitializationStaticData()
    {
        //初始化静态变量
        StaticData.lifeBoold = LifeBlood();
        StaticData.movingSDlSkill = MovingSDlSkill();
        StaticData.chainSkill = ChainSkill ();
        StaticData.addScore = AddScore();
        StaticData.attackDamage = AttackDamage();
        // For example, a saved total of 1000 gives gold 850 and otherGold 150. A saved total of
        // 100 gives gold -50.
        StaticData.otherGold = 150;
        StaticData.gold = Gold() - StaticData.otherGold;
        StaticData.chainNumber = ChainNumber();
        StaticData.shieldNumber = ShieldNumber();
        StaticData.movingSdlNumber = MovingSdlNumber();
        StaticData.allSkillColdTime = AllSkillColdTime();
        StaticData.allSkillDamage = AllSkillDamage();
    }
    float AllSkillColdTime()
    {
        return PlayerPrefs.GetFloat("allSkillColdTime");
    }
    float AllSkillDamage()
    {
        // This key must match the one written by SaveAllDamageData.
        return PlayerPrefs.GetFloat("allSkillDamge");
    }
    float LifeBlood(){
        return PlayerPrefs.GetFloat("lifeBoold");
    }
    float MovingSDlSkill(){
		return PlayerPrefs.GetFloat("movingSDlSkill");
	}
    float ChainSkill(){
		return PlayerPrefs.GetFloat("chainSkill");
	}
	float AddScore(){
		return PlayerPrefs.GetFloat ("addScore");
	}
	float AttackDamage(){

		return PlayerPrefs.GetFloat ("attackDamage");
	}
    int Gold(){

        return PlayerPrefs.GetInt("gold");
    }
    int ChainNumber(){
        return PlayerPrefs.GetInt("chainNumber");
    }
	int ShieldNumber(){
		return PlayerPrefs.GetInt ("shieldNumber");
	}
	int MovingSdlNumber(){
		return PlayerPrefs.GetInt ("movingSdlNumber");
	}
   /// <summary>
   /// Valid indices are 0 to 4, the size of allIndex.
   /// </summary>
   public int GetAllIndex(int index){
        allIndex[index] = PlayerPrefs.GetInt("indexNum" + index);
        return allIndex[index];
    }
    public void SaveBloodData(float lifeBoold){
         PlayerPrefs.SetFloat("lifeBoold", lifeBoold);
   }
    public void SaveAttackData(float attackDamage){
         PlayerPrefs.SetFloat("attackDamage",attackDamage);
   }
    public void SaveAddScoreData(float addScore){
         PlayerPrefs.SetFloat("addScore",addScore);
   }
    public void SaveSkillData(float movingSDlSkill){
         PlayerPrefs.SetFloat("movingSDlSkill",movingSDlSkill);
   }
    public void SaveChainSkillData(float chainSkill) {
        PlayerPrefs.SetFloat("chainSkill", chainSkill);
    }
    public void SaveGoldData(int gold){
         PlayerPrefs.SetInt("gold", gold);
   }
    public void SaveChainNumData(int chainNumber){
         PlayerPrefs.SetInt("chainNumber",chainNumber);
   }
	public void SaveShieldNumData(int shieldNumber){
		PlayerPrefs.SetInt ("shieldNumber", shieldNumber);
	}
	public void SaveMovingNumData(int movingSdlNumber){
		PlayerPrefs.SetInt ("movingSdlNumber", movingSdlNumber);
	}
    public void SaveAllDamageData(float allSkillDamage)
    {
        PlayerPrefs.SetFloat("allSkillDamge", allSkillDamage);
    }
    public void  SaveAllSkillTimeData(float allSkillTime)
    {
        PlayerPrefs.SetFloat("allSkillColdTime", allSkillTime);
    }
   public void SaveAllindex(int index,int level){
        PlayerPrefs.SetInt("indexNum"+index, level);
    }
    
}
