/*
 * Exposes the TweenPos component to Lua through xLua. __Register builds an instance metatable of
 * methods, getters and setters, plus a class table holding a constructor, a static method and the
 * type object. Each installed callback finds the ObjectTranslator for the Lua state, reads its
 * arguments from the Lua stack, converts them, calls or assigns the TweenPos member, and pushes
 * any result back. Instance callbacks expect the target object in slot 1 and their arguments from
 * slot 2 on; the static BeginMoveTo starts at slot 1. Caught C# exceptions are raised as Lua
 * errors carrying the exception text.
 */
using System;
using XLua;
using UnityEngine;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua.CSObjectWrap
{
    public class TweenPosWrap 
    {
		/// <summary>
		/// Instance members are registered between BeginObjectRegister and EndObjectRegister, and
		/// class members between BeginClassRegister and EndClassRegister, so every RegisterFunc
		/// call must stay inside its matching pair.
		/// </summary>
		public static void __Register(RealStatePtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// The 4, 6 and 6 passed here equal the four methods, six getters and six setters
			// registered next, so keep these counts in step when members are added or removed.
			Utils.BeginObjectRegister(typeof(TweenPos), L, translator, 0, 4, 6, 6);
			
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetAniCurve", _m_SetAniCurve);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "MoveTo", _m_MoveTo);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RestartMove", _m_RestartMove);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddOnFinishCallBack", _m_AddOnFinishCallBack);
			
			// Getter and setter names match the TweenPos field names, so Lua reads and writes them
			// as plain fields, e.g. obj.mDur = 2.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "mCurve", _g_get_mCurve);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "mFor", _g_get_mFor);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "mTo", _g_get_mTo);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "mDur", _g_get_mDur);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "mCallBack", _g_get_mCallBack);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "mIgnoreTimeScale", _g_get_mIgnoreTimeScale);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "mCurve", _s_set_mCurve);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "mFor", _s_set_mFor);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "mTo", _s_set_mTo);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "mDur", _s_set_mDur);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "mCallBack", _s_set_mCallBack);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "mIgnoreTimeScale", _s_set_mIgnoreTimeScale);
            
			
			
			Utils.EndObjectRegister(typeof(TweenPos), L, translator, null, null,
			    null, null, null);
            
            // __CreateInstance becomes the constructor for the class table, and the 2 equals the
            // two class entries registered below, BeginMoveTo and UnderlyingSystemType.
            Utils.BeginClassRegister(typeof(TweenPos), L, __CreateInstance, 2, 0, 0);
            
			
			Utils.RegisterFunc(L, Utils.CLS_IDX, "BeginMoveTo", _m_BeginMoveTo_xlua_st_);
			
			
			// Stores the System.Type object itself under this name instead of a function.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(TweenPos));
			
            
			Utils.EndClassRegister(typeof(TweenPos), L, translator);
        }
		
		
		/// <summary>
		/// Only a call that leaves exactly one value on the stack reaches the constructor. Any
		/// other count skips the branch and ends in the invalid-arguments error below. The new
		/// object is pushed as the single return value, hence the return of 1.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                if(LuaAPI.lua_gettop(L) == 1)
                {
					TweenPos gen_ret = new TweenPos();
					translator.Push(L, gen_ret);
					return 1;
				}
				
			} catch(System.Exception gen_e) {
				// Exceptions from construction or from the push are reported with their full
				// ToString text.
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return LuaAPI.luaL_error(L, "invalid arguments to TweenPos constructor!");
        }
        
        
		
		/// <summary>
		/// The target is fetched from slot 1 before the try, so only failures in converting slot 2
		/// or in SetAniCurve itself reach this catch. The method returns 0 because nothing is
		/// pushed back.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SetAniCurve(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			TweenPos gen_to_be_invoked = (TweenPos)translator.FastGetCSObj(L, 1);
            try {
			
                {
					
					
					UnityEngine.AnimationCurve gen_0 = (UnityEngine.AnimationCurve)translator.GetObject(L, 2, typeof(UnityEngine.AnimationCurve));
					
					gen_to_be_invoked.SetAniCurve( gen_0 );
					
					
					
					return 0;
				}
				
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
        
		
		/// <summary>
		/// Reads two Vector3 values from slots 2 and 3 and a duration from slot 4. lua_tonumber
		/// yields 0 for a non-numeric slot, so a missing duration reaches MoveTo as 0f, and a Lua
		/// 0.1 arrives as the nearest float.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_MoveTo(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			TweenPos gen_to_be_invoked = (TweenPos)translator.FastGetCSObj(L, 1);
            try {
			
                {
					UnityEngine.Vector3 gen_0;translator.Get(L, 2, out gen_0);
					UnityEngine.Vector3 gen_1;translator.Get(L, 3, out gen_1);
					float gen_2 = (float)LuaAPI.lua_tonumber(L, 4);
					
					gen_to_be_invoked.MoveTo( gen_0, gen_1, gen_2 );
					
					
					
					return 0;
				}
				
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
        
		
		/// <summary>
		/// Takes no arguments beyond the target in slot 1 and returns nothing to Lua.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RestartMove(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			TweenPos gen_to_be_invoked = (TweenPos)translator.FastGetCSObj(L, 1);
            try {
			
                {
                    
                    gen_to_be_invoked.RestartMove(  );
                    
                    
                    
                    return 0;
                }
				
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
        
		
		/// <summary>
		/// Slot 2 is converted to a System.Action by the translator, giving C# code a delegate it
		/// can invoke in place of the Lua value.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_AddOnFinishCallBack(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			TweenPos gen_to_be_invoked = (TweenPos)translator.FastGetCSObj(L, 1);
            try {
			
                {
					
					System.Action gen_0 = translator.GetDelegate<System.Action>(L, 2);
					
					gen_to_be_invoked.AddOnFinishCallBack( gen_0 );
					
					
					
					return 0;
				}
				
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
        
		
		/// <summary>
		/// Static, so there is no target slot: the GameObject comes from slot 1, the two Vector3
		/// values from slots 2 and 3, the duration from slot 4 and the callback from slot 5. These
		/// are one slot lower than the instance methods use, matching a Lua call such as
		/// TweenPos.BeginMoveTo(go, a, b, 1.5, fn).
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_BeginMoveTo_xlua_st_(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			
            
                {
					UnityEngine.GameObject gen_0 = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
					UnityEngine.Vector3 gen_1;translator.Get(L, 2, out gen_1);
					UnityEngine.Vector3 gen_2;translator.Get(L, 3, out gen_2);
					float gen_3 = (float)LuaAPI.lua_tonumber(L, 4);
					System.Action gen_4 = translator.GetDelegate<System.Action>(L, 5);
					
					TweenPos.BeginMoveTo( gen_0, gen_1, gen_2, gen_3, gen_4 );
					
					
					
					return 0;
				}
				
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
        
        
        
		
		/// <summary>
		/// Each getter takes the object from slot 1 and pushes exactly one value, which is why it
		/// returns 1. The curve is a reference type and goes through the generic Push.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_mCurve(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                TweenPos gen_to_be_invoked = (TweenPos)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.mCurve);
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return 1;
        }
        
        /// <summary>
        /// Vector3 fields go through the dedicated PushUnityEngineVector3 call rather than the
        /// generic Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_mFor(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                TweenPos gen_to_be_invoked = (TweenPos)translator.FastGetCSObj(L, 1);
                translator.PushUnityEngineVector3(L, gen_to_be_invoked.mFor);
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_mTo(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                TweenPos gen_to_be_invoked = (TweenPos)translator.FastGetCSObj(L, 1);
                translator.PushUnityEngineVector3(L, gen_to_be_invoked.mTo);
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return 1;
        }
        
        /// <summary>
        /// The float field is widened to a Lua number, so a stored 0.1f reads back in Lua as
        /// 0.100000001490116.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_mDur(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                TweenPos gen_to_be_invoked = (TweenPos)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.mDur);
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return 1;
        }
        
        /// <summary>
        /// The stored System.Action is pushed through the generic Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_mCallBack(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                TweenPos gen_to_be_invoked = (TweenPos)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.mCallBack);
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return 1;
        }
        
        /// <summary>
        /// The bool is pushed as a native Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_mIgnoreTimeScale(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                TweenPos gen_to_be_invoked = (TweenPos)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.mIgnoreTimeScale);
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return 1;
        }
        
        
        
        /// <summary>
        /// Each setter reads the new value from slot 2 and returns 0, since an assignment pushes
        /// nothing back. An exception thrown while converting leaves the field unchanged, because
        /// the assignment never runs.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_mCurve(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                TweenPos gen_to_be_invoked = (TweenPos)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.mCurve = (UnityEngine.AnimationCurve)translator.GetObject(L, 2, typeof(UnityEngine.AnimationCurve));
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return 0;
        }
        
        /// <summary>
        /// The Vector3 is filled through an out parameter, then assigned in a separate step.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_mFor(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                TweenPos gen_to_be_invoked = (TweenPos)translator.FastGetCSObj(L, 1);
                UnityEngine.Vector3 gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.mFor = gen_value;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_mTo(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                TweenPos gen_to_be_invoked = (TweenPos)translator.FastGetCSObj(L, 1);
                UnityEngine.Vector3 gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.mTo = gen_value;
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return 0;
        }
        
        /// <summary>
        /// lua_tonumber turns a non-numeric value into 0, and the double is then narrowed to float,
        /// so assigning "abc" sets mDur to 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_mDur(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                TweenPos gen_to_be_invoked = (TweenPos)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.mDur = (float)LuaAPI.lua_tonumber(L, 2);
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return 0;
        }
        
        /// <summary>
        /// Assigns the field directly with a delegate built from slot 2, rather than going through
        /// AddOnFinishCallBack.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_mCallBack(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                TweenPos gen_to_be_invoked = (TweenPos)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.mCallBack = translator.GetDelegate<System.Action>(L, 2);
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return 0;
        }
        
        /// <summary>
        /// lua_toboolean follows Lua truthiness, where only nil and false are false, so assigning 0
        /// from Lua sets mIgnoreTimeScale to true.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_mIgnoreTimeScale(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                TweenPos gen_to_be_invoked = (TweenPos)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.mIgnoreTimeScale = LuaAPI.lua_toboolean(L, 2);
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return 0;
        }
    }
}
