/*
 * Bridges game scripts, exposed to Lua through xLua, to the platform layer returned by
 * SDKInterface.Instance. Most methods log a line and forward the call to that instance. Login,
 * token and pay work the same way. A method stores a callback in a static field and asks the
 * platform to start the work. Later a matching setter (setAndrodData, setToken or setPayData)
 * stores the answer on the instance and fires that callback, which can read the value back through
 * the matching getter. The callbacks are static, so every SDK component shares them, and each new
 * registration replaces the previous one.
 */
using System;
using UnityEngine;
using XLua;

[LuaCallCSharp(GenFlag.No)]
public class SDK : MonoBehaviour
{
    void Start()
    {
    }
    void Update()
    {
    }

    /// <summary>
    /// Each callback stays set after it fires, so every later call of its setter runs it again
    /// until a new one is registered.
    /// </summary>
    internal static System.Action callbackForGetDataFunc;
    internal static System.Action callbackForInitTokenFunc;
    internal static System.Action callbackForPayData;
    internal static System.Action callbackForLoginOut;
    internal static System.Action<string> callbackForSwitchPurchaseFunc;

    /// <summary>
    /// 设置初始化回调
    /// </summary>
    /// <param name="func"></param>
    public void Init(string serverCode, System.Action func)
    {
        // The callback passed here is stored as the logout callback, and only LoginOut runs it.
        callbackForLoginOut = func;
        SDKInterface.Instance.Init(serverCode);
    }

    /// <summary>
    /// 登录
    /// </summary>
    public string Login(System.Action func)
    {
        Debug.Log("设置回调");
        callbackForGetDataFunc = func;
        // Returns whatever the platform Login returns. The Android implementation returns an empty
        // string, and the login data is delivered separately through setAndrodData.
        return SDKInterface.Instance.Login();
    }

    /// <summary>
    /// 退出
    /// </summary>
    public void LoginOut()
    {
        // If Init registered no callback, logging out does nothing, because nothing is forwarded
        // to the platform here.
        if (callbackForLoginOut != null)
        {
            callbackForLoginOut();
        }
    }

    /// <summary>
    /// 重登
    /// </summary>
    public void ReLogin()
    {
        SDKInterface.Instance.ReLogin();
    }
    /// <summary>
    /// 安卓登录数据回传
    /// </summary>
    /// <param name="jsonData"></param>
    public void setAndrodData(string jsonData)
    {
        // Stored first so that the callback registered by Login can read the data through
        // getAndrodData when it runs.
        SDKInterface.Instance.setJsonData(jsonData);
        Debug.Log("外:");
        if (callbackForGetDataFunc != null)
        {
            Debug.Log("内:");
            callbackForGetDataFunc();
        }
    }
    /// <summary>
    /// 安卓登录数据回传
    /// </summary>
    public string getAndrodData()
    {
        return SDKInterface.Instance.getJsonData();
    }

    /// <summary>
    /// 设置服务器code
    /// </summary>
    /// <param name="code"></param>
    public void setCode(string code)
    {
        // Only logs the code; the server code reaches the platform through Init instead.
        Debug.Log("JAVA SDKInit:setCode:" + code);
    }

    /// <summary>
    /// 初始设置onlyToken回调
    /// </summary>
    /// <param name="func"></param>
    public void initToken( System.Action func)
    {
        Debug.Log("JAVA initToken");
        // The callback is registered before the platform is asked, so a setToken call that comes
        // in response finds it already in place.
        callbackForInitTokenFunc = func;
        SDKInterface.Instance.initToken();
    }

    /// <summary>
    /// 设置onlyToken
    /// </summary>
    /// <param name="token"></param>
    public void setToken(string token)
    {
        Debug.Log("JAVA setToken");
        // Stored before the callback fires, so getToken called inside the callback returns this
        // token.
        SDKInterface.Instance.setToken(token);
        if (callbackForInitTokenFunc != null)
        {
            callbackForInitTokenFunc();
        }
    }
    public string getToken()
    {
        return SDKInterface.Instance.getToken();
    }

    /// <summary>
    /// 初始设置pay回调
    /// </summary>
    /// <param name="func"></param>
    public void initPay(string str, System.Action func)
    {
        Debug.Log("JAVA initPay:" + str);
        // Registered before InitPay is forwarded, so a setPayData call that comes in response can
        // fire it.
        callbackForPayData = func;
        SDKInterface.Instance.initPay(str);
    }
    /// <summary>
    /// 设置玩家数据
    /// </summary>
    public void initPlayerData(string str)
    {
        Debug.Log("JAVA initPlayerData:" + str);
        SDKInterface.Instance.initPlayerData(str);
    }

