/*
 * A do-nothing implementation of the platform calls. Every getter returns an empty string, and
 * every setter and event discards its input. Init is the only method with an effect: it logs the
 * device identifier. Unlike the Android implementation, the getters return empty strings rather
 * than null, and the setters store nothing, so a set followed by a get does not round-trip.
 */
using UnityEngine;

/// <summary>
/// 默认SDK实现
/// </summary>
public class SDKInterfaceDefault : SDKInterface
{
    public SDKInterfaceDefault()
    {

    }

    public override void Init(string serverCode)
    {
        Debug.Log("init SDK uid = " + uidStr);
    }

    public override string Login()
    {
        return string.Empty;
    }

    public override void ReLogin()
    {

    }
    public override void setJsonData(string jsonData)
    {

    }
    public override string getJsonData()
    {
        return string.Empty;
    }

    public override void initToken()
    {

    }
    public override void setToken(string token)
    {

    }
    public override string getToken()
    {
        return string.Empty;
    }
    public override void initPay(string str)
    {

    }
    public override void initPlayerData(string str)
    {

    }
    public override void setPayData(string str)
    {

    }
    public override string getPayData()
    {
        return string.Empty;
    }

    public override void setPayState(string str)
    {

    }

    /// <summary>
    /// Returns an empty string where the Android implementation starts from "999", so code that
    /// tests the pay state sees different values on the two implementations.
    /// </summary>
    public override string getPayState()
    {
        return string.Empty;
    }

    public override void payPurchase(string str)
    {

    }

    public override void sendFBPurchaseEvent(float price, float diamond)
    {

    }
    public override void sendFBGuideCompleteEvent(string guideId)
    {

    }
    public override void sendFBLevelEvent(string level)
    {

    }
    public override void sendLoadingCompleteEvent()
    {

    }
    public override void sendCommanderLevelEvent(string level)
    {

    }
    public override void sendGeneralPassCompleteEvent(string passName)
    {

    }
    public override void sendElitePassCompleteEvent(string passName)
    {

    }
    public override void sendFirstTimeOpenEvent()
    {

    }
    public override void sendMonsterEvent(string level)
    {

    }
    public override string getAppId()
    {
        return string.Empty;
    }
}
