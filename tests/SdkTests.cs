/*
 * Runs the SDK component under the Lua manager and checks both directions of its bridge. Calls
 * made from Lua must be logged as calls on the Unity player activity, with their arguments. Lua
 * callbacks must fire only when the native side answers through the component's setters. The
 * constructor ships a signed, encrypted main.txt that finds the SDK object by name and defines
 * record, which appends to hits. It then runs one frame so the manager loads that script.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Lua drives the SDK component; the platform's answers come as the native side sends them.</summary>
public class SdkTests : SceneTest
{
    /// <summary>
    /// Prefix of every logged native call; the method name and its arguments in parentheses follow
    /// it.
    /// </summary>
    private const string Activity = "com.unity3d.player.UnityPlayerActivity.";
    private readonly SDK sdk;

    public SdkTests()
    {
        WriteFile(Path.Combine(Application.streamingAssetsPath, "lua", "main.txt"), LuaFile(@"
            hits = {}
            sdk = CS.UnityEngine.GameObject.Find('SDK'):GetComponent('SDK')
            record = function(text) hits[#hits + 1] = text end"));
        new GameObject("Game").AddComponent<LuaManager>();
        sdk = new GameObject("SDK").AddComponent<SDK>();
        // One frame lets the Lua manager start and run main.txt before any test calls into Lua.
        Frames(1);
    }

    private static object[] Lua(string chunk)
    {
        return LuaManager.luaEnv.DoString(chunk);
    }

    [Fact]
    public void LoginAndTokenArriveThroughTheCallbacks()
    {
        var login = Lua(@"
            sdk:Init('srv1', function() record('logged out') end)
            local result = sdk:Login(function() record('login ' .. sdk:getAndrodData()) end)
            sdk:initToken(function() record('token ' .. sdk:getToken()) end)
            sdk:ReLogin()
            return result");
        // Login returns an empty string at once; the login itself is reported later through its
        // callback.
        Assert.Equal("", login[0]);
        Assert.True(Logged(Activity + "SDKInit(srv1)"));
        Assert.True(Logged(Activity + "SDKlogin()"));
        Assert.True(Logged(Activity + "InitToken()"));
        Assert.True(Logged(Activity + "SDKReLogin()"));

        // These setters are how the native side answers; each must fire the matching Lua callback,
        // and LoginOut must fire the one given to Init.
        sdk.setAndrodData("{\"uid\":7}");
        sdk.setToken("tok-1");
        Lua("sdk:LoginOut()");
        Assert.Equal(new object[] { "login {\"uid\":7}", "token tok-1", "logged out" }, Lua("return table.unpack(hits)"));
    }

    [Fact]
    public void PurchasesStayUnpaidUntilThePlatformAnswers()
    {
        var before = sdk.getPayData();
        Assert.Equal("999", Lua("return sdk:getPayState()")[0]);
        Lua(@"
            sdk:initPay('{""shop"":1}', function() record('paid ' .. sdk:getPayData()) end)
            sdk:payPurchase('gem_100')
            sdk:setSwitchPurchase(function(key) record('switch ' .. key) end)
            sdk:switchPurchase('eu')
            sdk:setPayState('1')");
        // Thirty frames pass, yet the pay data must stay as it was: only setPayData completes a
        // purchase, while switchPurchase calls back at once.
        Frames(30);
        Assert.True(Logged(Activity + "InitPay({\"shop\":1})"));
        Assert.True(Logged(Activity + "PayPurchase(gem_100)"));
        Assert.Equal(before, sdk.getPayData());
        Assert.Equal(new object[] { "switch eu" }, Lua("return table.unpack(hits)"));
        Assert.Equal("1", sdk.getPayState());

        sdk.setPayData("order-9");
        Assert.Equal(new object[] { "switch eu", "paid order-9" }, Lua("return table.unpack(hits)"));
    }

    [Fact]
    public void EventsReachTheActivityWithTheirArguments()
    {
        var appId = Lua(@"
            sdk:initPlayerData('{""lv"":3}')
            sdk:sendFBPurchaseEvent(4.99, 100)
            sdk:sendFBGuideCompleteEvent('guide1')
            sdk:sendFBLevelEvent('12')
            sdk:sendLoadingCompleteEvent()
            sdk:sendCommanderLevelEvent('4')
            sdk:sendGeneralPassCompleteEvent('1-1')
            sdk:sendElitePassCompleteEvent('E1-1')
            sdk:sendFirstTimeOpenEvent()
            sdk:sendMonsterEvent('30')
            sdk:setCode('srv2')
            return sdk:getAppId()");
        foreach (var call in new[]
        {
            "InitPlayerData({\"lv\":3})", "sendFBPurchaseEvent(4.99, 100)", "sendFBGuideCompleteEvent(guide1)", "sendFBLevelEvent(12)",
            "sendLoadingCompleteEvent()", "sendCommanderLevelEvent(4)", "sendGeneralPassCompleteEvent(1-1)",
            "sendElitePassCompleteEvent(E1-1)", "sendFirstTimeOpenEvent()", "sendMonsterEvent(30)",
        })
        {
            Assert.True(Logged(Activity + call), call);
        }
        // setCode is logged under its own prefix rather than the activity one.
        Assert.True(Logged("JAVA SDKInit:setCode:srv2"));
        Assert.Equal(new object[] { "" }, appId);
    }
}
