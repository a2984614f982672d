/*
 * Exposes the C# type AniCallback to Lua through xLua: __Register fills the Lua-side tables with
 * 14 instance methods, 9 field getters, 9 field setters and a constructor. Every callback follows
 * the same path. It finds the ObjectTranslator for the Lua state, takes the AniCallback instance
 * from stack slot 1 and converts the later slots into C# arguments. It then calls the real member,
 * pushes any result and returns how many values it left on the stack. A C# exception becomes a Lua
 * error whose message starts with "c# exception:". The wrapper keeps no state of its own;
 * everything goes through the translator for the given state.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;


namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds only static functions, so one copy serves every Lua state; the per-state data is
    /// always looked up from L on each call.
    /// </summary>
    public class AniCallbackWrap 
    {
        /// <summary>
        /// Must run for a Lua state before Lua code can reach any AniCallback member, because each
        /// member is reachable from Lua only through the name-to-function entries registered here.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            XLua.ObjectTranslator translator;
            // The translator is found by the state pointer L; it is also captured by the register
            // helpers below, so the same instance handles both registration and later object
            // conversion.
            translator = ObjectTranslatorPool.Instance.Find(L);
            // The 14, 9 and 9 equal the number of METHOD_IDX, GETTER_IDX and SETTER_IDX
            // registrations that follow; keep them matching when a member is added or removed.
            XLua.Utils.BeginObjectRegister(typeof(AniCallback), L, translator, 0, 14, 9, 9, -1);
            // The string is the name Lua code uses, such as obj:SetLuaEvent(...); it is matched to
            // a static function in this class, not to the C# method directly.
            XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "SetLuaEvent", _m_SetLuaEvent);            
            
            XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "SetPlayEffectAct", _m_SetPlayEffectAct);            
            
            XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "SetPlayBulletAct", _m_SetPlayBulletAct);            
            
            XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "SetPlayAudioAct", _m_SetPlayAudioAct);            
            
            XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "ToIdle", _m_ToIdle);            
            
            XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "OnHit", _m_OnHit);            
            
            XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "PauseEnd", _m_PauseEnd);            
            
            XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "DeadEnd", _m_DeadEnd);            
            
            XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "PlayEffect", _m_PlayEffect);            
            
            XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "PlayAudio", _m_PlayAudio);            
            
            XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "PlayBullet", _m_PlayBullet);            
            
            XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "AddUpdateAction", _m_AddUpdateAction);            
            
            XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "CameraShake", _m_CameraShake);            
            
            XLua.Utils.RegisterFunc(L, XLua.Utils.METHOD_IDX, "RemoveUpdateAction", _m_RemoveUpdateAction);            
            
			
			
			// Getters let Lua read these fields with plain field syntax, for example local f =
			// obj.OnAttack; each name here has a matching setter below.
			XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "OnAttack", _g_get_OnAttack);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "OnDeadEnd", _g_get_OnDeadEnd);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "ToRestAct", _g_get_ToRestAct);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "onPauseEnd", _g_get_onPauseEnd);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "PlayEffectAct", _g_get_PlayEffectAct);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "PlayBulletAct", _g_get_PlayBulletAct);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "PlayAudioAct", _g_get_PlayAudioAct);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "m_BreastBone", _g_get_m_BreastBone);
            XLua.Utils.RegisterFunc(L, XLua.Utils.GETTER_IDX, "m_bPause", _g_get_m_bPause);
            
			// Setters make assignments like obj.m_bPause = true write through to the C# object;
			// names must equal the getter names above for reads and writes to hit the same field.
			XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "OnAttack", _s_set_OnAttack);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "OnDeadEnd", _s_set_OnDeadEnd);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "ToRestAct", _s_set_ToRestAct);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "onPauseEnd", _s_set_onPauseEnd);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "PlayEffectAct", _s_set_PlayEffectAct);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "PlayBulletAct", _s_set_PlayBulletAct);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "PlayAudioAct", _s_set_PlayAudioAct);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "m_BreastBone", _s_set_m_BreastBone);
            XLua.Utils.RegisterFunc(L, XLua.Utils.SETTER_IDX, "m_bPause", _s_set_m_bPause);
            
			
			// Closes the instance registration and passes null for every optional argument, so the
			// members registered above are the only ones this wrapper supplies.
			XLua.Utils.EndObjectRegister(typeof(AniCallback), L, translator, null, null, null, null, null);

			// Starts the class-level table with __CreateInstance as the constructor; the 1 matches
			// the single class field registered on the next line.
			XLua.Utils.BeginClassRegister(typeof(AniCallback), L, __CreateInstance, 1, 0, 0);
			// Makes AniCallback.UnderlyingSystemType return the C# Type object, so Lua code can
			// hand the type itself to C# APIs that take a System.Type.
			XLua.Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(AniCallback));
            
			
			
			
			XLua.Utils.EndClassRegister(typeof(AniCallback), L, translator);
        }
		
		/// <summary>
		/// Constructor entry point for Lua; it builds a new AniCallback with the parameterless
		/// constructor and hands it back to Lua.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // Accepts exactly one value on the stack. With zero, two or more values the branch
                // is skipped and control falls through to the invalid-arguments error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    AniCallback gen_ret = new AniCallback();
                    // Push wraps the new C# object for Lua through the translator, so later calls
                    // on it reach the method wrappers in this class.
                    translator.Push(L, gen_ret);
                    
                    // One value, the new object, is left for the caller.
                    return 1;
                }
                
            } catch(System.Exception e) {
                // e is turned into a string with its full text, so the Lua error carries the C#
                // exception type and message.
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // Reached only when the argument-count check fails without an exception, so this
            // message marks a wrong call shape rather than a C# failure.
            return LuaAPI.luaL_error(L, "invalid arguments to AniCallback constructor!");
        }
        
		
        
        /// <summary>
        /// Reads four delegates from slots 2 to 5 in the order OnAttack, OnDeadEnd, ToRestAct,
        /// onPauseEnd and passes them to one call. Swapping Lua arguments swaps which callback
        /// lands where.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SetLuaEvent(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The instance is taken from slot 1, which is self when Lua uses colon syntax. The
            // cast runs before the try, so a failure here is not reported with the "c# exception:"
            // prefix.
            AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
            try {
                
                {
                    // GetDelegate converts the Lua value at the slot into a System.Action. No
                    // argument count is checked, so the call depends on what the translator yields
                    // for each slot.
                    System.Action _OnAttack = translator.GetDelegate<System.Action>(L, 2);
                    System.Action _OnDeadEnd = translator.GetDelegate<System.Action>(L, 3);
                    System.Action _ToRestAct = translator.GetDelegate<System.Action>(L, 4);
                    System.Action _onPauseEnd = translator.GetDelegate<System.Action>(L, 5);
                    
                    // All four delegates are converted before this call, so a conversion failure
                    // in any slot stops the call before the method runs.
                    gen_to_be_invoked.SetLuaEvent( _OnAttack, _OnDeadEnd, _ToRestAct, _onPauseEnd );
                    
                    
                    
                    
                    // Returns 0 because the C# method is void and nothing was pushed.
                    return 0;
                }
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Same shape as SetPlayBulletAct: one Action&lt;int&gt; from slot 2 is passed to the
        /// matching C# setter method.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SetPlayEffectAct(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
            try {
                
                {
                    // The delegate takes an int, so a Lua function given here is called with one
                    // integer argument when C# invokes it.
                    System.Action<int> _callback = translator.GetDelegate<System.Action<int>>(L, 2);
                    
                    gen_to_be_invoked.SetPlayEffectAct( _callback );
                    
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Takes an Action&lt;int&gt; from slot 2, the same delegate type the PlayBulletAct field
        /// getter and setter use.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SetPlayBulletAct(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
            try {
                
                {
                    System.Action<int> _callback = translator.GetDelegate<System.Action<int>>(L, 2);
                    
                    gen_to_be_invoked.SetPlayBulletAct( _callback );
                    
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Unlike the two Set…Act wrappers above, this one converts slot 2 to an
        /// Action&lt;string&gt;, matching the PlayAudioAct field type.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SetPlayAudioAct(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
            try {
                
                {
                    // A Lua function passed here receives one string when the delegate is invoked
                    // from C#.
                    System.Action<string> _callback = translator.GetDelegate<System.Action<string>>(L, 2);
                    
                    gen_to_be_invoked.SetPlayAudioAct( _callback );
                    
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Wrapper for a C# method with no parameters; only the instance in slot 1 is read and
        /// extra Lua arguments are ignored.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_ToIdle(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
            try {
                
                    // There is no inner block here, unlike the wrappers that convert arguments;
                    // the behaviour is the same.
                    gen_to_be_invoked.ToIdle(  );
                    
                    
                    
                    
                    // Nothing is pushed, so a Lua caller receives no values.
                    return 0;
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Same parameterless pattern as ToIdle: instance from slot 1, void call, no results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_OnHit(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
            try {
                
                    gen_to_be_invoked.OnHit(  );
                    
                    
                    
                    
                    return 0;
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Same parameterless pattern: instance from slot 1, void call, no results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_PauseEnd(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
            try {
                
                    gen_to_be_invoked.PauseEnd(  );
                    
                    
                    
                    
                    return 0;
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Same parameterless pattern: instance from slot 1, void call, no results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_DeadEnd(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
            try {
                
                    gen_to_be_invoked.DeadEnd(  );
                    
                    
                    
                    
                    return 0;
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Passes one int from slot 2 to PlayEffect; the same int parameter type the PlayEffectAct
        /// delegate carries.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_PlayEffect(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
            try {
                
                {
                    // xlua_tointeger reads slot 2 as an int. The wrapper adds no type check of its
                    // own, so the result for a non-number depends on the conversion call.
                    int _index = LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.PlayEffect( _index );
                    
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Passes one string from slot 2 to PlayAudio, the same parameter type the PlayAudioAct
        /// delegate carries.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_PlayAudio(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
            try {
                
                {
                    // lua_tostring reads slot 2 as a C# string for the path argument; no type
                    // check is made here first.
                    string _audioPath = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.PlayAudio( _audioPath );
                    
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Same shape as PlayEffect: one int from slot 2 passed to PlayBullet.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_PlayBullet(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
            try {
                
                {
                    int _index = LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.PlayBullet( _index );
                    
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// The only wrapped method here that returns a value. It registers an Action from slot 2
        /// and hands Lua the uint the C# method returns.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_AddUpdateAction(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
            try {
                
                {
                    System.Action _action = translator.GetDelegate<System.Action>(L, 2);
                    
                        // The uint returned here is the same type RemoveUpdateAction reads from
                        // its slot 2, so a Lua caller can keep it and pass it back later.
                        uint __cl_gen_ret = gen_to_be_invoked.AddUpdateAction( _action );
                        // xlua_pushuint pushes the result as a Lua number; a C# uint above the
                        // signed 32-bit range still comes through as a number rather than wrapping
                        // negative.
                        LuaAPI.xlua_pushuint(L, __cl_gen_ret);
                    
                    
                    
                    // Returns 1 because exactly one value, the uint, was pushed.
                    return 1;
                }
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Passes an int from slot 2 to CameraShake. A fractional Lua value is not rounded here; it
        /// goes through the same integer conversion as the other int arguments.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_CameraShake(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
            try {
                
                {
                    // Read with xlua_tointeger, as PlayEffect and PlayBullet read their index.
                    int _time = LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.CameraShake( _time );
                    
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Takes a uint from slot 2, the kind of value AddUpdateAction pushes, and passes it to
        /// RemoveUpdateAction.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_RemoveUpdateAction(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
            try {
                
                {
                    // xlua_touint reads the number back as a uint, matching xlua_pushuint in
                    // AddUpdateAction.
                    uint _id = LuaAPI.xlua_touint(L, 2);
                    
                    gen_to_be_invoked.RemoveUpdateAction( _id );
                    
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        
        /// <summary>
        /// Getter for the OnAttack delegate field. Unlike the method wrappers, the instance cast is
        /// inside the try, so a bad slot 1 also yields a "c# exception:" error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_OnAttack(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
                    // Push hands the current delegate to Lua through the translator.
                    translator.Push(L, gen_to_be_invoked.OnAttack);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            
            // One value is always left on success.
            return 1;
        }
        
        /// <summary>
        /// Same pattern as _g_get_OnAttack for the OnDeadEnd field.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_OnDeadEnd(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.OnDeadEnd);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            
            return 1;
        }
        
        /// <summary>
        /// Same pattern as _g_get_OnAttack for the ToRestAct field.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ToRestAct(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.ToRestAct);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            
            return 1;
        }
        
        /// <summary>
        /// Same pattern for the onPauseEnd field; the lowercase first letter is the field name Lua
        /// must use.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_onPauseEnd(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.onPauseEnd);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            
            return 1;
        }
        
        /// <summary>
        /// Reads the PlayEffectAct field, an Action&lt;int&gt; per the setter below, and pushes it
        /// through the translator.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_PlayEffectAct(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.PlayEffectAct);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_PlayBulletAct(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.PlayBulletAct);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            
            return 1;
        }
        
        /// <summary>
        /// Reads the PlayAudioAct field, an Action&lt;string&gt; per its setter, and pushes it
        /// through the translator.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_PlayAudioAct(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.PlayAudioAct);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            
            return 1;
        }
        
        /// <summary>
        /// Pushes the m_BreastBone Transform through the translator.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_BreastBone(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.m_BreastBone);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            
            return 1;
        }
        
        /// <summary>
        /// The only getter that pushes a native Lua value instead of going through the translator;
        /// Lua receives a plain boolean.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_bPause(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
                // lua_pushboolean gives Lua true or false directly.
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.m_bPause);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            
            return 1;
        }
        
        
        
        /// <summary>
        /// Setter for OnAttack: slot 1 is the instance, slot 2 the new value. Whatever GetDelegate
        /// returns replaces the field.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnAttack(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
                // Direct assignment replaces the field. Any delegate set earlier through this
                // setter or SetLuaEvent is overwritten, not combined.
                gen_to_be_invoked.OnAttack = translator.GetDelegate<System.Action>(L, 2);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
        
        /// <summary>
        /// Same pattern as _s_set_OnAttack for the OnDeadEnd field.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OnDeadEnd(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.OnDeadEnd = translator.GetDelegate<System.Action>(L, 2);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
        
        /// <summary>
        /// Same pattern as _s_set_OnAttack for the ToRestAct field.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ToRestAct(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.ToRestAct = translator.GetDelegate<System.Action>(L, 2);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
        
        /// <summary>
        /// Same pattern as _s_set_OnAttack for the onPauseEnd field.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_onPauseEnd(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.onPauseEnd = translator.GetDelegate<System.Action>(L, 2);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
        
        /// <summary>
        /// Converts slot 2 to Action&lt;int&gt; before assigning; this is the same field
        /// SetPlayEffectAct takes a value for.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_PlayEffectAct(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.PlayEffectAct = translator.GetDelegate<System.Action<int>>(L, 2);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
        
        /// <summary>
        /// Converts slot 2 to Action&lt;int&gt; for the PlayBulletAct field.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_PlayBulletAct(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.PlayBulletAct = translator.GetDelegate<System.Action<int>>(L, 2);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
        
        /// <summary>
        /// Converts slot 2 to Action&lt;string&gt; for the PlayAudioAct field.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_PlayAudioAct(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
                // The delegate type must match the field type, so this uses Action<string> where
                // the other two …Act setters use Action<int>.
                gen_to_be_invoked.PlayAudioAct = translator.GetDelegate<System.Action<string>>(L, 2);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for the m_BreastBone field, which takes a UnityEngine.Transform.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_BreastBone(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
                // GetObject is asked for a Transform and the result is cast to Transform before it
                // is stored in the field.
                gen_to_be_invoked.m_BreastBone = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for the m_bPause flag, read with Lua truth rules rather than through the
        /// translator.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_bPause(System.IntPtr L)
        {
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                AniCallback gen_to_be_invoked = (AniCallback)translator.FastGetCSObj(L, 1);
                // lua_toboolean follows Lua truthiness: only nil and false give false. For
                // example, obj.m_bPause = 0 sets the field to true, because 0 is truthy in Lua.
                gen_to_be_invoked.m_bPause = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // Returns 0 because a setter leaves nothing for Lua.
            return 0;
        }
    }
}
