/*
 * Shows gold plus otherGold, refreshed every frame so spending done elsewhere appears at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldActive : MonoBehaviour {
    public Text gold;
    void Start () {
        gold.text = (StaticData.gold+StaticData.otherGold)+"";
	}
	
	void Update () {
        gold.text = (StaticData.gold + StaticData.otherGold) + "";
    }
}
