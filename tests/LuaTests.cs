using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using XLua;
using Xunit;

public class LuaTests : SceneTest
{
    private string StreamingLua { get { return Path.Combine(Application.streamingAssetsPath, "lua"); } }
    private string UpdateLua { get { return Path.Combine(Application.persistentDataPath, "update", "lua"); } }

    private GameObject StartLua(string main)
    {
        WriteFile(Path.Combine(StreamingLua, "main.txt"), LuaFile(main));
        VersionCheck.UpdatePath = Path.Combine(Application.persistentDataPath, "update");
        LuaManager.lastGCTime = 0;
        var game = new GameObject("Game");
        game.AddComponent<LuaManager>();
        Frames(1);
        return game;
    }

    [Fact]
    public void MainRunsFromTheUpdateFolderFirstAndDrivesTheGame()
    {
        WriteFile(Path.Combine(UpdateLua, "main.txt"), LuaFile(@"
            local json = require 'rapidjson'
            local sub = require 'game.sub'
            CS.UnityEngine.Debug.Log('main from update, ' .. sub.name .. ', ' .. json.encode({ n = 1 }) .. ', ' .. json.decode('[4,5]')[2])
            CS.LuaManager.setScheduler(function(dt) total = (total or 0) + dt end)
            CS.LuaManager.setPauseFunc(function() CS.UnityEngine.Debug.Log('paused') end)
            CS.LuaManager.setResumeFunc(function() CS.UnityEngine.Debug.Log('resumed') end)
            CS.LuaManager.setPlayAudioFunc(function(clip) CS.UnityEngine.Debug.Log('play ' .. clip.name) end)"));
        WriteFile(Path.Combine(StreamingLua, "game", "sub.txt"), LuaFile("return { name = 'sub from streaming' }"));
        StartLua("CS.UnityEngine.Debug.Log('main from streaming')");

        Assert.True(Logged("main from update, sub from streaming, {\"n\":1}, 5"));
        Assert.False(Logged("main from streaming"));

        Frames(75, 0.02f);
        Assert.Equal(1 / 30.0 + 1.5, (double)LuaManager.luaEnv.DoString("return total")[0], 3);
        Assert.InRange(LuaManager.lastGCTime, 1.0f, 1.1f);

        EngineHost.SendApplicationPause(true);
        EngineHost.SendApplicationPause(false);
        Assert.True(Logged("paused"));
        Assert.True(Logged("resumed"));
        LuaManager.playAudioFunc(new AudioClip { name = "click" });
        Assert.True(Logged("play click"));

        var bundle = Path.Combine(dir, "bundle");
        File.WriteAllBytes(bundle, Signed(landavio.XXTEA.Encrypt(new byte[] { 1, 2, 3 }, LuaManager.XXTEA_KEY)));
        Assert.Equal(new byte[] { 1, 2, 3 }, LuaManager.VerifyBundle(new WWW(bundle)).bytes);
    }

    [Fact]
    public void UnsignedOrTamperedLuaDoesNotRun()
    {
        var tampered = LuaFile("CS.UnityEngine.Debug.Log('tampered ran')");
        tampered[tampered.Length - 1] ^= 1;
        WriteFile(Path.Combine(StreamingLua, "tampered.txt"), tampered);
        WriteFile(Path.Combine(StreamingLua, "plain.txt"), landavio.XXTEA.Encrypt(System.Text.Encoding.UTF8.GetBytes("CS.UnityEngine.Debug.Log('plain ran')"), LuaManager.XXTEA_KEY));
        StartLua("");

        var e = Assert.Throws<LuaException>(() => LuaManager.luaEnv.DoString("require 'tampered'"));
        Assert.Contains("'tampered'", e.Message);
        e = Assert.Throws<LuaException>(() => LuaManager.luaEnv.DoString("require 'plain'"));
        Assert.Contains("'plain'", e.Message);
        e = Assert.Throws<LuaException>(() => LuaManager.luaEnv.DoString("require 'missing'"));
        Assert.Contains("'missing'", e.Message);
        Assert.False(Logged("tampered ran") || Logged("plain ran"));
        Assert.Throws<LuaException>(() => LuaManager.luaEnv.DoString("error('from lua')"));
    }

    [Fact]
    public void GeneratedWrapsServeLua()
    {
        var points = new GameObject("FightScenePoint").AddComponent<FightScenePoint>();
        typeof(FightScenePoint).GetField("AllData", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(points, new[]
        {
            new PointData { CenterX = 3, CenterZ = -4, CenterPoint = new Vector3(3, 0, -4) }, new PointData(), new PointData(),
        });
        var stepper = new GameObject("Stepper");
        Child(stepper, "txt", typeof(Text));
        Child(stepper, "nextBtn", typeof(Button));
        Child(stepper, "prevBtn", typeof(Button));
        stepper.AddComponent<Stepper>();
        StartLua("");

        var results = LuaManager.luaEnv.DoString(@"
            local near, x, z = CS.FightScenePoint.GetCurPointVec(1, 0, 0)
            local points = CS.UnityEngine.GameObject.Find('FightScenePoint'):GetComponent('FightScenePoint')
            points.Time_1_2 = 7.5
            local stepper = CS.UnityEngine.GameObject.Find('Stepper'):GetComponent('Stepper')
            stepper:Init(function(page) shown = page end)
            stepper:SetTotalValue(2, 5)
            local FontStyle = CS.UnityEngine.FontStyle
            local ok, err = pcall(CS.TweenPos.BeginMoveTo, 42)
            return near, x, z, points.Time_1_2, shown, FontStyle.__CastFrom('Bold') == FontStyle.Bold,
                FontStyle.__CastFrom(2) == FontStyle.Italic, pcall(FontStyle.__CastFrom, 'Huge'), ok, err");

        Assert.Equal(new object[] { false, 3.0, -4.0, 7.5, 2.0, true, true, false }, results[..8]);
        Assert.Equal(7.5f, points.Time_1_2);
        Assert.Equal(7.5f, FightScenePoint.GetMoveNeedTime(2));
        Assert.Equal("2/5", stepper.transform.Find("txt").GetComponent<Text>().text);
        Assert.Equal(false, results[8]);
        Assert.Contains("c# exception", (string)results[9]);
    }

    [Fact]
    public void LuaReachesDelegatesExtensionsRefResultsAndBytesAsXLuaServesThem()
    {
        var unit = new GameObject("Unit", typeof(Animator), typeof(AniCallback), typeof(TweenPos));
        var attacked = 0;
        unit.GetComponent<AniCallback>().OnAttack = () => attacked++;
        new GameObject("Panel", typeof(RectTransform));
        new GameObject("Network").AddComponent<NetworkManager>();
        Util.Init(VersionCheck.cfg_ras);
        StartLua("");

        var results = LuaManager.luaEnv.DoString(@"
            local unit = CS.UnityEngine.GameObject.Find('Unit')
            CS.UnityEngine.GameObject('Made')
            local callback = unit:GetComponent('AniCallback')
            callback.OnAttack()
            callback:SetPlayEffectAct(function(index) effect = index end)
            callback.PlayEffectAct(4)
            local tween = unit:GetComponent('TweenPos')
            tween.mCallBack = function() tweened = true end
            tween.mCallBack()
            local animator = unit:GetComponent('Animator')
            animator:FightPlayAni(4, false)
            local t = unit.transform
            t:setPosition(1, 2, 3)
            local x, y, z = t:getPosition(0, 0, 0)
            local sx, sy, sz = CS.UnityEngineTransformExtention.getPosition(t, 0, 0, 0)
            local rect = CS.UnityEngine.GameObject.Find('Panel'):GetComponent('RectTransform')
            rect:AddLocalPositionOffest(1, 0, 0)
            rect:AddLocalPositionOffest(0, 2, 0)
            local XXTEA = CS.landavio.XXTEA
            local net = CS.UnityEngine.GameObject.Find('Network'):GetComponent('NetworkManager')
            local sent = pcall(function() net:sendHttp('http://127.0.0.1:9/', 5, 'text') end)
            return effect, tweened, unit:IsNull(), animator:bDoFirstSkill(), t:getPositionArray()[2], x, y, z, sx, sy, sz,
                rect.localPosition.x + rect.localPosition.y, XXTEA.Decrypt(XXTEA.Encrypt('a\200b', 'key'), 'key'),
                #XXTEA.Decrypt(XXTEA.Encrypt('中文', 'key'), 'key'), sent, function(signed) return CS.Util.VerifyRsa(signed) end");

        Assert.Equal(1, attacked);
        Assert.NotNull(GameObject.Find("Made"));
        Assert.Equal(new object[] { 4.0, true, false, true, 3.0, 1.0, 2.0, 3.0, 1.0, 2.0, 3.0, 3.0, "a\u00c8b", 6.0, true }, results[..15]);
        Assert.Equal("payload", ((LuaFunction)results[15]).Call(Signed("payload"))[0]);
    }
}
