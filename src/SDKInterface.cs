/*
 * Defines the platform calls that SDK forwards to and holds the one shared instance. Instance
 * creates the Android implementation on first use and returns that same object on every later
 * access, so any state an implementation keeps is shared by all callers.
 */
using UnityEngine;

public abstract class SDKInterface
{
    /// <summary>
    /// 登陆成功回调
    /// </summary>
    public delegate void LoginSucHandler(SDKInterface data);
    /// <summary>
    /// 注销回调
    /// </summary>
    public delegate void LogoutHandler();
    private static SDKInterface _instance;
    public static SDKInterface Instance
    {
        get
        {
            // The Android implementation is chosen unconditionally here. Its constructor looks up
            // the current activity, so that lookup happens on the first access to Instance.
            if (_instance == null)
            {
                _instance = new SDKInterfaceAndroid();
            }
            return _instance;
        }
    }
    public abstract void Init(string serverCode);
    public abstract string Login();
    public LoginSucHandler OnLoginSuc;
    public LogoutHandler OnLogout;
    public abstract void ReLogin();
    public abstract void setJsonData(string jsonData);
    public abstract string getJsonData();
    public abstract void initToken();
    public abstract void setToken(string token);
    public abstract string getToken();
    public abstract void initPay(string str);
    public abstract void initPlayerData(string str);
    public abstract void setPayData(string str);
    public abstract string getPayData();
    public abstract void setPayState(string str);
    public abstract string getPayState();
    public abstract void payPurchase(string str);
    public abstract void sendFBPurchaseEvent(float price, float diamond);
    public abstract void sendFBGuideCompleteEvent(string guideId);
    public abstract void sendFBLevelEvent(string level);
    public abstract void sendLoadingCompleteEvent();
    public abstract void sendCommanderLevelEvent(string level);
    public abstract void sendGeneralPassCompleteEvent(string passName);
    public abstract void sendElitePassCompleteEvent(string passName);
    public abstract void sendFirstTimeOpenEvent();
    public abstract void sendMonsterEvent(string level);
    /// <summary>
    /// Read once per instance at construction; SDKInterfaceDefault logs it during Init.
    /// </summary>
    protected readonly string uidStr = SystemInfo.deviceUniqueIdentifier;
    public abstract string getAppId();
}
