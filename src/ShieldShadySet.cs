/*
 * Drives the rainbow-shield item button. The stock lives in StaticData.shieldNumber with an offset
 * of 8: the shown count is shieldNumber - 8, and 0 below that. Using a shield either opens the
 * CJLB panel and pauses the game when stock runs out, or spawns a shield that follows the hero for
 * 6 s. ShadyTime then runs a 5 s cooldown overlay. The button also cycles through its sprite
 * frames every 0.1 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ShieldShadySet : MonoBehaviour {
    [Header("Shield")]
    public GameObject shop;
    public GameObject PauseUI;
    public GameObject CJLB;
    public GameObject GameSence;
    public GameObject hero;
    public GameObject _shield;
    public GameObject windows;
    public Sprite image;
    /// <summary>
    /// Cooldown length in seconds; the shady fill drains from 1 to 0 over this time.
    /// </summary>
    private float time= 5f;
    private Image shady;
    private Text numberText;
    private Button btn;
    private float elapsedTime;
    private bool isClick;
    private List<GameObject> shieldList;
    private bool isShieldBuild = false;
    private GameObject myShield;
    private bool IsShieldDisappear = false;
    [Header("Frame")]
    public Sprite[] btnSprite;
    public Image btns;
    private float frameTime;
    private int index = 0;

    /// <summary>
    /// True while a shield is active; it is reset whenever this component starts.
    /// </summary>
    public static bool isShieldShow = false;
    void Start () {
        // Needs child objects named "shady" and "number".
        shady = transform.Find("shady").GetComponent<Image>();
        numberText = transform.Find("number").GetComponent<Text>();
        btn = gameObject.GetComponent<Button>();
        shieldList = new List<GameObject>();
        isShieldShow = false;
	}
	
	void Update () {
        ShadyTime();
        if (StaticData.shieldNumber < 8)
        {
            numberText.text = "0";
        }
        else
        {
            numberText.text = (StaticData.shieldNumber - 8) + "";
        }
        // Each frame the shield is moved to the hero's position.
        if (isShieldBuild) {
            if (myShield != null)
            {
                myShield.transform.position = hero.transform.position;
            }
        }

        FrameCycleAnimation();
    }
    private void FrameCycleAnimation()
    {
        frameTime += Time.deltaTime;
        // Runs on scaled time; the index wraps back to 0 after the last sprite.
        if (frameTime > 0.1f)
        {
            index++;
            frameTime = 0f;
            if (index > btnSprite.Length - 1)
            {
                index = 0;
            }
            btns.sprite = btnSprite[index];
        }
    }
    public void OnClick_1()
    {
        isClick = true;
        // The stock is decremented before the check. 9 becomes 8, which shows 0 but still spawns a
        // shield. 8 becomes 7, which opens CJLB instead.
        --StaticData.shieldNumber;
        numberText.text = (StaticData.shieldNumber - 8)+ "";
        if (StaticData.shieldNumber < 8)
        {
            numberText.text = "0";
            CJLB.SetActive(true);
            PauseUI.SetActive(false);
            // Pauses the game; CloseShop restores timeScale to 1. isClick is cleared, so no
            // cooldown starts.
            Time.timeScale = 0;
            StrengthenData.Instance.SaveShieldNumData(8);
            isClick = false;
        }
        else
        {
            GameObject pickup = Instantiate(windows);
            pickup.GetComponent<ItemPickup>().itemIcon.sprite = image;
            pickup.GetComponent<ItemPickup>().itemName.text = "彩虹护盾";
            pickup.GetComponent<ItemPickup>().itemText.text = "喔，我的独角兽，我现在无敌了";
            StrengthenData.Instance.SaveShieldNumData(StaticData.shieldNumber);
            isShieldBuild = true;
            isShieldShow = true;
            // Keeps only the newest shield and destroys the older ones; the list still holds their
            // destroyed references.
            shieldList.Add(Instantiate(_shield));
            myShield = shieldList[shieldList.Count - 1];
            for (int i = 0; i < shieldList.Count - 1; i++)
            {
                Destroy(shieldList[i]);
            }
            // After 6 s the shield is destroyed and isShieldShow is cleared; an earlier use's timer is
            // stopped first, so it cannot end this one early.
            StopCoroutine("WatingPause");
            StartCoroutine("WatingPause");

            Umeng.GA.Use("colorShield", 1, 0);
        }
    }
    IEnumerator WatingPause()
    {
        yield return new WaitForSeconds(6f);
        isShieldShow = false;
        Destroy(myShield);
    }
    public void CloseShop()
    {
        Time.timeScale = 1;
        shop.SetActive(false);
        PauseUI.SetActive(true);
    }

    private void ShadyTime()
    {
        if (StaticData.shieldNumber <8)
        {
            // With no stock the overlay is hidden, and the button's interactable state is left
            // unchanged.
            shady.fillAmount = 0;
        }
        else if (isClick)
        {
            btn.interactable = false;
            elapsedTime += Time.deltaTime;
            // Example: 2 s into the cooldown the fill is (5 - 2) / 5 = 0.6. The button re-enables
            // once more than 5 s have passed.
            shady.fillAmount = (time - elapsedTime) / time;
            if (elapsedTime > time)
            {

                elapsedTime = 0;
                isClick = false;
                btn.interactable = true;
            }
        }
    }
}
