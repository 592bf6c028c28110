using UnityEngine;
using UnityEngine.UI;

public class ShopGoldActive : MonoBehaviour {
    public Text score;
    // Use this for initialization
    void Start()
    {
        score.text = (StaticData.gold+StaticData.otherGold)+"";
    }

    // Update is called once per frame
    void Update()
    {
        // Rewritten every frame; the shown balance is always gold plus otherGold.
        score.text = (StaticData.gold + StaticData.otherGold) + "";
    }
}
