using System;
using UnityEngine;

namespace XLua
{
    /// <summary>
    /// The translator's push methods for value types that the generated wraps call; each pushes a copy
    /// of the value, so a change made in Lua does not reach the C# side.
    /// </summary>
    public static class WrapPusher
    {
        public static void PushUnityEngineVector3(this ObjectTranslator translator, IntPtr L, Vector3 val)
        {
            translator.Push(L, val);
        }

        public static void PushUnityEngineQuaternion(this ObjectTranslator translator, IntPtr L, Quaternion val)
        {
            translator.Push(L, val);
        }

        public static void PushUnityEngineFontStyle(this ObjectTranslator translator, IntPtr L, FontStyle val)
        {
            translator.Push(L, val);
        }

        public static void PushUnityEngineHorizontalWrapMode(this ObjectTranslator translator, IntPtr L, HorizontalWrapMode val)
        {
            translator.Push(L, val);
        }

        public static void PushUnityEngineRenderingShadowCastingMode(this ObjectTranslator translator, IntPtr L, UnityEngine.Rendering.ShadowCastingMode val)
        {
            translator.Push(L, val);
        }
    }
}
