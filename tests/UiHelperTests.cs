/*
 * Tests the Util helpers that wire UI events to Lua, a few small Util helpers, CanvasAdjustor on
 * several screen sizes, and the UITools blur capture. The event tests load a main.txt that only
 * defines hits. They then register Lua functions through CS.Util, call the event handlers
 * directly, and read hits back in order. UiRoot builds the camera, mask and canvas hierarchy that
 * CanvasAdjustor and UITools look up by name, so its names and sizes matter to those components.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class UiHelperTests : SceneTest
{
    private static object[] Lua(string chunk)
    {
        return LuaManager.luaEnv.DoString(chunk);
    }

    /// <summary>
    /// The panel carries Button, Toggle, Slider and Text itself, so helpers acting on the root find
    /// each one; the frame lets the Lua manager load main.txt.
    /// </summary>
    private GameObject Panel()
    {
        WriteFile(Path.Combine(Application.streamingAssetsPath, "lua", "main.txt"), LuaFile("hits = {}"));
        new GameObject("Game").AddComponent<LuaManager>();
        var panel = new GameObject("Panel", typeof(RectTransform), typeof(Button), typeof(Toggle), typeof(Slider), typeof(Text));
        Frames(1);
        return panel;
    }

    [Fact]
    public void AddClickHandsEachEventToLua()
    {
        var panel = Panel();
        // Each child is named after the event type it is registered for; 'Other' is not an event
        // name, and the test expects it to act as a click.
        var types = new[] { "Click", "Down", "Enter", "Exit", "Up", "Select", "UpdateSelect", "BeginDrag", "Drag", "Drop", "EndDrag", "Other" };
        foreach (var t in types)
        {
            Child(panel, t);
        }
        // A nil object or a nil function must only log an error. AddClick4Tips defaults to pointer
        // down and passes the object to the callback; the one registered for Drag must not fire on
        // pointer down.
        Lua(@"local panel = CS.UnityEngine.GameObject.Find('Panel').transform
            for _, t in ipairs({ 'Click', 'Down', 'Enter', 'Exit', 'Up', 'Select', 'UpdateSelect', 'BeginDrag', 'Drag', 'Drop', 'EndDrag', 'Other' }) do
                CS.Util.AddClick(panel:Find(t).gameObject, function(arg) hits[#hits + 1] = t end, t)
            end
            CS.Util.AddClick(nil, function() end)
            CS.Util.AddClick(panel.gameObject, nil)
            CS.Util.AddClick4Tips(panel:Find('Down').gameObject, function(go) hits[#hits + 1] = 'tip down ' .. go.name end)
            CS.Util.AddClick4Tips(panel:Find('Up').gameObject, function(go) hits[#hits + 1] = 'tip up' end, 'Up')
            CS.Util.AddClick4Tips(panel:Find('Drag').gameObject, function(go) hits[#hits + 1] = 'never' end, 'Drag')");
        var data = new PointerEventData(null);
        System.Func<string, EventTriggerListener> of = t => panel.transform.Find(t).GetComponent<EventTriggerListener>();
        of("Click").OnPointerClick(data);
        of("Down").OnPointerDown(data);
        of("Enter").OnPointerEnter(data);
        of("Exit").OnPointerExit(data);
        of("Up").OnPointerUp(data);
        of("Select").OnSelect(data);
        of("UpdateSelect").OnUpdateSelected(data);
        of("BeginDrag").OnBeginDrag(data);
        of("Drag").OnDrag(data);
        of("Drop").OnDrop(data);
        of("EndDrag").OnEndDrag(data);
        of("Other").OnPointerClick(data);
        // A down event on the click-only child must add nothing, so hits ends with the twelve
        // types followed by the two tip entries.
        of("Click").OnPointerDown(data);
        panel.transform.Find("Down").GetComponent<Button4Tips>().OnPointerDown(data);
        panel.transform.Find("Up").GetComponent<Button4Tips>().OnPointerUp(data);
        panel.transform.Find("Drag").GetComponent<Button4Tips>().OnPointerDown(data);

        Assert.Equal(types.Concat(new[] { "tip down Down", "tip up" }), Lua("return table.unpack(hits)").Cast<string>());
        Assert.True(Logged("button you find is Null"));
        Assert.True(Logged("button fun is null"));

        // RemoveListener destroys the listener, which only disappears once the frame ends.
        Util.RemoveListener(panel.transform.Find("Click").gameObject);
        Frames(1);
        Assert.Null(panel.transform.Find("Click").GetComponent<EventTriggerListener>());
    }

    [Fact]
    public void RegisterHelpersFillLuaAndWireEvents()
    {
        var panel = Panel();
        var ok = Child(panel, "ok", typeof(RectTransform), typeof(Button), typeof(Text));
        var sound = Child(panel, "sound", typeof(RectTransform), typeof(Toggle));
        var volume = Child(panel, "volume", typeof(RectTransform), typeof(Slider));
        Child(Child(panel, "deep"), "title", typeof(Text));

        // Missing names are skipped without error. RegisterChild keys each found object by its
        // last path segment. RegisterComponents keys the root's own component by type name and a
        // child's as segment_Type, leaving nil where the child lacks that type, as with Image on
        // ok.
        Lua(@"local panel = CS.UnityEngine.GameObject.Find('Panel')
            local record = function(name) hits[#hits + 1] = name end
            CS.Util.RegisterClick(panel, 'ok;missing;sound', record)
            CS.Util.RegisterToggleClick(panel, 'sound', record)
            CS.Util.RegisterSliderValueChanged(panel, 'volume', function() hits[#hits + 1] = 'slid' end)
            children, parts = {}, {}
            CS.Util.RegisterChild(panel, 'ok;deep/title;missing', children)
            CS.Util.RegisterComponents(panel, 'Text@ok&deep/title;Button;Image@ok', parts)");
        // Each event is raised on the root and then on a named child; hits must record both, with
        // the root recorded as 'Panel'.
        panel.GetComponent<Button>().OnPointerClick(null);
        ok.GetComponent<Button>().OnPointerClick(null);
        sound.GetComponent<Toggle>().isOn = true;
        panel.GetComponent<Toggle>().isOn = true;
        volume.GetComponent<Slider>().onValueChanged.Invoke(0.5f);
        panel.GetComponent<Slider>().onValueChanged.Invoke(0.5f);

        Assert.Equal(new object[] { "Panel", "ok", "sound", "Panel", "slid", "slid" }, Lua("return table.unpack(hits)"));
        Assert.Equal(new object[] { "ok", "title", "Panel", "ok", "title", "Panel", null },
            Lua("return children.ok.name, children.title.name, parts.Text.name, parts.ok_Text.name, parts.title_Text.name, parts.Button.name, parts.Image"));

        // After RemoveAllClick the root's click adds nothing, so hits stays at six.
        Util.RemoveAllClick(panel);
        panel.GetComponent<Button>().OnPointerClick(null);
        Assert.Equal(6.0, Lua("return #hits")[0]);
    }

    [Fact]
    public void SmallHelpers()
    {
        var list = new GameObject("List");
        Child(list, "a");
        Child(list, "b");
        // Children are destroyed, not detached, so the count stays 2 until a frame runs; a null
        // transform must be ignored.
        Util.ClearChild(list.transform);
        Assert.Equal(2, list.transform.childCount);
        Frames(1);
        Assert.Equal(0, list.transform.childCount);
        Util.ClearChild(null);

        var rect = (RectTransform)new GameObject("R", typeof(RectTransform)).transform;
        // Translations accumulate: (2, -3) then (1, 1) ends at (3, -2).
        Util.RectTransformTranslate(rect, 2, -3);
        Util.RectTransformTranslate(rect, 1, 1);
        Assert.Equal(new Vector3(3, -2, 0), rect.localPosition);

        // Bits count from 0. 5 is binary 101, so bit 2 is 1 and bit 1 is 0; bit 63 of
        // long.MinValue is its sign bit. Clearing bit 0 of 5 gives 4, and setting bit 1 of 4 gives
        // 6.
        Assert.Equal(1, Util.getIntegerBit(5, 2));
        Assert.Equal(0, Util.getIntegerBit(5, 1));
        Assert.Equal(1, Util.getIntegerBit(long.MinValue, 63));
        Assert.Equal(4, Util.setIntegerBit(5, 0, false));
        Assert.Equal(6, Util.setIntegerBit(4, 1, true));

        // The host's default reachability counts as Wi-Fi; carrier data counts as available but
        // not Wi-Fi.
        Assert.True(Util.NetAvailable && Util.IsWifi);
        EngineHost.InternetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        Assert.True(Util.NetAvailable);
        Assert.False(Util.IsWifi);
        EngineHost.InternetReachability = NetworkReachability.NotReachable;
        Assert.False(Util.NetAvailable);
    }

    /// <summary>The UI root as its prefab holds it.</summary>
    private static GameObject UiRoot(out Camera camera, out Camera maskCamera)
    {
        var root = new GameObject("UIRoot");
        camera = Child(root, "Camera", typeof(Camera)).GetComponent<Camera>();
        maskCamera = Child(root, "Camera_mask", typeof(Camera)).GetComponent<Camera>();
        var mask = Child(root, "MaskLayer", typeof(RectTransform));
        // Two guides of 50 x 640, each holding a 50 x 300 fake mask, give the adjustor sizes to
        // rescale.
        for (var i = 1; i <= 2; i++)
        {
            var guide = Child(mask, "Guide_Make_" + i, typeof(RectTransform));
            ((RectTransform)guide.transform).sizeDelta = new Vector2(50, 640);
            ((RectTransform)Child(guide, "imgMaskFake_" + i, typeof(RectTransform)).transform).sizeDelta = new Vector2(50, 300);
        }
        foreach (var name in new[] { "UILayer", "TopLayer", "WorldLayer" })
        {
            var canvas = Child(root, name, typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler)).GetComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            // WorldLayer renders through the mask camera, the other two layers through the main
            // camera.
            canvas.worldCamera = name == "WorldLayer" ? maskCamera : camera;
        }
        return root;
    }

    [Theory]
    [InlineData(2436, 1125, 2000, 274.61)]
    [InlineData(2992, 1344, 2389, 267.10)]
    [InlineData(1920, 1080, 1920, 300)]
    public void CanvasAdjustorPillarboxesWideScreens(int width, int height, int view, double maskHeight)
    {
        // Layer 8 is named Mask before the adjustor is added, and the adjustor must act at once,
        // with no frame run.
        Screen.SetResolution(width, height, true);
        EngineHost.SetLayerName(8, "Mask");
        Camera camera, maskCamera;
        var root = UiRoot(out camera, out maskCamera);
        root.AddComponent<CanvasAdjustor>();
        // A screen is wide when the view is narrower than it. For 2436 with a view of 2000,
        // xOffset is 218, so the camera rect starts at 218 / 2436 and spans 2000 / 2436, and the
        // guide width becomes 218 * 1136 / 2436 ≈ 101.66. At 1920 nothing changes and the guide
        // keeps 50.
        var wide = view < width;
        var xOffset = (width - view) / 2f;

        var ui = root.transform.Find("UILayer");
        Assert.Equal(wide, root.GetComponent<CanvasAdjustor>().isApplySafeViewPort);
        Assert.Equal(xOffset / width, camera.rect.x, 5);
        Assert.Equal((float)view / width, camera.rect.width, 5);
        Assert.Equal(wide ? xOffset * 1136 / width : 50, ((RectTransform)root.transform.Find("MaskLayer/Guide_Make_2")).sizeDelta.x, 3);
        Assert.Equal(maskHeight, ((RectTransform)root.transform.Find("MaskLayer/Guide_Make_1/imgMaskFake_1")).sizeDelta.y, 2);
        // On wide screens UILayer moves to the mask camera and the Mask layer, and the first two
        // scalers match height fully while WorldLayer keeps 0.
        Assert.Same(wide ? maskCamera : camera, ui.GetComponent<Canvas>().worldCamera);
        Assert.Equal(wide ? 8 : 0, ui.gameObject.layer);
        Assert.Equal(new float[] { wide ? 1 : 0, wide ? 1 : 0, 0 }, root.GetComponentsInChildren<CanvasScaler>().Select(s => s.matchWidthOrHeight));
    }

    [Fact]
    public void BlurCaptureRendersIntoASmallerBufferAndPutsThingsBack()
    {
        Camera camera, maskCamera;
        var root = UiRoot(out camera, out maskCamera);
        var scene = new GameObject("SceneCamera", typeof(Camera)).GetComponent<Camera>();
        scene.enabled = false;
        var tools = root.AddComponent<UITools>();
        tools.uiRootTrans = root.transform;
        tools.image = Child(root, "Blur", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        tools.BlurIterations = 2;

        tools.CaptureByRect(new Rect(0, 0, 1280, 720), new[] { camera, maskCamera, scene });

        // The buffer is half the 1280 x 720 rect on each side, 640 x 360, and 2 iterations give a
        // down-sample value of 2 * 0.5 + 1 = 2.
        var buffer = (RenderTexture)tools.image.material.mainTexture;
        Assert.Equal(640, buffer.width);
        Assert.Equal(360, buffer.height);
        var blur = (Material)typeof(UITools).GetField("CurMaterial", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tools);
        Assert.Equal(2 * 0.5f + 1, blur.GetFloat("_DownSampleValue"));
        // Every camera's enabled state and each canvas's camera must be as before; the temporary
        // copyCamera object lasts only until the frame ends.
        Assert.Equal(new[] { true, true, false }, new[] { camera, maskCamera, scene }.Select(c => c.enabled));
        Assert.Same(camera, root.transform.Find("UILayer").GetComponent<Canvas>().worldCamera);
        Assert.Same(maskCamera, root.transform.Find("WorldLayer").GetComponent<Canvas>().worldCamera);
        Assert.NotNull(GameObject.Find("copyCamera"));
        Frames(1);
        Assert.Null(GameObject.Find("copyCamera"));

        // Destroying the buffer also takes a frame, after which the Unity object compares as
        // false.
        tools.destroyTemporaryBuffer();
        Frames(1);
        Assert.False(buffer);
    }
}
