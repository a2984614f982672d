/*
 * Static helpers exposed to Lua. They hold one shared RSA signature checker, which Init builds and
 * VerifyRsa uses. They wire UI Button, Toggle, Slider and pointer-event callbacks to Lua, copy
 * named children and components into Lua tables, and pack boolean flags into bits of a long. The
 * Register* methods share one pattern: they hook the root object's own component if it has one.
 * Then they split a semicolon list of child paths, look each one up with Transform.Find and hook
 * the matching component, silently skipping missing paths or components. Init must run before
 * VerifyRsa, because sign stays null until then.
 */
using System;
using UnityEngine;
using DG.Tweening;
using System.Security.Cryptography;
using UnityEngine.UI;
using XLua;
using Pathfinding;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.EventSystems;
[LuaCallCSharp(XLua.GenFlag.No)]
public class  Util
{
    internal static landavio.Signature sign;
    public Util()
    {
    }
    /// <summary>
    /// BlackList keeps Init out of the xLua export, so only C# code such as VersionCheck.Awake sets
    /// the key.
    /// </summary>
    [XLua.BlackList]
    public static void Init(string key)
    {
        sign = new landavio.Signature(key);
    }
    /// <summary>
    /// Returns the payload that follows the 128-byte signature when it verifies. Returns null for
    /// null input, input shorter than 128 bytes, or a failed check (see Signature.Verify).
    /// </summary>
    public static byte[] VerifyRsa(byte[] bytes)
    {
        return sign.Verify(bytes);
    }
    /// <summary>
    /// Lua receives the clicked object's name rather than the object, so one handler can dispatch
    /// on names. Example: table "OkBtn;Panel/CancelBtn" makes clicks report "OkBtn" and
    /// "CancelBtn", the leaf names and not the paths. Listeners are added, never replaced, so
    /// registering the same object twice makes each click call the handler twice.
    /// </summary>
    public static void RegisterClick(GameObject gameObject, string table, System.Action<string> onClick)
    {
        var btn = gameObject.GetComponent<UnityEngine.UI.Button>();

        if (btn != null)
        {
            btn.onClick.AddListener(() => onClick(gameObject.name));
        }

        if (string.IsNullOrEmpty(table))
        {
            return;
        }

        var trans = gameObject.transform;
        var names = table.Split(';');

        foreach (var name in names)
        {
            var go = trans.Find(name);

            if (go == null)
            {
                continue;
            }

            var clickbtn = go.GetComponent<UnityEngine.UI.Button>();

            if (clickbtn == null)
            {
                continue;
            }

            // go is declared inside the loop body, so each lambda captures its own child and
            // reports that child's name.
            clickbtn.onClick.AddListener(() => onClick(go.name));
        }
    }

    /// <summary>
    /// The handler fires on every value change, both on and off, and the new value is discarded.
    /// Lua gets only the name and must read the toggle state itself.
    /// </summary>
    public static void RegisterToggleClick(GameObject gameObject, string table, System.Action<string> onToggleClick)
    {
        var toggle = gameObject.GetComponent<UnityEngine.UI.Toggle>();

        if (toggle != null)
        {
            toggle.onValueChanged.AddListener(_ => onToggleClick(gameObject.name));
        }

        if (string.IsNullOrEmpty(table))
        {
            return;
        }

        var trans = gameObject.transform;
        var names = table.Split(';');

        foreach (var name in names)
        {
            var go = trans.Find(name);

            if (go == null)
            {
                continue;
            }

            var clicktoggle = go.GetComponent<UnityEngine.UI.Toggle>();

            if (clicktoggle == null)
            {
                continue;
            }

            clicktoggle.onValueChanged.AddListener(_ => onToggleClick(go.name));
        }
    }

    /// <summary>
    /// Clears only the root object's Button listeners. Children hooked through RegisterClick's
    /// table keep theirs, and Toggle, Slider and AddClick handlers are untouched.
    /// </summary>
    public static void RemoveAllClick(GameObject gameObject)
    {
        var btn = gameObject.GetComponent<UnityEngine.UI.Button>();

        if (btn != null)
        {
            btn.onClick.RemoveAllListeners();
        }
    }

