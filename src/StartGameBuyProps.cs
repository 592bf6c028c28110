/*
 * A pre-game shop with four prop purchases. Each purchase checks the combined gold against a fixed
 * price and takes the price from one of the two gold values. It then raises that prop's saved
 * count by one, updates its label, saves the new gold total and reports the purchase to analytics.
 * When gold is short, a tip is shown briefly and the main shop panel opens in place of this
 * screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class StartGameBuyProps : MonoBehaviour{
	public Button[] propBtn;
	/// <summary>
	/// Flags cleared in Start each time this screen starts.
	/// </summary>
	public static bool isScore;
	public static bool isShield;
	public static bool isRandom;
	public static bool isFright;

    public Text scoreNum;
    public Text randomFoodNum;
    public Text kingNum;
    public Text ArmoredNum;

    public GameObject tips;
    public GameObject shop;
    public RectTransform shopPanel;
    /// <summary>
    /// Static values set by ShowShop for use by other screens.
    /// </summary>
    public static Vector2 shopPanelSize;
    public static bool isAction;

    /// <summary>
    /// Prices by index: score, random food, king, armor.
    /// </summary>
    int[] needGold = { 500, 1000, 2000, 1000 };
    void Start(){
        isScore = false;
        isRandom = false;
        isFright = false;
        isShield = false;
        scoreNum.text = PlayerPrefs.GetInt("scoreCount").ToString();
        randomFoodNum.text = PlayerPrefs.GetInt("randomCount").ToString();
        // The king label shows kingCount and KingOfFrightNum added together.
        kingNum.text = (PlayerPrefs.GetInt("kingCount")+PlayerPrefs.GetInt("KingOfFrightNum")).ToString();
        ArmoredNum.text = PlayerPrefs.GetInt("armoredCount").ToString();
    }

    void Update(){
       
    }

    public void ScoreAddProp()
    {
        // Affordability uses the sum, but only gold is reduced. With gold 100 and otherGold 450,
        // the purchase goes ahead and leaves gold at -400, while the saved total drops to 50.
        if (StaticData.gold + StaticData.otherGold >= needGold[0])
        {
            StaticData.gold -= needGold[0];
            // The added constant is removed again on save, so the stored count only rises by one.
            // For example, 2 becomes 3.
            int count = PlayerPrefs.GetInt("scoreCount") + 121;
            count++;
            PlayerPrefs.SetInt("scoreCount", count - 121);
            scoreNum.text = (count-121).ToString();
            StrengthenData.Instance.SaveGoldData(StaticData.gold + StaticData.otherGold);
            Umeng.GA.Buy("scode", 1, needGold[0]);
        }
        else
        {
            ShowTips();
        }
    }
    public void RadomFoodProp()
    {
        if (StaticData.gold + StaticData.otherGold >= needGold[1])
        {
            // This purchase and the armor purchase take the price from otherGold rather than gold.
            StaticData.otherGold -= needGold[1];
            int count = PlayerPrefs.GetInt("randomCount") + 21;
            count++;
            PlayerPrefs.SetInt("randomCount", count - 21);
            randomFoodNum.text = (count - 21).ToString();
            StrengthenData.Instance.SaveGoldData(StaticData.gold + StaticData.otherGold);
            Umeng.GA.Buy("randomFood", 1, needGold[1]);
        }
        else
        {
            ShowTips();
        }
    }

    public void KingOfFightProp()
    {
        if (StaticData.gold + StaticData.otherGold >= needGold[2])
        {
            StaticData.gold -= needGold[2];
            // KingOfFrightNum is folded into the saved kingCount and then is 0. For example,
            // kingCount 2 and KingOfFrightNum 3 save 6.
            int count = PlayerPrefs.GetInt("kingCount") + PlayerPrefs.GetInt("KingOfFrightNum") + 34;
            count++;
            PlayerPrefs.SetInt("kingCount", count - 34);
            PlayerPrefs.SetInt("KingOfFrightNum", 0);
            kingNum.text = (count -34).ToString();
            StrengthenData.Instance.SaveGoldData(StaticData.gold + StaticData.otherGold);
            Umeng.GA.Buy("kingOfFright", 1, needGold[2]);
        }
        else
        {
            ShowTips();
        }
    }

    public void BodyArmorProp()
    {
        if (StaticData.gold + StaticData.otherGold >= needGold[3])
        {
            StaticData.otherGold -= needGold[3];
            int count = PlayerPrefs.GetInt("armoredCount") + 68;
            count++;
            PlayerPrefs.SetInt("armoredCount", count - 68);
            ArmoredNum.text = (count - 68).ToString();
            StrengthenData.Instance.SaveGoldData(StaticData.gold + StaticData.otherGold);
            Umeng.GA.Buy("bodyArmor", 1, needGold[3]);
        }
        else
        {
            ShowTips();
        }
    }

    /// <summary>
    /// The tip stays up for 0.6 s of scaled time, and then ShowShop runs.
    /// </summary>
    void ShowTips()
    {
        tips.SetActive(true);
        Invoke("ShowShop", 0.6f);
    }
    void ShowShop()
    {
        tips.SetActive(false);
        // Saves the panel rect's x and y before this screen is hidden.
        shopPanelSize = new Vector2(shopPanel.rect.x, shopPanel.rect.y);
        gameObject.SetActive(false);
        isAction = true;
        shop.SetActive(true);
        // Centers the shop panel in screen pixel coordinates.
        shopPanel.position = new Vector2(Screen.width / 2f, Screen.height / 2f);
    }
}
