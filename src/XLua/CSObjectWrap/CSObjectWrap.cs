/*
 * Exposes three Unity enums (HorizontalWrapMode, FontStyle and ShadowCastingMode) to Lua through
 * xLua, with one wrapper class per enum. Each __Register looks up the translator for the Lua
 * state. It opens an empty object registration, because enum instances get no methods, fields or
 * metamethods here. It then fills a class table with one entry per enum value, plus
 * UnderlyingSystemType and a __CastFrom function. Each __CastFrom turns a Lua number or string
 * into the enum and pushes it through the translator's type-specific Push method.
 */
namespace XLua.CSObjectWrap
{
    using System;
    using UnityEngine;
    using UnityEngine.Rendering;
    using XLua;

    public class UnityEngineHorizontalWrapModeWrap
    {
        private static LuaDLL.lua_CSFunction cachedCallback;

        public UnityEngineHorizontalWrapModeWrap()
        {
        }

        /// <summary>
        /// Builds the Lua-side class table for HorizontalWrapMode. The translator found for L is
        /// passed to every registration call so that the values are stored through that state's
        /// translator.
        /// </summary>
        public static void __Register(IntPtr L)
        {
            ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
            // All four counts are 0, so the object registration is opened and closed at once with
            // null tables, and enum instances carry no members of their own.
            Utils.BeginObjectRegister(typeof(HorizontalWrapMode), L, objectTranslator, 0, 0, 0, 0, -1);
            Utils.EndObjectRegister(typeof(HorizontalWrapMode), L, objectTranslator, null, null, null, null, null);
            // The 4 matches the class entries added before EndClassRegister: Wrap, Overflow,
            // UnderlyingSystemType and __CastFrom.
            Utils.BeginClassRegister(typeof(HorizontalWrapMode), L, null, 4, 0, 0);
            Utils.RegisterObject(L, objectTranslator, Utils.CLS_IDX, "Wrap", HorizontalWrapMode.Wrap);
            Utils.RegisterObject(L, objectTranslator, Utils.CLS_IDX, "Overflow", HorizontalWrapMode.Overflow);
            Utils.RegisterObject(L, objectTranslator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(HorizontalWrapMode));
            // __CastFrom is registered as a class function, so Lua calls it on the class table
            // with the value to convert as argument 1.
            Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);

