/*
 * Static game values shared across scenes. StrengthenData fills the numeric ones from PlayerPrefs,
 * and the skill, shop and exit scripts read and change them directly.
 */
using UnityEngine;

public class StaticData{//预制 静态数据
    public static float lifeBoold;
    public static float attackDamage;//攻击力
    public static float addScore;//金币加成

    public static float movingSDlSkill;//超能激光伤害
    public static float chainSkill;//超级闪电链伤害
    public static float allSkillColdTime;//所有技能的CD时间

    public static float allSkillDamage;//所有技能的伤害
    /// <summary>
    /// gold and otherGold together make up the saved gold total. At load, 150 goes into otherGold
    /// and the rest into gold.
    /// </summary>
    public static int gold;//玩家拥有的金币
    public static int otherGold;//玩家打死怪获得的金币
    public static int chainNumber;//玩家闪电链次数
    public static int shieldNumber;//玩家护盾次数
    public static int movingSdlNumber;//玩家超能激光次数 
    public static bool quanju;
    public static bool vip_liabao;
    public static bool yijianmanji;
    public static bool fuhuo;
    public static bool EXTI;
    public static bool EXTI_1;
    public static bool MORE;
    public static bool HELP;
    public static bool YiJianManJi;
    /// <summary>
    /// UIexit.CZLB_gift sets entry 13.
    /// </summary>
    public static bool[] All = new bool[14];
    public static string jifeidian = string.Empty;
    public static string VIPtishi = "成为VIP后，您每天可以获得以上道具";
    public static string VIPjiage = "仅售：25元";


    /// <summary>
    /// UIexit handles the Escape key only while this is true.
    /// </summary>
    public static bool isQuik =true ;//玩家默认开启快捷键
}
