/*
 * Purchase buttons that only raise request flags in StaticData.All. Slots 0 to 4 are the 2, 6, 10,
 * 20 and 30 yuan options. Slots 5 to 9 are, in order, the 10 gift bag, the boss bag, the HM bag,
 * the 4 bag and the 20 bag. Every handler except Buy10GiftBag toggles StaticData.quanju and sets
 * its slot only when that toggle turns quanju on. A second press before quanju is reset turns it
 * off again and leaves the slot set.
 */
using UnityEngine;
using System.Collections;

public class BuyGoldButton : MonoBehaviour {
    AttributeUP attributeUP;
    HeroDie heroDie;
    MenuScreenController menuScreenController;
    ArrayList notUseData = new ArrayList();
    private static BuyGoldButton android_unity;  
    public string Resulte = string.Empty;  
    string CurrentPaycode = "0";  
    private static AndroidJavaObject _plugins;
    void Start()
    {
        attributeUP = new AttributeUP();
        heroDie = new HeroDie();
        menuScreenController = new MenuScreenController();
    }
    public void TwoYuanClick()
    {
        StaticData.quanju = !StaticData.quanju;

        if (StaticData.quanju)
        {
            // The check adds nothing: the slot ends up true either way.
            if (StaticData.All[0] == false)
            {
                StaticData.All[0] = true;
            }
        }
    }
    public void SixYuanClick()
    {
        StaticData.quanju = !StaticData.quanju;

        if (StaticData.quanju)
        {
            if (StaticData.All[1] == false)
            {
                StaticData.All[1] = true;
            }
        }
    }
    public void TenYuanClick()
    {
        StaticData.quanju = !StaticData.quanju;

        if (StaticData.quanju)
        {
            StaticData.All[2] = true;
        }
    }
    public void TwentyYuanClick()
    {
        StaticData.quanju = !StaticData.quanju;

        if (StaticData.quanju)
        {
            StaticData.All[3] = true;
        }
    }
    public void ThirtyYuanClick()
    {
        StaticData.quanju = !StaticData.quanju;

        if (StaticData.quanju)
        {
            StaticData.All[4] = true;
        }
    }
    /// <summary>
    /// Sets its slot directly and does not touch quanju.
    /// </summary>
    public void Buy10GiftBag()
    {
        StaticData.All[5] = true;
    }
    public void Buy6GiftBag_boss()
    {
        StaticData.quanju = !StaticData.quanju;

        if (StaticData.quanju)
        {
            StaticData.All[6] = true;
        }
    }
    public void Buy6GiftBag_HM()
    {
        StaticData.quanju = !StaticData.quanju;

        if (StaticData.quanju)
        {
            StaticData.All[7] = true;
        }
    }
    public void Buy4GiftBag()
    {
        StaticData.quanju = !StaticData.quanju;

        if (StaticData.quanju)
        {
            StaticData.All[8] = true;
        }
    }
    public void Buy20GiftBag()
    {
        Debug.Log("20chaojilibao");
        StaticData.quanju = !StaticData.quanju;

        if (StaticData.quanju)
        {
            StaticData.All[9] = true;
            Debug.Log("超值大礼包------------" + StaticData.All[9]);
        }
    }
    private void OtherNotUseData(int num, int num1)
    {
        for (int i = 0; i < 20; i++)
        {
            notUseData.Add(Random.Range(num,num1));
        }
    }
}
