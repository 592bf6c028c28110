/*
 * Sets the VIP gift button's label and state once, on start, from saved purchase and claim values.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class VIPGiftButtonShow : MonoBehaviour {
    public Button buyVIPGiftButton;
    public Text buyVIPGiftText;
	void Start () {
        SetButtonActive();
	}
    private void SetButtonActive()
    {
        //判断当前是否买了月卡今天是否领取过（如果转日没有领取则套现显示领取无法购买，买了没有领取则显示领取无法购买）
        if (PlayerPrefs.GetInt("BuyVIPnum") == 222 && PlayerPrefs.GetInt("GetDayTime") == DateTime.Now.Day)
        {
            // oneVIP reads as 1 when missing. The first match shows "purchased" and writes 10000,
            // so later starts on a matching day show "claimed".
            if (PlayerPrefs.GetInt("oneVIP",1)==1)
            {
                buyVIPGiftText.text = "已购买";
                PlayerPrefs.SetInt("oneVIP", 10000);
            }
            else
            {
                buyVIPGiftText.text = "已领取";
            }
            buyVIPGiftButton.GetComponent<Button>().interactable = false;
        }
        else if (PlayerPrefs.GetInt("BuyVIPnum") != 0)
        {//买了月卡今天还没有领取，显示领取
            buyVIPGiftText.text = "领取";
        }
    }
    void Update()
    {
       
    }
}