    /// <summary>
    /// 设置订单数据
    /// </summary>
    /// <param name="jsonData"></param>
    public void setPayData(string jsonData)
    {
        Debug.Log("JAVA setPayData:" + jsonData);
        // Stored before the callback runs, so getPayData called inside it sees the new order data.
        SDKInterface.Instance.setPayData(jsonData);
        if (callbackForPayData != null)
        {
            callbackForPayData();
        }
    }
    /// <summary>
    /// 获取订单数据
    /// </summary>
    public string getPayData()
    {
        Debug.Log("JAVA getPayData");
        return SDKInterface.Instance.getPayData();
    }

    /// <summary>
    /// 发起渠道商支付
    /// </summary>
    /// <param name="str"></param>
    public void payPurchase(string str)
    {
        Debug.Log("JAVA payPurchase:" + str);
        SDKInterface.Instance.payPurchase(str);
    }

    /// <summary>
    /// 设置region切换
    /// </summary>
    public void setSwitchPurchase(System.Action<string> func)
    {
        // Only stores the handler and sends nothing to the platform; switchPurchase later passes
        // its key to this handler.
        callbackForSwitchPurchaseFunc = func;
    }

    public void switchPurchase(string key)
    {
        // A key that arrives before setSwitchPurchase has registered a handler is dropped.
        if (callbackForSwitchPurchaseFunc != null)
        {
            callbackForSwitchPurchaseFunc(key);
        }
    }

    /// <summary>
    /// 上传购买记录
    /// </summary>
    /// <param name="price">价格</param>
    /// <param name="diamond">兑换的钻石数</param>
    public void sendFBPurchaseEvent( float price, float diamond)
    {
        // Only the diamond count is logged, but both values are forwarded.
        Debug.Log("JAVA sendFBPurchaseEvent:" + diamond);
        SDKInterface.Instance.sendFBPurchaseEvent(price, diamond);
    }

    /// <summary>
    /// 完成新手引导
    /// </summary>
    /// <param name="guideId">引导ID</param>
    public void sendFBGuideCompleteEvent(string guideId)
    {
        Debug.Log("JAVA sendFBGuideCompleteEvent:");
        SDKInterface.Instance.sendFBGuideCompleteEvent(guideId);
    }
    /// <summary>
    /// 角色升级
    /// </summary>
    /// <param name="level">当前等级</param>
    public void sendFBLevelEvent(string level)
    {
        Debug.Log("JAVA sendFBLevelEvent:");
        SDKInterface.Instance.sendFBLevelEvent(level);
    }
    /// <summary>
    /// 完成游戏加载连接
    /// </summary>
    public void sendLoadingCompleteEvent()
    {
        Debug.Log("JAVA sendLoadingCompleteEvent:");
        SDKInterface.Instance.sendLoadingCompleteEvent();
    }
    /// <summary>
    /// 指挥官等级
    /// </summary>
    /// <param name="level">当前等级</param>
    public void sendCommanderLevelEvent(string level)
    {
        Debug.Log("JAVA sendCommanderLevelEvent:" + level);
        SDKInterface.Instance.sendCommanderLevelEvent(level);
    }
    /// <summary>
    /// 完成普通闯关任务
    /// </summary>
    /// <param name="passName">关卡名</param>
    public void sendGeneralPassCompleteEvent(string passName)
    {
        Debug.Log("JAVA sendGeneralPassCompleteEvent:" + passName);
        SDKInterface.Instance.sendGeneralPassCompleteEvent(passName);
    }
    /// <summary>
    /// 完成精英闯关任务
    /// </summary>
    /// <param name="passName">关卡名</param>
    public void sendElitePassCompleteEvent(string passName)
    {
        Debug.Log("JAVA sendElitePassCompleteEvent:" + passName);
        SDKInterface.Instance.sendElitePassCompleteEvent(passName);
    }
    /// <summary>
    /// 角色首次进入游戏
    /// </summary>
    public void sendFirstTimeOpenEvent()
    {
        Debug.Log("JAVA sendFirstTimeOpenEvent");
        SDKInterface.Instance.sendFirstTimeOpenEvent();
    }
    /// <summary>
    /// 角色升级
    /// </summary>
    /// <param name="level">当前等级</param>
    public void sendMonsterEvent(string level)
    {
        Debug.Log("JAVA sendMonsterEvent");
        SDKInterface.Instance.sendMonsterEvent(level);
    }
    /// <summary>
    /// Unlike the pay data, setting the pay state fires no callback, so callers have to read it
    /// through getPayState.
    /// </summary>
    public void setPayState(string str)
    {
        Debug.Log("JAVA setPayState:" + str);
        SDKInterface.Instance.setPayState(str);
    }
    public string getPayState()
    {
        return SDKInterface.Instance.getPayState();
    }
    public string getAppId()
    {
        return SDKInterface.Instance.getAppId();
    }
}