            // Comes only after every RegisterObject and RegisterFunc call, so each entry is added
            // while the class table opened by BeginClassRegister is still being built.
            Utils.EndClassRegister(typeof(HorizontalWrapMode), L, objectTranslator);
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int __CastFrom(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            var lua_type = LuaDLL.Lua.lua_type(L, 1);
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                // xlua_tointeger reads the number as an integer before the cast, and the cast
                // accepts any integer, not only the named ones.
                translator.PushUnityEngineHorizontalWrapMode(L, (HorizontalWrapMode)LuaDLL.Lua.xlua_tointeger(L, 1));
            }
            else if (lua_type == LuaTypes.LUA_TSTRING)
            {
                // Names are tested one after another; the first match pushes its value and ends
                // the chain.
                if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Wrap"))
                {
                    translator.PushUnityEngineHorizontalWrapMode(L, HorizontalWrapMode.Wrap);
                }
                else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Overflow"))
                {
                    translator.PushUnityEngineHorizontalWrapMode(L, HorizontalWrapMode.Overflow);
                }
                else
                {
                    // A string that names no member, such as "wrap" in lower case, raises a Lua
                    // error instead of pushing a value.
                    return LuaDLL.Lua.luaL_error(L, "invalid string for UnityEngine.HorizontalWrapMode!");
                }
            }
            else
            {
                // Tables, booleans, nil and userdata all reach this branch; the message appends
                // the LuaTypes value that was seen.
                return LuaDLL.Lua.luaL_error(L, "invalid lua type for UnityEngine.HorizontalWrapMode! Expect number or string, got + " + lua_type);
            }
            // Tells Lua that exactly one value, the pushed enum, is the function's result.
            return 1;
        }
    }

    public class UnityEngineFontStyleWrap
    {
        private static LuaDLL.lua_CSFunction cachedCallback;

        public UnityEngineFontStyleWrap()
        {
        }

        public static void __Register(IntPtr L)
        {
            ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
            Utils.BeginObjectRegister(typeof(FontStyle), L, objectTranslator, 0, 0, 0, 0, -1);
            Utils.EndObjectRegister(typeof(FontStyle), L, objectTranslator, null, null, null, null, null);
            // 6 counts the four style values plus UnderlyingSystemType and __CastFrom, the entries
            // added before EndClassRegister.
            Utils.BeginClassRegister(typeof(FontStyle), L, null, 6, 0, 0);
            Utils.RegisterObject(L, objectTranslator, Utils.CLS_IDX, "Normal", FontStyle.Normal);
            Utils.RegisterObject(L, objectTranslator, Utils.CLS_IDX, "Bold", FontStyle.Bold);
            Utils.RegisterObject(L, objectTranslator, Utils.CLS_IDX, "Italic", FontStyle.Italic);
            Utils.RegisterObject(L, objectTranslator, Utils.CLS_IDX, "BoldAndItalic", FontStyle.BoldAndItalic);
            Utils.RegisterObject(L, objectTranslator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(FontStyle));
            Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);

            Utils.EndClassRegister(typeof(FontStyle), L, objectTranslator);
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int __CastFrom(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            var lua_type = LuaDLL.Lua.lua_type(L, 1);
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                // Any integer is cast unchecked, so values outside the four named styles still
                // reach Lua as FontStyle.
                translator.PushUnityEngineFontStyle(L, (FontStyle)LuaDLL.Lua.xlua_tointeger(L, 1));
            }
            else if (lua_type == LuaTypes.LUA_TSTRING)
            {
                // "Bold" and "BoldAndItalic" are separate comparisons against slot 1, so "Bold"
                // does not also match "BoldAndItalic".
                if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Normal"))
                {
                    translator.PushUnityEngineFontStyle(L, FontStyle.Normal);
                }
                else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Bold"))
                {
                    translator.PushUnityEngineFontStyle(L, FontStyle.Bold);
                }
                else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Italic"))
                {
                    translator.PushUnityEngineFontStyle(L, FontStyle.Italic);
                }
                else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "BoldAndItalic"))
                {
                    translator.PushUnityEngineFontStyle(L, FontStyle.BoldAndItalic);
                }
                else
                {
                    return LuaDLL.Lua.luaL_error(L, "invalid string for UnityEngine.FontStyle!");
                }
            }
            else
            {
                // Reached for any argument that is neither a number nor a string.
                return LuaDLL.Lua.luaL_error(L, "invalid lua type for UnityEngine.FontStyle! Expect number or string, got + " + lua_type);
            }
            return 1;
        }
    }

    public class UnityEngineRenderingShadowCastingModeWrap
    {
        private static LuaDLL.lua_CSFunction cachedCallback;

        public UnityEngineRenderingShadowCastingModeWrap()
        {
        }

        public static void __Register(IntPtr L)
        {
            ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
            Utils.BeginObjectRegister(typeof(ShadowCastingMode), L, objectTranslator, 0, 0, 0, 0, -1);
            Utils.EndObjectRegister(typeof(ShadowCastingMode), L, objectTranslator, null, null, null, null, null);
            // 6 counts Off, On, TwoSided, ShadowsOnly, UnderlyingSystemType and __CastFrom.
            Utils.BeginClassRegister(typeof(ShadowCastingMode), L, null, 6, 0, 0);
            Utils.RegisterObject(L, objectTranslator, Utils.CLS_IDX, "Off", ShadowCastingMode.Off);
            Utils.RegisterObject(L, objectTranslator, Utils.CLS_IDX, "On", ShadowCastingMode.On);
            Utils.RegisterObject(L, objectTranslator, Utils.CLS_IDX, "TwoSided", ShadowCastingMode.TwoSided);
            Utils.RegisterObject(L, objectTranslator, Utils.CLS_IDX, "ShadowsOnly", ShadowCastingMode.ShadowsOnly);
            Utils.RegisterObject(L, objectTranslator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(ShadowCastingMode));
            Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);

            Utils.EndClassRegister(typeof(ShadowCastingMode), L, objectTranslator);
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int __CastFrom(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            var lua_type = LuaDLL.Lua.lua_type(L, 1);
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                // Numbers follow the same unchecked cast as the other wrappers, so the integer is
                // passed on whether or not a member has that value.
                translator.PushUnityEngineRenderingShadowCastingMode(L, (ShadowCastingMode)LuaDLL.Lua.xlua_tointeger(L, 1));
            }
            else if (lua_type == LuaTypes.LUA_TSTRING)
            {
                // Off, On, TwoSided and ShadowsOnly are the only accepted strings; any other text
                // falls through to the error below.
                if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Off"))
                {
                    translator.PushUnityEngineRenderingShadowCastingMode(L, ShadowCastingMode.Off);
                }
                else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "On"))
                {
                    translator.PushUnityEngineRenderingShadowCastingMode(L, ShadowCastingMode.On);
                }
                else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "TwoSided"))
                {
                    translator.PushUnityEngineRenderingShadowCastingMode(L, ShadowCastingMode.TwoSided);
                }
                else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "ShadowsOnly"))
                {
                    translator.PushUnityEngineRenderingShadowCastingMode(L, ShadowCastingMode.ShadowsOnly);
                }
                else
                {
                    return LuaDLL.Lua.luaL_error(L, "invalid string for UnityEngine.Rendering.ShadowCastingMode!");
                }
            }
            else
            {
                // A non-number, non-string argument raises an error that names
                // UnityEngine.Rendering.ShadowCastingMode and the Lua type that was given.
                return LuaDLL.Lua.luaL_error(L, "invalid lua type for UnityEngine.Rendering.ShadowCastingMode! Expect number or string, got + " + lua_type);
            }
            // Reached only after one of the push calls above, so exactly one value is on the
            // stack.
            return 1;
        }
    }
}