    /// <summary>
    /// The callback receives neither the slider value nor a name, so a handler shared by several
    /// sliders cannot tell from its arguments which one moved.
    /// </summary>
    public static void RegisterSliderValueChanged(GameObject gameObject, string table, System.Action onValueChanged)
    {
        var slider = gameObject.GetComponent<UnityEngine.UI.Slider>();

        if (slider != null)
        {
            slider.onValueChanged.AddListener((s) => onValueChanged());
        }

        if (string.IsNullOrEmpty(table))
        {
            return;
        }

        var trans = gameObject.transform;
        var names = table.Split(';');

        foreach (var name in names)
        {
            var go = trans.Find(name);

            if (go == null)
            {
                continue;
            }

            var clickslider = go.GetComponent<UnityEngine.UI.Slider>();

            if (clickslider == null)
            {
                continue;
            }

            clickslider.onValueChanged.AddListener((s) => onValueChanged());
        }
    }

    /// <summary>
    /// Each found child GameObject is stored under its own name, not its path. So "A/Icon;B/Icon"
    /// writes the key "Icon" twice, and the later child wins.
    /// </summary>
    public static void RegisterChild(GameObject gameObject, string child, LuaTable tb)
    {
        if (tb == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(child))
        {
            return;
        }

        var trans = gameObject.transform;
        var names = child.Split(';');

        foreach (var name in names)
        {
            var ct = trans.Find(name);

            if (ct == null)
            {
                continue;
            }

            var o = ct.gameObject;

            tb.Set(o.name, o);
        }
    }

    /// <summary>
    /// Each ';' entry has the form "Type@path1&amp;path2", and the type is looked up by its name
    /// string. Example: "Image@Bg&amp;Title/Icon" stores the root's Image (if any) under "Image",
    /// Bg's Image under "Bg_Image" and Icon's under "Icon_Image". An entry without '@' only checks
    /// the root.
    /// </summary>
    public static void RegisterComponents(GameObject gameObject, string child, LuaTable tb)
    {
        if (tb == null || string.IsNullOrEmpty(child))
        {
            return;
        }

        var trans = gameObject.transform;
        var coms = child.Split(';');

        foreach (var com in coms)
        {
            var names = com.Split('@');
            var length = names.Length;

            if (length < 1)
            {
                continue;
            }

            var t = names[0];

            var o = trans.GetComponent(t);

            if (o != null)
            {
                tb.Set(t, o);
            }

            if (length < 2)
            {
                continue;
            }

            var paths = names[1].Split('&');

            foreach (var path in paths)
            {
                var go = trans.Find(path);

                if (go == null)
                {
                    continue;
                }

                var c = go.GetComponent(t);

                if (c == null)
                {
                    continue;
                }

                tb.Set(go.name + "_" + t, c);
            }
        }
    }

    public static void ClearChild(Transform go)
    {
        if (go == null)
        {
            return;
        }

        // Destroy is deferred to the end of the frame, so childCount does not shrink during this
        // loop. Code that refills the parent in the same frame still sees the old children.
        for (var i = go.childCount - 1; i >= 0; --i)
        {
            UnityEngine.Object.Destroy(go.GetChild(i).gameObject);
        }
    }

