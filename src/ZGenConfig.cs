/*
 * Lists types for xLua's code generation, and each list is picked up through the attribute on it.
 */
using System;
using System.Collections.Generic;
using XLua;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;


public static class ZGenConfig
{

    /// <summary>
    /// Types for which xLua generates Lua-to-C# wrappers.
    /// </summary>
    [LuaCallCSharp(GenFlag.No)]
    public static List<Type> LuaCallCSharp = new List<Type>() {
        typeof(UnityEngine.UI.SpriteState),
        typeof(UnityEngine.CanvasRenderer),
        typeof(UnityEngine.Networking.UnityWebRequest),
    };

    /// <summary>
    /// Delegate or interface types that Lua would implement; none are listed.
    /// </summary>
    [CSharpCallLua()]
    public static List<Type> CSharpCallLua = new List<Type>() {};

	
    [BlackList]
    public static List<List<string>> BlackList = new List<List<string>>() {
    };


    /// <summary>
    /// Types kept for reflection-based access, so that code stripping does not remove them.
    /// </summary>
    [ReflectionUse]
    public static List<Type> ReflectionUseLua = new List<Type>()
    {
        #region Unity

        typeof(UnityEngine.WWW),
        typeof(UnityEngine.AudioSource),
        typeof(UnityEngine.AssetBundle),
        typeof(UnityEngine.RuntimeAnimatorController),

        #endregion

    };


}
