/*
 * Bridges a Unity game to its Android host activity and runs the in-game purchase cycle. Awake
 * stores the current activity in a shared static handle, and every Java call goes through that
 * handle, returning 0, null or nothing when not on Android. Each frame, Update turns the request
 * flags in StaticData.All into an OrderPrice call and saves that product's label. DaoJu then reads
 * the payment state string that GetJavaResulte_DX stores. On success it grants the goods for that
 * label and resets the state to pending. The same per-frame polling also handles exit and
 * more-games requests and a one-second countdown.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Security.Cryptography;


using UnityEngine;
using System.Net.NetworkInformation;
using UnityEngine.UI;

public class AndroidManager : MonoBehaviour {

    
    /// <summary>
    /// Fallback values that the getGameConfig methods return when the Java side yields null, which
    /// includes every call made off Android.
    /// </summary>
    public const string DefaultCompany      = "prilefen";
    public const string DefaultGameId       = "25";
    public const string DefaultChannel      = "vivo";
    public const string DefaultVersion      = "5.0.0";
    public const string DefaultOperate      = "3wang";
	
	/// <summary>
	/// Handle to the host Android activity, set once in Awake and static so every instance shares
	/// it. It stays null off Android, and the CallJava wrappers check for that.
	/// </summary>
	private static AndroidJavaObject _plugins = null; 
    public string testLog = "Java Connect Ready!";
    
    /// <summary>
    /// Payment state shared between the Java callback and DaoJu. "STATE_PENDING" means there is
    /// nothing to handle. "STATE_COMPLETE_OK", "STATE_COMPLETE_CANCEL", "STATE_COMPLETE_FAIL" and
    /// "EXITGAME" are acted on and then set back to "STATE_PENDING".
    /// </summary>
    public static string Resulte="STATE_PENDING";  //支付的状态
    
    /// <summary>
    /// GetExchangeCodeResult writes this as-is, so the initial value stays until that callback
    /// runs.
    /// </summary>
    public string ExchangeCodeResult  = "-3";
    public string TempMyPlayerName  = string.Empty;
    
    private int mCurrentWorld;
    private int mCurrentLevel;  //当前初始化的是第几层?
    private int mPath;          //当前选择的路线
    private string PhoneModel;
    private string CurrentPaycode = "0"; //计费代码
    private bool IsNetWorkState =true;
    private ArrayList notUseData = new ArrayList();
    
    /// <summary>
    /// Source code sent along with payment analytics; Start overwrites it based on CP_Type.
    /// </summary>
    public static int UmengPaySource = 21;
    /// <summary>
    /// Carrier type read from Java: 1, 2 or 3 as listed in the comment on GetCurrentSMSCP, and 0
    /// off Android.
    /// </summary>
    private int CP_Type;
    /// <summary>
    /// Remaining seconds of a countdown; Update lowers it by one each time isPassOneTime reports
    /// that a full second has passed.
    /// </summary>
    public static int SurplusTime =0;
    private bool doCountDownStart = false;
    /// <summary>
    /// Text timestamp of the last countdown tick, kept to whole seconds by its format string.
    /// </summary>
    private string FromTime;
    
    public Text VIPButtonText;
    public GameObject Level;
    
    public Button VIPButton;
    public Button oneClick;
    public Text introduce;
    
    public GameObject[] button_1;
    public GameObject[] btnText;
    
    public GameObject[] weaponImage;
    public GameObject[] bloodImage;
    public GameObject[] skillImage;
    public GameObject[] tackImage;
    public GameObject[] scoreImage;
    public GameObject[] changeImage;
    public GameObject[] coinImage;
    
    /// <summary>
    /// Whether the extra game UI is shown; waitInitGameUIState sets it from a server reply, and it
    /// defaults to true.
    /// </summary>
    public static bool GameUIState_showUI = true;
    
    private Dictionary<string,object> gameRankJsonObj = null;
    
    private AttributeUP attributeUP;
    private HeroDie heroDie;
    //是否复活
    public bool HDbool=false; 
    private MenuScreenController menuScreenController;
    public GameObject hudun;
    public GameObject ZhuRen;
    
    public GameObject vipTiShi;
    public GameObject vipJiaGeTiShi;
    
    public GameObject FuHuo;
    
    /// <summary>
    /// Awake assigns this, so a component placed in the scene replaces any reference set earlier.
    /// </summary>
    private static AndroidManager _instance;    // singleton pattern
    
    
    
    //返回当前实力
    /***** 获取AndoidManager实列 *****/
    public static AndroidManager GetInstance()
    {
        // When no instance has woken yet, a new GameObject with this component is created;
        // AddComponent runs Awake immediately, and Awake assigns _instance too.
        if (_instance == null)
            _instance = new GameObject("AndroidManager").AddComponent<AndroidManager>();
        return _instance;
    }
    
    void Awake()
    {
        _instance = this;
        // Off Android the method stops here, so _plugins and the three helper objects below stay
        // null.
        if (Application.platform != RuntimePlatform.Android)
        {
            return ;
        }
          
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // currentActivity on the UnityPlayer class is the host Android activity; all later Java
        // calls are made on it by method name.
        _plugins = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // First call to the activity, passing a fixed string argument.
        _plugins.Call("javaResluteFunc", new object[] { "aaaaaaaa" });
        
        attributeUP = new AttributeUP();
        
        heroDie = new HeroDie();
        
    
        menuScreenController = new MenuScreenController();
    }
    
    private void OnApplicationQuit()
    {
        Debug.Log("application quit");
        Umeng.GA.ProfileSignOff();
    }
    
    public void setCurrentWorld(int world)
    {
        mCurrentWorld = world;
    }

    public void setCurrentLevel(int level)
    {
        mCurrentLevel = level;
    }
    
    public void setCurrentPath(int path)
    {
        mPath = path;
    }
    
    public int getCurrentPath()
    {
        return mPath;
    }

    public int getIsMusicEnable()
    {
    	// Returns 0 off Android or before the activity handle exists, because CallJavaFuncInt
    	// falls back to 0.
    	return CallJavaFuncInt("isMusicEnable", "Get Music state");
    }
    
    
    /// <summary>
    /// Calls a no-argument Java method by name on the activity and does nothing off Android or when
    /// the handle is missing. The overloads below use the same two guards.
    /// </summary>
    public void CallJava(string strFuncName)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return ;
        }
        if (_plugins == null)
            return ;
        _plugins.Call(strFuncName, new object[] { });
    }


    public void CallJavaFunc(string strFuncName, string strTemp)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return ;
        }
        if (_plugins == null)
            return;
        _plugins.Call(strFuncName, new object[] { strTemp });
    }

    public void CallJavaFunc(string strFuncName, int strTemp1, int strTemp2)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return ;
        }
        if (_plugins == null)
            return ;
        _plugins.Call(strFuncName, new object[] { strTemp1, strTemp2 });
    }

    /// <summary>
    /// Calls a Java method that returns an int. It returns 0 off Android or with no handle, so
    /// callers cannot tell that case from a real 0.
    /// </summary>
    public int CallJavaFuncInt(string strFuncName, string strTemp)
    {
        
        if (Application.platform != RuntimePlatform.Android)
        {
            return 0;
        }
        if (_plugins == null)
            return 0;
        return _plugins.Call<int>(strFuncName, new object[] { strTemp });
    }

    /// <summary>
    /// Same pattern for a string result, with null as the fallback; the getGameConfig methods
    /// replace that null with their Default constants.
    /// </summary>
    public string CallJavaFuncString(string strFuncName, string strTemp)
    {

        if (Application.platform != RuntimePlatform.Android)
        {
            return null;
        }
        if (_plugins == null)
            return null;
        return _plugins.Call<string>(strFuncName, new object[] { strTemp });
    }

    /// <summary>
    /// Unlike the wrappers above, this checks only the platform before calling the activity.
    /// </summary>
    public void NativeAlert(string message)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return ;
        }
        _plugins.Call("AlertMessage", new object[] { message });
    }
    
    /// <summary>
    /// Shows the toast.
    /// </summary>
    /// <param name="message">Message.</param>
    public void ShowToast(string message)
    {
        // The toast is requested through CallJavaFunc, so it appears only on Android; the log line
        // is written on every platform.
        CallJavaFunc("showToast" , message);
        Debug.Log("Toast: " + message);
    }
 
    //回调函数，获取Java层传达的日志信息
    void SetJavaLog(string strJavaLog)
    {
        // Replaces testLog with the log text received from the Java side.
        testLog = strJavaLog;
    }

    void GetExchangeCodeResult(string strJavaResult)
    {
        // Keeps the raw result string without parsing it.
        ExchangeCodeResult = strJavaResult;
    }
    
    void GetAndroidPlayerName(string pName)
    {
        
        // Holds the name in TempMyPlayerName until other code reads it.
        TempMyPlayerName = pName;
    }
    
    /// <summary>
    /// Gets the phone M.
    /// </summary>
    /// <returns>The phone M.</returns>
    public string GetPhoneMAC()
    {
        // Only logs a hash of the device identifier; it has no effect on the address returned.
        GetPhoneUniqueIdentifier();
        NetworkInterface[] nis = NetworkInterface.GetAllNetworkInterfaces();
        // Returns the address of the first non-loopback interface in enumeration order, written as
        // hex digits with no separators. Returns an empty string when there is no interface or
        // only loopback ones.
        foreach (NetworkInterface ni in nis)
        {
            if (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
            Debug.Log("Mac = " + ni.GetPhysicalAddress ().ToString ());
            return ni.GetPhysicalAddress().ToString ();
        }
        return string.Empty;                                                        
    }
    
    public void GetPhoneUniqueIdentifier()
    {
        // Logs the GetHashCode of the identifier string, not the identifier itself.
        Debug.Log("UUID:" + SystemInfo.deviceUniqueIdentifier.GetHashCode());
        
    }
	
    // Use this for initialization
    void Start () {
        
        // Starts the clock that isPassOneTime compares against.
        FromTime = System.DateTime.Now.ToString("yyyy-MM-dd H:mm:ss");
        PhoneModel = SystemInfo.deviceModel;
        // Off Android this returns 0, which falls through to the last branch below.
        CP_Type = CallJavaFuncInt("GetGameCPType","Get CP Type");
        
        // Maps carrier type to payment source: 1 to 5, 2 to 6, 3 to 7, and anything else,
        // including 0, to 21.
        if (CP_Type == 1) {
        	UmengPaySource = 5;
    	}
    	else if (CP_Type == 2) {
    		UmengPaySource = 6;
    	}
    	else if (CP_Type == 3) {
    		UmengPaySource = 7;
    	}
    	else {
    		UmengPaySource = 21;
    	}
    }

    void OnDestroy()
    {
    }
	// Update is called once per frame
	void Update () {
        // BuyVIPnum defaults to 1, meaning the VIP pack has not been bought. The VIP branch of
        // DaoJu sets it to 222, which switches both texts on the next frame.
        if (PlayerPrefs.GetInt("BuyVIPnum", 1) == 1)
        {
            vipTiShi.GetComponent<Text>().text = "成为VIP后，您每天可以获得以上道具";
            vipJiaGeTiShi.GetComponent<Text>().text = "仅售：25.00元";
        }else
        {
            vipTiShi.GetComponent<Text>().text = "尊敬的VIP，您每天可以领取以上道具";
            vipJiaGeTiShi.GetComponent<Text>().text = "";
        }

        // Counts down at most one per frame, and only after a whole second has passed since the
        // last tick.
        if (SurplusTime > 0)
        {
            if(isPassOneTime()){
                SurplusTime -=1;
            }
        }
        


        #region 购买礼包

        // Order matters: requests are sent first, then DaoJu consumes any result that has arrived,
        // then the more-games and exit flags are handled.
        BuyGiftBag_hunhe();


        #endregion
        //获得商品
        DaoJu();

       



        //更多游戏
        MoreGame();




        //退出游戏
        ExitGame();

        Debug.Log(FuHuo + "666666666666666666666666666666");
	}
    /// <summary>
    /// For each set flag in StaticData.All, sends one OrderPrice request, records that product's
    /// label in StaticData.jifeidian and clears the flag so it is sent only once. Flags are checked
    /// in the order 0–9, 13, 10, 11, 12. If several are set in one frame, each is sent, but
    /// jifeidian keeps only the last label, and that is the one DaoJu later grants.
    /// </summary>
    public void BuyGiftBag_hunhe()
    {
        if (StaticData.All[0])
        {
            // Order code 0 goes with the label that DaoJu matches in its first case; each block
            // below pairs one code with one label in the same way.
            _plugins.Call("OrderPrice", new object[] { 0 });
            StaticData.jifeidian = "6元7000金币";
            Debug.Log("计费点：^&^&^&^&^&^&^&&^&" + StaticData.jifeidian);
            StaticData.All[0] = false;
        }
        print("计费点：" + StaticData.jifeidian);
        if (StaticData.All[1])
        {
            _plugins.Call("OrderPrice", new object[] { 1 });
            StaticData.jifeidian = "10元15000金币";
            StaticData.All[1] = false;
        }
        if (StaticData.All[2])
        {
            _plugins.Call("OrderPrice", new object[] { 2 });
            StaticData.jifeidian = "20元33000金币";
            StaticData.All[2] = false;
        }
        if (StaticData.All[3])
        {
            _plugins.Call("OrderPrice", new object[] { 3 });
            StaticData.jifeidian = "68元128000金币";
            StaticData.All[3] = false;
        }
        if (StaticData.All[4])
        {
            _plugins.Call("OrderPrice", new object[] { 4 });
            StaticData.jifeidian = "128元288000金币";
            StaticData.All[4] = false;
        }
        if (StaticData.All[5])
        {
            _plugins.Call("OrderPrice", new object[] { 5 });
            StaticData.jifeidian = "10元优惠礼包";
            StaticData.All[5] = false;
        }
        if (StaticData.All[6])
        {
            _plugins.Call("OrderPrice", new object[] { 6 });
            StaticData.jifeidian = "6元BOSS杀手";
            StaticData.All[6] = false;
        }
        if (StaticData.All[7])
        {
            _plugins.Call("OrderPrice", new object[] { 7 });
            StaticData.jifeidian = "6元毁灭打击";
            StaticData.All[7] = false;
        }
        if (StaticData.All[8])
        {
            _plugins.Call("OrderPrice", new object[] { 8 });
            StaticData.jifeidian = "4元无敌护盾";
            StaticData.All[8] = false;
        }
        if (StaticData.All[9])
        {
            _plugins.Call("OrderPrice", new object[] { 9 });
            StaticData.jifeidian = "20元超级大礼包";
            StaticData.All[9] = false;
        }
        // Flag 13 sends the same order code 9 and the same label as flag 9, so both lead to the
        // same grant in DaoJu.
        if (StaticData.All[13])
        {
            _plugins.Call("OrderPrice", new object[] { 9 });
            StaticData.jifeidian = "20元超级大礼包";
            StaticData.All[13] = false;
        }
        if (StaticData.All[10])
        {
            _plugins.Call("OrderPrice", new object[] { 10 });
            Debug.Log("计费点1");
            StaticData.jifeidian = "特权礼包VIP";
            Debug.Log("计费点2");
            StaticData.All[10] = false;
        }
        if (StaticData.All[11])
        {
            // Flag 11 sends code 12 and flag 12 sends code 11; DaoJu decides the grant by the
            // label, not the code.
            _plugins.Call("OrderPrice", new object[] { 12 });
            StaticData.jifeidian = "30元技能一键满级强化";
            StaticData.All[11] = false;
        }
        if (StaticData.All[12])
        {
            Debug.Log(FuHuo + "666666666666666666666666666666");
            _plugins.Call("OrderPrice", new object[] { 11 });
            Debug.Log("2元计费");
            StaticData.jifeidian = "2元复活";
            StaticData.All[12] = false;
        }
    }
    /// <summary>
    /// Appends 20 random ints on each call; the int overload of Random.Range excludes num1, so (5,
    /// 40) adds values from 5 to 39.
    /// </summary>
    private void OtherNotUseData(int num,int num1)
    {
        for (int i = 0; i < 20; i++)
        {
         notUseData.Add(UnityEngine.Random.Range(num,num1));    
        }
    }
    /// <summary>
    /// Requests an exit with argument 1 once per raised StaticData.EXTI flag; ExitGame_1 does the
    /// same with argument 2 for StaticData.EXTI_1.
    /// </summary>
    public void ExitGame()
    {
        if (StaticData.EXTI)
        {
            Debug.Log("退出游戏");
            _plugins.Call("Exitgame", new object[] { 1 });
            StaticData.EXTI = false;
        }
    }
    public void ExitGame_1()
    {
        Debug.Log(StaticData.EXTI_1);
        if (StaticData.EXTI_1)
        {
            Debug.Log("游戏中退出游戏");
            _plugins.Call("Exitgame", new object[] { 2 });
            StaticData.EXTI_1 = false;
        }
    }
    public void MoreGame()
    {
        if (StaticData.MORE)
        {
            Debug.Log("更多游戏");
            // Passes a fixed marker string to the activity's MoreGames method, then lowers the
            // flag so the call fires once.
            _plugins.Call("MoreGames", new object[] { "moregame----------------------------------------------------------" });
            StaticData.MORE = false;
        }
    }
    /// <summary>
    /// Stores the payment result string in the static Resulte without granting anything; DaoJu acts
    /// on it during the next Update.
    /// </summary>
    public void GetJavaResulte_DX(string strJavaresult)
    {
        Debug.Log("判断结果："+Resulte);
        Resulte = strJavaresult;
        Debug.Log("判断结果：=-=-=-=-=-==-=-" + Resulte);
    }
    /// <summary>
    /// Checks Resulte every frame. On success it matches the label saved by BuyGiftBag_hunhe, adds
    /// and saves the goods through StrengthenData, and reports the payment to analytics. It then
    /// resets Resulte to pending and clears the label, the request flag and quanju. Cancel or fail
    /// clears every request flag instead, and "EXITGAME" restores the normal time scale.
    /// </summary>
    public void DaoJu()
    {
        if (Resulte == "STATE_COMPLETE_OK")
        {
            Debug.Log("ok         1");
            // The switch compares label strings, so each case must match the text set in
            // BuyGiftBag_hunhe exactly; an unknown label only logs and leaves Resulte unchanged.
            switch (StaticData.jifeidian)
            {
                case "6元7000金币":
                    Debug.Log("ok         2");
                    StaticData.gold += 2000;
                    Debug.Log("ok         3");
                    // Saves the sum of gold and otherGold, so both counters feed one stored total.
                    StrengthenData.Instance.SaveGoldData(
                        StaticData.gold + StaticData.otherGold);
                    Debug.Log("ok         4");
                    StaticData.jifeidian = string.Empty;

                    Debug.Log("ok         5");
                    Resulte = "STATE_PENDING";
                    StaticData.jifeidian = "";
                    StaticData.All[0] = false;
                    StaticData.quanju = false;
                    Umeng.GA.Pay(2d, 7, 2000d);
                    Debug.Log("给到道具");
                    break;
                case "10元15000金币":
                    StaticData.otherGold += 7000;
                    StrengthenData.Instance.SaveGoldData(
                        StaticData.gold + StaticData.otherGold);
                    Resulte = "STATE_PENDING";
                    StaticData.jifeidian = "";
                    StaticData.All[1] = false;
                    StaticData.quanju = false;
                    Umeng.GA.Pay(6d, 7, 7000d);
                    Debug.Log("给到道具");
                    break;
                case "20元33000金币":
                    StaticData.gold += 15000;
                    StrengthenData.Instance.SaveGoldData(
                        StaticData.gold + StaticData.otherGold);
                    Resulte = "STATE_PENDING";
                    StaticData.jifeidian = "";
                    StaticData.All[2] = false;
                    StaticData.quanju = false;
                    Umeng.GA.Pay(10d, 7, 15000d);
                    Debug.Log("给到道具");
                    break;
                case "68元128000金币":
                    StaticData.gold += 33000;
                    StrengthenData.Instance.SaveGoldData(
                        StaticData.gold + StaticData.otherGold);
                    Resulte = "STATE_PENDING";
                    StaticData.jifeidian = "";
                    StaticData.All[3] = false;
                    StaticData.quanju = false;
                    Umeng.GA.Pay(20d, 7, 33000d);
                    Debug.Log("给到道具");
                    break;
                case "128元288000金币":
                    StaticData.otherGold += 55000;
                    StrengthenData.Instance.SaveGoldData(
                        StaticData.gold + StaticData.otherGold);
                    Resulte = "STATE_PENDING";
                    StaticData.jifeidian = "";
                    StaticData.All[4] = false;
                    StaticData.quanju = false;
                    Umeng.GA.Pay(30d, Umeng.GA.PaySource.dianxin, 55000d);
                    Debug.Log("给到道具");
                    break;
                case "10元优惠礼包":
                    // Each count is first raised to a floor and then topped up. For example, a
                    // moving count of 3 becomes 18 and then 23, while 25 becomes 30; in the same
                    // way chain ends at 8 or more and shield at 13 or more.
                    if (StaticData.movingSdlNumber < 19)
                    {
                        StaticData.movingSdlNumber = 18;
                    }
                    StaticData.movingSdlNumber += 5;
                    StrengthenData.Instance.SaveMovingNumData(StaticData.movingSdlNumber);
                    if (StaticData.chainNumber < 4)
                    {
                        StaticData.chainNumber = 3;
                    }
                    StaticData.chainNumber += 5;
                    StrengthenData.Instance.SaveChainNumData(StaticData.chainNumber);
                    if (StaticData.shieldNumber < 9)
                    {
                        StaticData.shieldNumber = 8;
                    }
                    StaticData.shieldNumber += 5;
                    StrengthenData.Instance.SaveShieldNumData(StaticData.shieldNumber);
                    OtherNotUseData(5, 40);
                    Resulte = "STATE_PENDING";
                    StaticData.jifeidian = "";
                    StaticData.All[5] = false;
                    StaticData.quanju = false;
                    Umeng.GA.Pay(10d, Umeng.GA.PaySource.dianxin, "Gift", 1, 0d);
                    Debug.Log("给到道具");
                    break;
                case "6元BOSS杀手":
                    if (StaticData.chainNumber < 4)
                    {
                        StaticData.chainNumber = 3;
                    }
                    StaticData.chainNumber += 5;
                    StrengthenData.Instance.SaveChainNumData(StaticData.chainNumber);
                    OtherNotUseData(5, 40);
                    Resulte = "STATE_PENDING";
                    StaticData.jifeidian = "";
                    StaticData.All[6] = false;
                    StaticData.quanju = false;
                    Umeng.GA.Pay(6d, Umeng.GA.PaySource.dianxin, "ChainSkill", 1, 0d);
                    Debug.Log("给到道具");
                    break;
                case "6元毁灭打击":
                    if (StaticData.movingSdlNumber < 19)
                    {
                        StaticData.movingSdlNumber = 18;
                    }
                    StaticData.movingSdlNumber += 5;
                    StrengthenData.Instance.SaveMovingNumData(StaticData.movingSdlNumber);
                    Resulte = "STATE_PENDING";
                    StaticData.jifeidian = "";
                    StaticData.All[7] = false;
                    StaticData.quanju = false;
                    OtherNotUseData(5, 40);
                    Umeng.GA.Pay(6d, Umeng.GA.PaySource.dianxin, "MovingSkill", 1, 0d);
                    Debug.Log("给到道具");
                    break;
                case "4元无敌护盾":
                    if (StaticData.shieldNumber < 9)
                    {
                        StaticData.shieldNumber = 8;
                    }
                    StaticData.shieldNumber += 5;
                    StrengthenData.Instance.SaveShieldNumData(StaticData.shieldNumber);
                    Resulte = "STATE_PENDING";
                    StaticData.jifeidian = "";
                    OtherNotUseData(5, 40);
                    StaticData.All[8] = false;
                    StaticData.quanju = false;
                    Umeng.GA.Pay(4d, Umeng.GA.PaySource.dianxin, "Shield", 1, 0d);
                    Debug.Log("给到道具");
                    break;
                // Uses the same floor-then-add pattern with +10, giving at least 28, 13 and 18,
                // and also adds 20000 to otherGold.
                case "20元超级大礼包":
                    StaticData.otherGold += 20000;
                    StrengthenData.Instance.SaveGoldData(StaticData.gold + StaticData.otherGold);
                    if (StaticData.movingSdlNumber < 19)
                    {
                        StaticData.movingSdlNumber = 18;
                    }
                    StaticData.movingSdlNumber += 10;
                    StrengthenData.Instance.SaveMovingNumData(StaticData.movingSdlNumber);
                    if (StaticData.chainNumber < 4)
                    {
                        StaticData.chainNumber = 3;
                    }
                    StaticData.chainNumber += 10;
                    StrengthenData.Instance.SaveChainNumData(StaticData.chainNumber);
                    if (StaticData.shieldNumber < 9)
                    {
                        StaticData.shieldNumber = 8;
                    }
                    StaticData.shieldNumber += 10;
                    StrengthenData.Instance.SaveShieldNumData(StaticData.shieldNumber);
                    OtherNotUseData(5, 40);
                    Resulte = "STATE_PENDING";
                    StaticData.jifeidian = "";
                    StaticData.All[9] = false;
                    StaticData.quanju = false;
                    Umeng.GA.Pay(20d, Umeng.GA.PaySource.dianxin, "SuperGift", 1, 20000d);
                    Debug.Log("给到道具");
                    break;
                case "特权礼包VIP":
                    Debug.Log("666");
                    // Only a first purchase, with the pref still at 1, records the day, marks the
                    // button as bought and disables it, sets the pref to 222 and starts the gift
                    // pack. menuScreenController is created only in Awake on Android.
                    if (PlayerPrefs.GetInt("BuyVIPnum", 1) == 1)     //VIP特权礼包
                    {
                        Debug.Log("a");
                        StaticData.VIPjiage = string.Empty;
                        Debug.Log("b");
                        // Stores the day of the month at purchase time under the PlayerPrefs key
                        // "GetDayTime".
                        PlayerPrefs.SetInt("GetDayTime", System.DateTime.Now.Day);
                        Debug.Log("d");
                        VIPButtonText.text = "已购买";
                        PlayerPrefs.SetInt("BuyVIPnum", 222); //确定购买
                        Debug.Log("e");
                        VIPButton.GetComponent<Button>().interactable = false;
                        Debug.Log("f");
                        menuScreenController.StartGameBuyGiftBag();
                        Debug.Log("g");
                        Resulte = "STATE_PENDING";
                        StaticData.jifeidian = string.Empty;
                        StaticData.All[10] = false;
                        StaticData.quanju = false;
                        Umeng.GA.Pay(25d, Umeng.GA.PaySource.dianxin, "VIPGift", 1, 0d);
                    }
                    Debug.Log("给到道具");
                    break;
                case "30元技能一键满级强化":
                    Debug.Log("满级对象-------------------------------------");
                    StaticData.YiJianManJi = true;
                    Debug.Log(StaticData.YiJianManJi);
                    break;
                case "2元复活":
                    Debug.Log("复活");
                    Debug.Log(FuHuo + "-------------------------------666666-----------------------------------");
                    // When FuHuo was not assigned in the inspector, the scene object named
                    // "Reborn" is looked up; GameObject.Find finds only active objects.
                    if (FuHuo == null)
                    {
                        FuHuo = GameObject.Find("Reborn");
                    }
                    Debug.Log(FuHuo + "----------------------------7777777--------------------------------------");

                    Debug.Log(FuHuo);
                    Debug.Log(FuHuo.name);
                    Debug.Log("有没有可能        :");
                    FuHuo.SetActive(false);
                    Debug.Log("复活成功");
                    // Restores the normal time scale before the hero is revived.
                    Time.timeScale = 1;
                    // Converts lifeBoold into the revive value by dividing by 100, so 250 becomes
                    // 2.5; that value is passed as both health arguments.
                    float health = StaticData.lifeBoold / 100f;
                    Debug.Log(1);
                    HeroController.Instance.HeroHealth.Revive(health, health, 0);
                    Debug.Log(2);
                    GameController.Instance.CurrentGamePhase = GamePhase.Playing;
                    Debug.Log(3);
                    HeroDie.isClickRebron = true;
                    Debug.Log(4);
                    Resulte = "STATE_PENDING";
                    StaticData.jifeidian = "";
                    StaticData.All[12] = false;
                    StaticData.quanju = false;
                    Umeng.GA.Pay(2d, Umeng.GA.PaySource.dianxin, "rebron", 1, 0d);
                    Debug.Log("给到道具");
                    break;
                default:
                    Debug.Log(StaticData.jifeidian + "---------------------StaticData.jifeidian");
                    break;
            }
        }
        // Cancel and fail are handled the same way: every request flag is cleared so no order is
        // sent again, and the state returns to pending without granting anything.
        if (Resulte == "STATE_COMPLETE_CANCEL")
        {
            for (int i = 0; i < StaticData.All.Length; i++)
            {
                StaticData.All[i] = false;
            }
            StaticData.quanju = false;
            Resulte = "STATE_PENDING";
            StaticData.jifeidian = "";
            Debug.Log("判断失败的原因是(quxiao)：" + Resulte);
        }
        if (Resulte == "STATE_COMPLETE_FAIL")
        {
            for (int i = 0; i < StaticData.All.Length; i++)
            {
                StaticData.All[i] = false;
            }
            StaticData.quanju = false;
            Resulte = "STATE_PENDING";
            StaticData.jifeidian = "";
            Debug.Log("判断失败的原因是(shibai)：" + Resulte);
        }
        if (Resulte == "STATE_COMPLETE_CANCEL")
        {
            for (int i = 0; i < StaticData.All.Length; i++)
            {
                StaticData.All[i] = false;
            }
            StaticData.quanju = false;
            Resulte = "STATE_PENDING";
            StaticData.jifeidian = "";
            Debug.Log("判断失败的原因是(quxiao)：" + Resulte);
        }
        // "EXITGAME" restores time scale 1 and returns the state to pending; EXITGAME_result
        // performs the same step on its own.
        if (Resulte == "EXITGAME")
        {
            Debug.Log("准备取消退出界面");
            Time.timeScale = 1;
            Resulte = "STATE_PENDING";
            StaticData.jifeidian = "";
            Debug.Log("已经取消了退出界面");
        }
    }
    public void EXITGAME_result()
    {
        if (Resulte == "EXITGAME")
        {
            Debug.Log("准备取消退出界面");
            Time.timeScale = 1;
            Resulte = "STATE_PENDING";
            StaticData.jifeidian = "";
            Debug.Log("已经取消了退出界面");
        }
    }
    /// <summary>
    /// Gets the game config information.
    /// </summary>
    /// <returns>The game config channel.</returns>
    public string getGameConfigChannel()
    {
    	// Off Android, CallJavaFuncString yields null, so the default constant is returned; an
    	// empty string from Java is passed through unchanged.
    	string channel_number = CallJavaFuncString("getGameConfigChannel","get config info");
    	if (channel_number == null){
    		return DefaultChannel;
    	}
    	return channel_number;
    }
    
    /// <summary>
    /// Gets the game config company.
    /// </summary>
    /// <returns>The game config company.</returns>
    public string getGameConfigCompany()
    {
    	string company_number = CallJavaFuncString("getGameConfigCompany","get config info");
    	if (company_number == null){
    		return DefaultCompany;
    	}
    	return company_number;
    }
    
    /// <summary>
    /// Gets the game config game identifier.
    /// </summary>
    /// <returns>The game config game identifier.</returns>
    public string getGameConfigGameId()
    {
    	string game_id = CallJavaFuncString("getGameConfigGameId","get config info");
    	if (game_id == null) {
    		return DefaultGameId;
    	}
    	return game_id;
    }
    
    /// <summary>
    /// Gets the game config version.
    /// </summary>
    /// <returns>The game config version.</returns>
    public string getGameConfigVersion()
    {
    	string game_version = CallJavaFuncString("getGameConfigVersion","get config info");
    	if (game_version == null){
    		return DefaultVersion;
    	}
    	return game_version;
    }
    
    /// <summary>
    /// Gets the game config Operate.
    /// </summary>
    /// <returns>The game config Operate.</returns>
    public string getGameConfigOperate()
    {
    	string game_operete = CallJavaFuncString("getGameConfigOperate","get config info");
    	if (game_operete == null) {
    		return DefaultOperate;
    	}
    	return game_operete;
    }
    
    /// <summary>
    /// Parses FromTime and, once at least one second has passed, moves FromTime to now and returns
    /// true. The stored format drops fractions, so ticks follow wall-clock seconds: a FromTime of
    /// 10:00:00 with now at 10:00:01.3 gives 1.3, which is at least 1, so it returns true and
    /// FromTime becomes 10:00:01.
    /// </summary>
    bool isPassOneTime()
    {
        System.DateTime fromtime = System.DateTime.Parse(FromTime); 
        double endSpan = System.DateTime.Now.Subtract (fromtime).TotalSeconds;
        
        if (endSpan >= 1)
        {
            FromTime = System.DateTime.Now.ToString("yyyy-MM-dd H:mm:ss");
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Sends the sim info.
    /// </summary>
    /// <param name="text">Text.</param>
    public void sendSimInfo(string text)
    {
        Debug.Log("sendSimInfo:" + text);
        // Any nonzero carrier type returns here; only type 0 goes on to query the SIM state.
        if (CP_Type != 0) {
            Debug.Log("get sim info success!!!!!");
            return;
        }
        
        string result_status = "NULL_Info";
        // Maps SIM states 0 to 5 to a suffix on "NULL_Info", so 5 gives "NULL_Info_Ready"; any
        // other value leaves the base text. Off Android the call returns 0, which selects the
        // unknown-state suffix.
        int sim_state = CallJavaFuncInt("GetPhoneSimState","get sim state");
        if(sim_state == 0){
        	result_status = result_status + "_UnknowState";
        }else if (sim_state == 1){
        	result_status = result_status + "_NoSim";
        }else if (sim_state == 2){
        	result_status = result_status + "_NeedUserPIN";
        }else if (sim_state == 3){
        	result_status = result_status + "_NeedUserPUK";
        }else if (sim_state == 4){
        	result_status = result_status + "_NeedNetPIN";
        }else if (sim_state == 5){
        	result_status = result_status + "_Ready";
        }
    }
    
    //--------------------------------------
    IEnumerator waitSendSimInfo(WWW www){
        // Waits for the request to finish and does nothing with the reply; the next two coroutines
        // have the same body.
        yield return www;
    }

    //--------------------------------------
    IEnumerator waitSendResultInfo(WWW www){
        yield return www;
    }
    
    IEnumerator waitSendDownLoadobbInfo(WWW www)
    {
        yield return www;
    }
    IEnumerator waitInitGameUIState(WWW www){
        yield return www;
        if(www.error == null){
            string stateStr = www.text;
            // A three-character reply holds one character per carrier type: type 1 reads the
            // first, 2 the second, 3 the third, and other types use "1". For the reply "101" and
            // type 2 the character is "0", so the UI is hidden. Replies of any other length leave
            // the flag unchanged.
            if (stateStr.Length == 3) {
            	string result = "1";
        		switch(CP_Type){
	        		case 1:
	        			result = stateStr.Substring(0,1);
						break;
					case 2:
						result = stateStr.Substring(1,1);
						break;
					case 3:
						result = stateStr.Substring(2,1);
						break;
					default:
						result = "1";
						break;
				}
            	GameUIState_showUI = int.Parse(result) == 1;  
            }
            Debug.Log("get result:" +  www.text + " game ui state......:" + GameUIState_showUI);
        }else{
            // If the request fails, the UI is shown by default.
            GameUIState_showUI = true;
        }
    }

    public bool JudgIsNetWork()
    {
        // Any reachability other than NotReachable counts as online; the result is cached in
        // IsNetWorkState and returned.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            IsNetWorkState = false;
        }
        else
        {
            IsNetWorkState = true;
        }
        return IsNetWorkState;
    }
    
    /// <summary>
    /// Gets the CP type.
    /// 设置的CP类型.1:移动、2:联通、3:电信
    /// </summary>
    /// <returns>The current S.</returns>
    public int GetCurrentSMSCP()
    {
    	// Returns the value cached in Start without asking Java again; ForceGetCurrentSMSCP
    	// queries Java again instead.
    	return CP_Type;
    }
    
    public int ForceGetCurrentSMSCP()
    {
    	// Refreshes the cached CP_Type, but UmengPaySource keeps the value chosen in Start.
    	CP_Type = CallJavaFuncInt("GetGameCPType","Get CP Type");
    	return CP_Type;
    }
}
