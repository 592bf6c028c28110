/*
 * Every frame, pressing Escape while shortcuts are on pauses the game and sets StaticData.EXTI_1.
 * Four AndroidManager calls also run every frame, even while paused. onclosegame takes a result
 * string and resumes time when the result is EXITGAME. CZLB_gift toggles the gift flag and pauses
 * when it turns on.
 */
using UnityEngine;
using System.Collections;

public class UIexit : MonoBehaviour
{
    public GameObject UIpro;
    public GameObject CZLB_jiemian;
    public GameObject DaZhao;
    private AndroidManager androidmanager;
    public GamePhase CurrentGamePhase { get; set; }
    /// <summary>
    /// Static, so it is shared by every instance of this component.
    /// </summary>
    private static string Result = "STATE_PENDING"; // 支付状态 

    void Start()
    {
        // Created in Start, which runs before the first Update that uses it.
        androidmanager = new AndroidManager();
    }

    public void closegame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Only the exact string EXITGAME resumes time. Any other value is just stored.
    /// </summary>
    public void onclosegame(string result)
    {
        Result = result;
        if (Result == "EXITGAME")
        {
            Debug.Log("游戏界面已退出");
            Time.timeScale = 1;
        }
    }

    void Update()
    {
        if (StaticData.isQuik == true && Input.GetKeyDown(KeyCode.Escape))
        {
            StaticData.EXTI_1 = true;
            Time.timeScale = 0;
        }
        androidmanager.ExitGame_1();
        androidmanager.BuyGiftBag_hunhe();
        androidmanager.EXITGAME_result();
        androidmanager.DaoJu();
    }

    System.Collections.ArrayList notUseData = new System.Collections.ArrayList();

    void OtherNotUseData(int num, int num1)
    {
        for (int i = 0; i < 20; i++)
        {
            notUseData.Add(Random.Range(num, num1));
        }
    }

    /// <summary>
    /// Only turning the flag on marks entry 13 and pauses. Turning it off changes nothing else.
    /// </summary>
    public void CZLB_gift()
    {
        StaticData.quanju = !StaticData.quanju;
        if (StaticData.quanju)
        {
            StaticData.All[13] = true;
            Time.timeScale = 0;
            print(StaticData.All[13]);
        }
    }
}
