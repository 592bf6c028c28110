/*
 * Opens and closes the level panel from button events; Start and Update do nothing.
 */
using UnityEngine;

public class LevelUP : MonoBehaviour {
    public GameObject level;
    void Start () {
	
	}
	
	void Update () {
	
	}
	public void levelBtnOpen()
    {
        level.SetActive(true);
    }   
    public void levelBtnClose()
    {
        level.SetActive(false);
    }
}