    public static bool NetAvailable
    {
        get
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }
    }

    /// <summary>
    /// True only for local-network (Wi-Fi) reachability; a carrier data connection gives false even
    /// though NetAvailable is true.
    /// </summary>
    public static bool IsWifi
    {
        get
        {
            return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }

    /// <summary>
    /// Each type assigns, not adds, one delegate on the object's EventTriggerListener, so a second
    /// AddClick with the same type replaces the earlier handler. Pointer types (Click, Down, Enter,
    /// Exit, Up, Select, UpdateSelect) call Lua with the bound go and ignore the obj argument. Drag
    /// types (BeginDrag, Drag, Drop, EndDrag) pass the PointerEventData instead. Any unknown type
    /// falls back to Click.
    /// </summary>
    public static void AddClick(GameObject go, LuaFunction luafunc, string type = "Click")
    {
        // Both problems are logged before returning, so a call with two null arguments reports
        // both.
        if (go == null || luafunc == null)
        {
            if (go == null)
            {
                Debug.LogError("button you find is Null,check Ctrl part");
            }
            if (luafunc == null)
            {
                Debug.LogError("button fun is null");
            }
            return;

        }
            EventTriggerListener listener = EventTriggerListener.Get(go);
        switch(type)
        {
            case "Click":
                listener.onClick = (GameObject obj) =>
                {
                    luafunc.Call(go);
                };
                break;
            case "Down":
                     listener.onDown = (GameObject obj) =>
                {
                    luafunc.Call(go);
                };
                break;
            case "Enter":
                     listener.onEnter = (GameObject obj) =>
                {
                    luafunc.Call(go);
                };
                break;
            case "Exit":
                     listener.onExit = (GameObject obj) =>
                {
                    luafunc.Call(go);
                };
                break;
            case "Up":
                     listener.onUp = (GameObject obj) =>
                {
                    luafunc.Call(go);
                }; 
                break;
            case "Select":
                     listener.onSelect = (GameObject obj) =>
                {
                    luafunc.Call(go);
                };
                break;
            case "UpdateSelect":
                     listener.onUpdateSelect = (GameObject obj) =>
                {
                    luafunc.Call(go);
                };
                break;
            case "BeginDrag":
                     listener.onBeginDrag = (PointerEventData eventData) =>
                {
                    luafunc.Call(eventData);

                }; 
                break;
            case "Drag":
                     listener.onDrag = (PointerEventData eventData) =>
                {
                    luafunc.Call(eventData);
                };
                break;
            case "Drop":
                     listener.onDrop = (PointerEventData eventData) =>
                {
                    luafunc.Call(eventData);
                };
                break;
             case "EndDrag":
                     listener.onEndDrag = (PointerEventData eventData) =>
                {
                    luafunc.Call(eventData);
                };
                break;
              default:
                     listener.onClick = (GameObject obj) =>
                {
                    luafunc.Call(go);

                 };
                break;
            
        }
   
    }

    /// <summary>
    /// Only "Down" and "Up" set a handler; any other type gets the Button4Tips component but
    /// changes nothing. Unlike AddClick, the default type here is Down.
    /// </summary>
    public static void AddClick4Tips(GameObject go, LuaFunction luafunc, string type = "Down")
    {
        if (go == null || luafunc == null)
        {
            if (go == null)
            {
                Debug.LogError("button you find is Null,check Ctrl part");
            }
            if (luafunc == null)
            {
                Debug.LogError("button fun is null");
            }
            return;

        }
        Button4Tips listener = Button4Tips.Get(go);
        switch (type)
        {
            case "Down":
                listener.onDown = (GameObject obj) =>
                {
                    luafunc.Call(go);
                };
                break;
            case "Up":
                listener.onUp = (GameObject obj) =>
                {
                    luafunc.Call(go);
                };
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// Destroys the whole EventTriggerListener component, dropping every handler AddClick put on
    /// it; Button listeners added by RegisterClick remain.
    /// </summary>
    public static void RemoveListener(GameObject go)
    {
        if (go.GetComponent<EventTriggerListener>()!=null)
        {
            UnityEngine.Object.Destroy(go.GetComponent<EventTriggerListener>());
        }
    }

    /// <summary>
    /// 在x轴或y轴方向移动一个transform
    /// </summary>
    public static void RectTransformTranslate(RectTransform rect, float x, float y)
    {
        // Moves in parent-local space through localPosition (not anchoredPosition) and keeps z as
        // it is.
        Vector3 p = rect.localPosition;
        p.x += x;
        p.y += y;
        rect.localPosition = p;
    }

    /// <summary>
    /// 把存储的整数转化为boolean变量
    /// </summary>
    public static long getIntegerBit(long integer, int mask)
    {
        long temp = 1;
        // mask is a bit index: getIntegerBit(6, 1) shifts binary 110 right by one to 11, and the
        // AND with 1 gives 1. The result is always 0 or 1. C# uses only the low six bits of a long
        // shift count, so an index of 64 acts as 0.
        return (integer >> mask) & temp;
    }

    /// <summary>
    /// 设置存储的整数为boolean变量
    /// </summary>
    public static long setIntegerBit(long integer, int mask, bool flag)
    {
        long temp = 1;
        if (flag == true)
        {
            // temp is a long so shifts up to bit 63 stay in range. Example: setIntegerBit(4, 0,
            // true) ORs in 1 to give 5; setIntegerBit(5, 0, false) ANDs with ~1 to give 4 and
            // leaves the other bits as they were.
            integer |= temp << mask;
        }
        else
        {
            integer &= ~(temp << mask);
        }
        return integer;
    }
}
