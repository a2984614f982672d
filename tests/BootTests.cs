/*
 * Builds the boot scene against files written into the persistent and streaming data folders,
 * steps frames, and checks the loading screen, the update-folder version check, the wait for
 * network and the Lua start. The cases compare signed version files to decide whether the update
 * folder survives. The game object gains a LuaManager once the network is reachable. VersionUI's
 * static calls move the loading bar, set the labels and show the retry button, whose click runs
 * the Lua global Ver.again.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BootTests : SceneTest
{
    /// <summary>
    /// Lua main defining Ver.again, which the retry click is expected to run; its log line is what
    /// the test looks for.
    /// </summary>
    private const string Main = "Ver = { again = function() CS.UnityEngine.Debug.Log('Ver.again ran') end }";

    private string UpdatePath { get { return Path.Combine(Application.persistentDataPath, "update"); } }

    [Fact]
    public void BootSceneStartsTheLoadingScreenAndLua()
    {
        var game = BootScene.Build();
        Frames(3);

        Assert.NotNull(game.GetComponent<VersionUI>());
        Assert.NotNull(game.GetComponent<LuaManager>());
        // After three frames the check has finished and disabled itself.
        Assert.False(game.GetComponent<VersionCheck>().enabled);
        Assert.Equal("Checking resources", GameObject.Find("LoadingPanel").transform.Find("stateLbl").GetComponent<Text>().text);
    }

    [Theory]
    [InlineData(true, "1.0.1", "1.0.2", "1.0.0", false)]  // the built-in version is newer
    [InlineData(true, "1.0.2", "1.0.2", "1.0.0", true)]   // the same version
    [InlineData(true, "1.0.2", "1.0.2", "0.9.0", false)]  // made for an older app version
    [InlineData(false, "1.0.1", "1.0.2", "1.0.0", true)]  // an unsigned version file is ignored
    [InlineData(true, "1.0.1", "1.0.2", "0.9.0", false)]  // an app update whose built-in version is newer as well
    [InlineData(true, "1.0.1", "1.0.2", "1.0.0", false, true)]  // a delete folder left by an interrupted start
    public void VersionCheckKeepsOrDropsTheUpdateFolder(bool signed, string updateVer, string builtinVer, string appVer, bool kept, bool leftover = false)
    {
        if (leftover)
        {
            // A file in update_del; the start must remove that folder whatever it does with
            // update.
            WriteFile(Path.Combine(Application.persistentDataPath, "update_del", "old"), new byte[1]);
        }
        var versionJson = "{\"ver\":\"" + updateVer + "\"}";
        // Only the update version file varies in signing; the app version file is written plain in
        // every case.
        WriteFile(Path.Combine(UpdatePath, "version"), signed ? Signed(versionJson) : System.Text.Encoding.UTF8.GetBytes(versionJson));
        WriteFile(Path.Combine(UpdatePath, "appVersion"), System.Text.Encoding.UTF8.GetBytes("{\"appVer\":\"" + appVer + "\"}"));
        WriteFile(Path.Combine(Application.streamingAssetsPath, "version"), Signed("{\"ver\":\"" + builtinVer + "\"}"));

        var game = BootScene.Build();
        Frames(3);

        // The update folder stays only in the kept cases: the same version made for the current
        // app version, or an unsigned update file.
        Assert.Equal(kept, Directory.Exists(UpdatePath));
        // Polls for up to 5 s rather than checking once.
        Assert.True(SpinWait(() => !Directory.Exists(Path.Combine(Application.persistentDataPath, "update_del"))));
        Assert.NotNull(game.GetComponent<LuaManager>());
    }

    [Fact]
    public void GameWaitsForTheNetworkBeforeStarting()
    {
        EngineHost.InternetReachability = NetworkReachability.NotReachable;
        var game = BootScene.Build();
        Frames(10);
        // With no network, LuaManager is still absent after 10 frames; switching to carrier data
        // lets the start continue.
        Assert.Null(game.GetComponent<LuaManager>());

        EngineHost.InternetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        Frames(10);
        Assert.NotNull(game.GetComponent<LuaManager>());
    }

    [Fact]
    public void LoadingScreenShowsProgressAndRetries()
    {
        WriteFile(Path.Combine(Application.streamingAssetsPath, "lua", "main.txt"), LuaFile(Main));
        BootScene.Build();
        Frames(2);
        var panel = GameObject.Find("LoadingPanel").transform;
        var bar = (RectTransform)panel.Find("Loading/Mask/Bar");
        var retry = panel.Find("btnRetry").gameObject;
        Assert.Equal(0, bar.anchoredPosition.x);
        Assert.False(retry.activeSelf);

        VersionUI.showTween();
        Frames(150, 1 / 30f);
        // 150 frames of 1/30 s is 5 s, after which the bar sits at about half of its 600 width,
        // and it stays there while the labels change.
        Assert.InRange(bar.anchoredPosition.x, 0.49f * 600, 0.51f * 600);
        VersionUI.setversionUIString("Downloading", "1 MB/s");
        Frames(30);
        Assert.InRange(bar.anchoredPosition.x, 0.49f * 600, 0.51f * 600);
        Assert.Equal("Downloading", panel.Find("stateLbl").GetComponent<Text>().text);
        Assert.Equal("1 MB/s", panel.Find("speedLbl").GetComponent<Text>().text);

        VersionUI.setversionUILoading(2f);
        // setversionUILoading(2) jumps the bar to the full 600; onProgress(0.25) then gives 0.25 ×
        // 600 = 150.
        Assert.Equal(600, bar.anchoredPosition.x);
        VersionUI.onProgress(0.25f);
        Assert.Equal(150, bar.anchoredPosition.x);

        VersionUI.showTryAgainCheckUpate();
        Assert.True(retry.activeSelf);
        // The click hides the button and runs Ver.again; after 300 more frames the bar is back at
        // 600.
        retry.GetComponent<Button>().OnPointerClick(null);
        Assert.False(retry.activeSelf);
        Assert.True(Logged("Ver.again ran"));
        Frames(300);
        Assert.Equal(600, bar.anchoredPosition.x);

        VersionUI.hideLoadingPanel("Done");
        Assert.Equal("Done", panel.Find("stateLbl").GetComponent<Text>().text);
        Assert.False(panel.Find("speedLbl").gameObject.activeSelf);
        Assert.False(panel.Find("EventSystem").gameObject.activeSelf);
    }

    private static bool SpinWait(System.Func<bool> condition)
    {
        // Returns false if the condition is still false after 5000 ms.
        return System.Threading.SpinWait.SpinUntil(condition, 5000);
    }
}
