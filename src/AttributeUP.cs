/*
 * Runs an upgrade screen with five tracks, numbered by slot: 0 weapon attack, 1 blood cap, 2 skill
 * cooldown, 3 skill attack, 4 score bonus. The same slot number indexes button_1, btnText,
 * allText, coinImage, changeImage and allSprite. Start loads each track's saved level from
 * StrengthenData and its next price from LevelUpData. Each frame, Update re-reads the saved levels
 * to light the level pips and disable maxed buttons, and polls the paid max-all flag. A buy
 * handler checks gold plus otherGold against the price, writes the new stat into StaticData, saves
 * the stat and the level, and deducts the price. When gold is short, a tip appears and 0.6 s later
 * one of the shops opens.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AttributeUP : MonoBehaviour {
    /// <summary>
    /// Buy buttons, one per slot; each is made non-interactable once its track reaches level 5.
    /// </summary>
    public Button[] button_1;
    /// <summary>
    /// Button labels; they are replaced with the max-level text when a track is full.
    /// </summary>
    public Text[] btnText;
    public Image info;										//Image component
    /// <summary>
    /// One sprite per slot; GetImage puts it into info when that track is selected.
    /// </summary>
    public Sprite[] allSprite;
    /// <summary>
    /// Level pips for each track. Each of these five arrays needs at least five elements, because
    /// the loops index up to 4.
    /// </summary>
    public GameObject[] weaponImage;
    public GameObject[] bloodImage;
    public GameObject[] skillImage;
    public GameObject[] tackImage;
    public GameObject[] scoreImage;
    /// <summary>
    /// Highlight markers, one per slot; ShowChangeImage keeps exactly one of them active.
    /// </summary>
    public GameObject[] changeImage;
    /// <summary>
    /// Price icons, one per slot; they are hidden once the track can no longer be bought.
    /// </summary>
    public GameObject[] coinImage;
    /// <summary>
    /// Next-price text for each slot.
    /// </summary>
    public Text[] allText;
	public GameObject level;								//Object
    public Button oneClick;
    public GameObject tips;									//Object
    public GameObject shop;									//Object
    public RectTransform shopPanel;							//RectTransform
    public GameObject shop_1;								//Object
	public Text introduce;									//Text component
    /// <summary>
    /// Bought-upgrade counts in the range 0 to 5. Start overwrites them with the saved indices, so
    /// their static initial values only matter before Start runs.
    /// </summary>
    public static int weaponLevel = 0;
    public static int bloodLevel = 0;
    public static int skillColdLevel = 0;
    public static int skillTackLevel = 0;
    public static int scoreLevel = 0;
    /// <summary>
    /// Set to true when ShowShop opens the start-menu shop. panelSize is captured at that same
    /// moment.
    /// </summary>
    public static bool IsInfoShow;
    public static Vector2 panelSize;
    /// <summary>
    /// Set after a max-all grant; from then on the info handlers show the fixed maximum texts.
    /// </summary>
    public static bool isAllClick = false;
    private ArrayList notUseData = new ArrayList();
    void Start()
    {
        // The saved level doubles as the index into the price table, so the text shows the price
        // of the next upgrade. Example: weapon level 0 shows 1500. At level 5 it reads the sixth
        // entry (12000), which is why every price table has six entries.
        weaponLevel = StrengthenData.Instance.GetAllIndex(0); //默认为0， 改变 普通子弹 图片
        allText[0].text = LevelUpData.Instance.GetWeaponsUpNeedGold(weaponLevel)+"";

        bloodLevel = StrengthenData.Instance.GetAllIndex(1); //默认为0， 改变 血量 图片
        allText[1].text = LevelUpData.Instance.GetBloodUpNeedGold(bloodLevel) + "";

        skillColdLevel = StrengthenData.Instance.GetAllIndex(2); //默认为0， 改变 技能冷却时间 图片
        allText[2].text = LevelUpData.Instance.GetTimeLoseNeedGold(skillColdLevel) + "";

        skillTackLevel = StrengthenData.Instance.GetAllIndex(3); //默认为0， 改变 技能攻击 图片
        allText[3].text = LevelUpData.Instance.GetSkillUpNeedGold(skillTackLevel) + "";

        scoreLevel = StrengthenData.Instance.GetAllIndex(4); //默认为0， 改变 分数 图片
        allText[4].text = LevelUpData.Instance.GetScoreUpNeedGold(scoreLevel) + "";

		// Replaces whatever introduce held with the Text child of info, so every later preview
		// writes there.
		introduce = info.GetComponentInChildren<Text>();
        // Shows the bonus of the next attack level. For example, level 2 gives nextLevel 3, so the text
        // is "1" + 3 + "0%" = 130%. From level 5 on the text is fixed at 150%.
        float nextLevel = weaponLevel + 1;
        if (nextLevel > 5)
        {
            introduce.text = "基础攻击增加到150%";
        }
        else
        {
            introduce.text = "基础攻击增加到1" + nextLevel + "0%";
        }
        // The weapon detail is highlighted by default; the other highlights are left as they are
        // in the scene.
        changeImage[0].SetActive(true);
        // For any track already at level 5 when the screen starts, this hides the price icon and
        // shows the max-level label.
        CoinNotShow();
    }
    void Update()
    {
        // The level argument is ignored inside SetActiveAllData, so pips and buttons follow the
        // saved indices rather than these static fields.
        SetActiveAllData(weaponImage, weaponLevel , 0);
        SetActiveAllData(bloodImage, bloodLevel ,1);
        SetActiveAllData(skillImage, skillColdLevel , 2);
        SetActiveAllData(tackImage, skillTackLevel , 3);
        SetActiveAllData(scoreImage, scoreLevel , 4);
        // Once all five tracks are past 4, the max-all button has nothing left to grant.
        if (weaponLevel > 4 && bloodLevel > 4 && skillColdLevel > 4 && skillTackLevel > 4 && scoreLevel > 4)
        {
            oneClick.interactable = false;
        }
        // Polled every frame, so a max-all grant is applied on the first frame after
        // StaticData.YiJianManJi becomes true.
        YiJianManJi();
    }

    /// <summary>
    /// Reads the saved level for the slot and ignores the passed level. Lights pips 0 to level-1
    /// and disables the buy button at level 5. The array needs at least level elements.
    /// </summary>
    private void SetActiveAllData(GameObject[] array,int level,int slot)
    {
        level = StrengthenData.Instance.GetAllIndex(slot);
        if (level > 0)
        {
            for (int i = 0; i < level; i++)
            {
                array[i].SetActive(true);
                if (level == 5)
                {
                    button_1[slot].interactable = false;
                }
            }
        }
    }


    /// <summary>
    /// Toggles StaticData.quanju, and only the off-to-on transition raises the request flag
    /// All[11]. A second press turns quanju back off but leaves All[11] set. The upgrades
    /// themselves are applied in YiJianManJi once StaticData.YiJianManJi is true.
    /// </summary>
    public void OneClick()
    {
        StaticData.quanju = !StaticData.quanju;
        if (StaticData.quanju)
        {
            StaticData.All[11] = true;
        }
       

    }
    public void YiJianManJi()
    {
        // Logs on every frame, because Update calls this method each frame.
        Debug.Log("====================YiJianManJi:"+StaticData.YiJianManJi);
        if (StaticData.YiJianManJi)
        {
            Debug.Log("YiJianManJi:" + StaticData.YiJianManJi);
            // Saves level 5 for every track, which makes SetActiveAllData disable the buy buttons
            // from the next frame on.
            for (int i = 0; i < 5; i++)
            {
                StrengthenData.Instance.SaveAllindex(i, 5);
                button_1[i].interactable = false;
                btnText[i].text = "满 级";
            }
            // These loops start at the static levels, which still hold their pre-grant values, and
            // light the remaining pips up to index 4.
            for (int i = weaponLevel; i < 5; i++)
            {
                weaponImage[i].SetActive(true);
            }
            for (int i = bloodLevel; i < 5; i++)
            {
                bloodImage[i].SetActive(true);
            }
            for (int i = skillColdLevel; i < 5; i++)
            {
                skillImage[i].SetActive(true);
            }
            for (int i = skillTackLevel; i < 5; i++)
            {
                tackImage[i].SetActive(true);
            }
            for (int i = scoreLevel; i < 5; i++)
            {
                scoreImage[i].SetActive(true);
            }
            for (int i = 0; i < 5; i++)
            {
            coinImage[i].SetActive(false);
            }



            // Writes each stat at its top tier: attack 1.5 (the last hitAndScoreUp entry), blood
            // 800, cooldown reduction 3, skill damage 3.0 (the last skillUp entry) and score 1.5.
            StaticData.attackDamage = 1.5f;
            StrengthenData.Instance.SaveAttackData(1.5f);

            StaticData.lifeBoold = 800;
            StrengthenData.Instance.SaveBloodData(800);

            StaticData.allSkillColdTime = 3f;
            StrengthenData.Instance.SaveAllSkillTimeData(3f);

            StaticData.allSkillDamage = 3f;
            // chainSkill and movingSDlSkill are multiplied by 3 rather than assigned, so their
            // results depend on the values they had before.
            StaticData.chainSkill *= 3f;
            StaticData.movingSDlSkill *= 3f;
            StrengthenData.Instance.SaveChainSkillData(StaticData.chainSkill);
            StrengthenData.Instance.SaveSkillData(StaticData.movingSDlSkill);
            StrengthenData.Instance.SaveAllDamageData(3f);

            StaticData.addScore = 1.5f;
            StrengthenData.Instance.SaveAddScoreData(1.5f);

            introduce.text = "基础攻击增加到150%";

            level.SetActive(false);

            oneClick.interactable = false;
            isAllClick = true;

            // Resets the payment state and clears YiJianManJi, All[11] and quanju, so this block
            // runs only once for each grant.
            AndroidManager.Resulte = "STATE_PENDING";
            StaticData.jifeidian = string.Empty;
            StaticData.YiJianManJi = false;
            StaticData.All[11] = false;
            StaticData.quanju = false;
            // Reports the max-all payment, with amount 30, to Umeng analytics.
            Umeng.GA.Pay(30, Umeng.GA.PaySource.dianxin,"oneClick", 1, 0);
        }
    }

    public void WeaponsUpClick()
    {
        // The price is looked up at the current level before any state changes.
        int needGold = LevelUpData.Instance.GetWeaponsUpNeedGold(weaponLevel);
        // Affordability counts gold plus otherGold, but for this track the price is later taken
        // from gold alone.
        if (StaticData.gold + StaticData.otherGold >= needGold)
        {
            GetImage(0);
            // At level 4 (buying the fifth upgrade) the button is closed. The clamp keeps the pip
            // index below 5.
            if (weaponLevel > 3)
            {
                weaponLevel = 4;
                button_1[0].interactable = false;
                btnText[0].text = "满 级";
            }
            // Shows the next cost. weaponLevel+1 can reach 5, which the sixth table entry covers.
            allText[0].text = LevelUpData.Instance.GetWeaponsUpNeedGold(weaponLevel+1)+"";
            // Lights the pip at the pre-increment index: going from level 2 lights weaponImage[2],
            // the third pip.
            weaponImage[weaponLevel].SetActive(true);
            ShowChangeImage(0);
            // Reads the multiplier at the pre-increment level: the first buy gives 1.1 and the
            // fifth gives 1.5.
            StaticData.attackDamage = LevelUpData.Instance.GetHitAndScoreUp(weaponLevel);
            StrengthenData.Instance.SaveAttackData(LevelUpData.Instance.GetHitAndScoreUp(weaponLevel));
            weaponLevel++;
            // Preview of the tier after this one. Example: after buying up to level 2, nextLevel
            // is 3 and the text reads 130%.
            int nextLevel = weaponLevel + 1;
            // At level 5 there is no further tier, so the text is fixed at 150% and the price icon
            // is hidden.
            if (nextLevel > 5)
            {
                introduce.text = "基础攻击增加到150%";
                coinImage[0].SetActive(false);
            }
            else
            {
                introduce.text = "基础攻击增加到1" + nextLevel + "0%";
            }
            // Saved after the increment, so the stored index always equals the number of upgrades
            // bought.
            StrengthenData.Instance.SaveAllindex(0, weaponLevel);
            StaticData.gold -= needGold;
            // Saves the combined total as the gold record.
            StrengthenData.Instance.SaveGoldData(StaticData.gold + StaticData.otherGold);
            Umeng.GA.Buy("WeaponsUp", 1, needGold);
        }
        else
        {
            // Not enough gold: ShowTips shows the tip and then moves on to a shop.
            ShowTips();
        }
        NotUseData(1f,1.5f);
    }
    /// <summary>
    /// Shows the weapon sprite, preview text and highlight without buying anything or changing any
    /// state.
    /// </summary>
    public void WeaponsInfoClick()
    {
        GetImage(0);
        if (isAllClick)
        {
            introduce.text = "基础攻击增加到150%";
        }
        else
        {
            int nextLevel = weaponLevel + 1;
            if (nextLevel > 5)
            {
                introduce.text = "基础攻击增加到150%";
            }
            else
            {
                introduce.text = "基础攻击增加到1" + nextLevel + "0%";
            }
        }
        ShowChangeImage(0);
    }
    public void BloodAddClick()
    {
        // Follows the same flow as WeaponsUpClick, but the stat is additive: each buy adds 100 to
        // lifeBoold.
        int needGold = LevelUpData.Instance.GetBloodUpNeedGold(bloodLevel);
        if (StaticData.gold + StaticData.otherGold >= needGold)
        {
            GetImage(1);
            if (bloodLevel > 3)
            {
                bloodLevel = 4;
                button_1[1].interactable = false;
                btnText[1].text = "满 级";
            }
            allText[1].text = LevelUpData.Instance.GetBloodUpNeedGold(bloodLevel + 1) + "";
            bloodImage[bloodLevel].SetActive(true);
            ShowChangeImage(1);
            bloodLevel++;
            StrengthenData.Instance.SaveAllindex(1, bloodLevel);
            StaticData.lifeBoold += 100;
            // Converts lifeBoold into cap points: 300 gives 1 + 3 = 4 points. Above 8 points the
            // text clamps to 8 and the price icon is hidden.
            float bloodPoints = 1 + StaticData.lifeBoold / 100f;
            if (bloodPoints > 8)
            {
                introduce.text = "血量上限增加到8点";
                coinImage[1].SetActive(false);
            }
            else
            {
                introduce.text = "血量上限增加到" + bloodPoints + "点";
            }
            StrengthenData.Instance.SaveBloodData(StaticData.lifeBoold);
            // This track deducts the price from otherGold, whereas the weapon, skill-attack and
            // score tracks deduct from gold.
            StaticData.otherGold -= needGold;
            StrengthenData.Instance.SaveGoldData(StaticData.gold + StaticData.otherGold);
            Umeng.GA.Buy("BloodLife", 1, needGold);
        }
        else
        {
            ShowTips();
        }
        OtherNotUseData(4, 9);
    }
    public void BloodAddInfoClick()
    {
        GetImage(1);
        if (isAllClick)
        {
            introduce.text = "血量上限增加到8点";
        }
        else
        {
            // Uses the same formula as BloodAddClick but leaves lifeBoold unchanged.
            float bloodPoints = 1 + StaticData.lifeBoold / 100f;
            if (bloodPoints > 8)
            {
                introduce.text = "血量上限增加到8点";
            }
            else
            {
                introduce.text = "血量上限增加到" + bloodPoints + "点";
            }
        }
        ShowChangeImage(1);
    }
    public void SkillColdClick()
    {
        int needGold = LevelUpData.Instance.GetTimeLoseNeedGold(skillColdLevel);
        if (StaticData.gold + StaticData.otherGold >= needGold)
        {
            GetImage(2);
            if (skillColdLevel > 3)
            {
                skillColdLevel = 4;
                button_1[2].interactable = false;
                btnText[2].text = "满 级";
            }
            allText[2].text = LevelUpData.Instance.GetTimeLoseNeedGold(skillColdLevel + 1) + "";
            skillImage[skillColdLevel].SetActive(true);
            ShowChangeImage(2);
            skillColdLevel++;
            // allSkillColdTime holds the total cooldown reduction, which grows by 0.5 with each
            // buy.
            StaticData.allSkillColdTime += 0.5f;

            // Displayed cooldown = 10 minus (reduction + 0.5): a reduction of 1.0 shows 8.5 s.
            // Below 8 the text says 7 s. The icon is hidden only below 7.5; for example, a
            // reduction of 2.5 gives 7.0.
            float coldTime = 10 -(StaticData.allSkillColdTime + 0.5f);
            if(coldTime < 8)
            {
                introduce.text = "技能CD时间减少到7s";
                if(coldTime < 7.5f)
                {
                    coinImage[2].SetActive(false);
                }
            }
            else
            {
                introduce.text = "技能CD时间减少到" + coldTime +"s";
            }
            StrengthenData.Instance.SaveAllSkillTimeData(StaticData.allSkillColdTime);
            StrengthenData.Instance.SaveAllindex(2, skillColdLevel);
            StaticData.otherGold -= needGold;
            StrengthenData.Instance.SaveGoldData(StaticData.gold + StaticData.otherGold);
            Umeng.GA.Buy("skillCold", 1, needGold);
        }
        else
        {
            ShowTips();
        }
    }
    public void SkillColdInfoClick()
    {
        GetImage(2);
        if (isAllClick)
        {
            introduce.text = "技能CD时间减少到7s";
        }
        else
        {
            float coldTime = 10 - (StaticData.allSkillColdTime + 0.5f);
            if (coldTime < 8)
            {
                introduce.text = "技能CD时间减少到7s";
            }
            else
            {
                introduce.text = "技能CD时间减少到" + coldTime + "s";
            }
        }
        ShowChangeImage(2);
    }
    public void SkillTackClick()
    {
        int needGold = LevelUpData.Instance.GetSkillUpNeedGold(skillTackLevel);
        if (StaticData.gold + StaticData.otherGold >= needGold)
        {
            GetImage(3);
            if (skillTackLevel > 3)
            {
                skillTackLevel = 4;
                button_1[3].interactable = false;
                btnText[3].text = "满 级";
            }
            allText[3].text = LevelUpData.Instance.GetSkillUpNeedGold(skillTackLevel+1)+"";
            tackImage[skillTackLevel].SetActive(true);
            ShowChangeImage(3);
            // Sets the multiplier at the pre-increment level: the first buy gives 1.2 and the
            // fifth gives 3.0.
            StaticData.allSkillDamage = LevelUpData.Instance.GetSkillUp(skillTackLevel);
            // These two values are multiplied rather than set, so they compound across buys: after
            // two buys they are 1.2 × 1.5 = 1.8 times their starting value.
            StaticData.chainSkill *= LevelUpData.Instance.GetSkillUp(skillTackLevel);
            StaticData.movingSDlSkill *= LevelUpData.Instance.GetSkillUp(skillTackLevel);
            StrengthenData.Instance.SaveChainSkillData(StaticData.chainSkill);
            StrengthenData.Instance.SaveSkillData(StaticData.movingSDlSkill);
            StrengthenData.Instance.SaveAllDamageData(StaticData.allSkillDamage);
            // Previews the next tier before skillTackLevel is raised. The >4 branch avoids index 5, which
            // the five-entry skillUp table does not have.
            int nextLevel = skillTackLevel + 1;
            if (nextLevel > 4)
            {
                introduce.text = "技能攻击力增加到300%";
                coinImage[3].SetActive(false);
            }
            else
            {
                // Example: on the first buy, skillTackLevel is 0 and nextLevel is 1, so the text
                // shows (int)(1.5 × 100) = 150%.
                introduce.text = "技能攻击力增加到" + (int)(LevelUpData.Instance.GetSkillUp(nextLevel) * 100f)+"%";
            }
            skillTackLevel++;
            StrengthenData.Instance.SaveAllindex(3, skillTackLevel);
            StaticData.gold -= needGold;
            StrengthenData.Instance.SaveGoldData(StaticData.gold + StaticData.otherGold);
            Umeng.GA.Buy("skillTack", 1, needGold);
        }
        else
        {
            ShowTips();
        }
    }
    public void SkillTackInfoClick()
    {
        GetImage(3);
        if (isAllClick)
        {
            introduce.text = "技能攻击力增加到300%";
        }
        else
        {
            int nextLevel = skillTackLevel + 1;
            if (nextLevel > 4)
            {
                introduce.text = "技能攻击力增加到300%";
            }
            else
            {
                // Indexes skillUp with the current level: at level 0 this shows 120%. Level 4
                // takes the branch above and shows 300%.
                introduce.text = "技能攻击力增加到" + (int)(LevelUpData.Instance.GetSkillUp(skillTackLevel) * 100f)+"%";
            }
        }
        ShowChangeImage(3);
    }
    public void TheScoreClick()
    {
        // Mirrors WeaponsUpClick: the score bonus comes from the same hitAndScoreUp table, indexed
        // by the pre-increment level.
        int needGold = LevelUpData.Instance.GetScoreUpNeedGold(scoreLevel);
        if (StaticData.gold + StaticData.otherGold >= needGold)
        {
            GetImage(4);
            if (scoreLevel > 3)
            {
                scoreLevel = 4;
                button_1[4].interactable = false;
                btnText[4].text = "满 级";
            }
            allText[4].text = LevelUpData.Instance.GetScoreUpNeedGold(scoreLevel + 1)+"";
            scoreImage[scoreLevel].SetActive(true);
            ShowChangeImage(4);
            StaticData.addScore = LevelUpData.Instance.GetHitAndScoreUp(scoreLevel);
            StrengthenData.Instance.SaveAddScoreData(StaticData.addScore);
            scoreLevel++;
            // Example: after reaching level 3, nextLevel is 4 and the text reads 140%. At level 5
            // it is fixed at 150% and the price icon is hidden.
            int nextLevel = scoreLevel + 1;
            if (nextLevel > 5)
            {
                introduce.text = "得分加成增加到150%";
                coinImage[4].SetActive(false);
            }
            else
            {
                introduce.text = "得分加成增加到1" + nextLevel + "0%";
            }
            StrengthenData.Instance.SaveAllindex(4, scoreLevel);
            StaticData.gold -= needGold;
            StrengthenData.Instance.SaveGoldData(StaticData.gold + StaticData.otherGold);
            Umeng.GA.Buy("scodeAdd", 1, needGold);
        }
        else
        {
            ShowTips();
        }
    }
    public void TheScoreInfoClick()
    {
        GetImage(4);
        if (isAllClick)
        {
            introduce.text = "得分加成增加到150%";
        }
        else
        {
            int nextLevel = scoreLevel + 1;
            if (nextLevel > 5)
            {
                introduce.text = "得分加成增加到150%";
            }
            else
            {
                introduce.text = "得分加成增加到1" + nextLevel + "0%";
            }
        }
        ShowChangeImage(4);
    }
    /// <summary>
    /// Called only from Start. Buttons are disabled separately, by SetActiveAllData in Update.
    /// </summary>
    private void CoinNotShow()
    {
        if (weaponLevel > 4)
        {
            coinImage[0].SetActive(false);
            btnText[0].text = "满 级";
        }
        if (bloodLevel > 4)
        {
            coinImage[1].SetActive(false);
            btnText[1].text = "满 级";
        }
        if (skillColdLevel > 4)
        {
            coinImage[2].SetActive(false);
            btnText[2].text = "满 级";
        }
        if (skillTackLevel > 4)
        {
            coinImage[3].SetActive(false);
            btnText[3].text = "满 级";
        }
        if (scoreLevel > 4)
        {
            coinImage[4].SetActive(false);
            btnText[4].text = "满 级";
        }
    }
    private void GetImage(int slot)
    {
        // slot must be below allSprite.Length.
        info.sprite = allSprite[slot];
    }
    public void SetLevelClose()
    {
        level.SetActive(false);
    }
    public void SetLevelOpen()
    {
        level.SetActive(true);
    }
    private void ShowTips()
    {
        tips.SetActive(true);
        // Invoke runs on scaled time, so with Time.timeScale at 0 the shop would not open.
        Invoke("ShowShop", 0.6f);
    }
    private void ShowShop()
    {
        tips.SetActive(false);
        // The shop is chosen by static flags. If both flags are true, both branches run.
        if (DeathScene.infoToShop_1)
        {
            
            gameObject.SetActive(false);
            shop_1.SetActive(true);
        }
        if (MenuScreenController.isStartShop)
        {
            // Stores the rect's x and y (its min corner relative to the pivot), not its width and
            // height.
            panelSize = new Vector2(shopPanel.rect.x,shopPanel.rect.y);
            gameObject.SetActive(false);
            IsInfoShow = true;
            shop.SetActive(true);
            // Places the panel at the screen centre, measured in pixels.
            shopPanel.position = new Vector2(Screen.width / 2f, Screen.height / 2f);
        }
    }
    /// <summary>
    /// Exactly one detail highlight is active at a time. slot must be below changeImage.Length.
    /// </summary>
    private void ShowChangeImage(int slot)
    {
        for (int i = 0; i < changeImage.Length; i++)
        {
            changeImage[i].SetActive(false);
        }
        changeImage[slot].SetActive(true);
    }
    private void OtherNotUseData(int num,int num1)
    {
        for (int i = 0; i < 20; i++)
        {
            notUseData.Add(Random.Range(num, num1));
        }
    }
    private void NotUseData(float num, float num1)
    {

        for (int i = 0; i < 20; i++)
        {
            notUseData.Add(Random.Range(num, num1));

        }
    }

}
