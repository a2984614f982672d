/*
 * Implements the platform calls by invoking methods by name, through JNI, on the current Unity
 * Android activity. Outgoing requests go through SDKCall, which logs any exception and swallows
 * it, so a failing Java call does not propagate to the caller. Data coming back from the Java side
 * is not fetched here. The SDK setters push it in, it is kept in static fields, and the getters
 * return it.
 */
using System;
using UnityEngine;

public class SDKInterfaceAndroid : SDKInterface
{
    AndroidJavaObject jo;
    public SDKInterfaceAndroid()
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            // The activity object is cached for the lifetime of this instance; the using block
            // disposes only the UnityPlayer class handle.
            jo = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }
    private T SDKCall<T>(string method, params System.Object[] param)
    {
        try
        {
            return jo.Call<T>(method, param);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
        // Reached only after an exception, so callers get default(T) instead of an error, which is
        // null for a string result.
        return default(T);
    }
    private void SDKCall(string method, params System.Object[] param)
    {
        try
        {
            jo.Call(method, param);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    public override void Init(string serverCode)
    {
        SDKCall("SDKInit", serverCode);
    }

    /// <summary>
    /// These fields are static, so values set through one instance are visible through any other.
    /// Each of these three getters returns null until its setter has run.
    /// </summary>
    static string loginJsonData;
    static string tokenData;
    static string payData;
    /// <summary>
    /// Starts as "999", so getPayState returns that value until setPayState is first called.
    /// </summary>
    static string payState = "999";
    public override string Login()
    {
        // The login request is fire-and-forget, and the empty string returned here carries no
        // login result.
        SDKCall("SDKlogin");
        return "";
    }
    public override void ReLogin()
    {
        SDKCall("SDKReLogin");
    }
    public override void setJsonData(string jsonData)
    {
        loginJsonData = jsonData;
    }
    public override string getJsonData()
    {
        return loginJsonData;
    }

    public override void initToken()
    {
        SDKCall("InitToken");
    }
    public override void setToken(string token)
    {
        tokenData = token;
    }
    public override string getToken()
    {
        return tokenData;
    }
    public override void initPay(string str)
    {
        SDKCall("InitPay", str);
    }
    public override void initPlayerData(string str)
    {
        SDKCall("InitPlayerData", str);
    }
    public override void setPayData(string str)
    {
        payData = str;
    }
    public override string getPayData()
    {
        return payData;
    }
    public override void setPayState(string str)
    {

        Debug.Log("setPayState" + str);
        payState = str;
    }
    public override string getPayState()
    {
        return payState;
    }
    public override void payPurchase(string str)
    {
        SDKCall("PayPurchase", str);
    }
    public override void sendFBPurchaseEvent(float price, float diamond)
    {
        // Both floats are passed as boxed arguments, so the Java method must accept two float
        // parameters.
        SDKCall("sendFBPurchaseEvent", price, diamond);
    }
    public override void sendFBGuideCompleteEvent(string guideId)
    {
        SDKCall("sendFBGuideCompleteEvent", guideId);
    }
    public override void sendFBLevelEvent(string level)
    {
        SDKCall("sendFBLevelEvent", level);
    }
    public override void sendLoadingCompleteEvent()
    {
        SDKCall("sendLoadingCompleteEvent");
    }
    public override void sendCommanderLevelEvent(string level)
    {
        SDKCall("sendCommanderLevelEvent", level);
    }
    public override void sendGeneralPassCompleteEvent(string passName)
    {
        SDKCall("sendGeneralPassCompleteEvent", passName);
    }
    public override void sendElitePassCompleteEvent(string passName)
    {
        SDKCall("sendElitePassCompleteEvent", passName);
    }
    public override void sendFirstTimeOpenEvent()
    {
        SDKCall("sendFirstTimeOpenEvent");
    }
    public override void sendMonsterEvent(string level)
    {
        SDKCall("sendMonsterEvent", level);
    }
    private static string appId = string.Empty;
    public override string getAppId()
    {
        return appId;
    }
}
