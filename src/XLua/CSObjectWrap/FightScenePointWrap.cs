/*
 * Binds FightScenePoint to Lua. Eight static queries go on the class table, and two float fields,
 * Time_1_2 and Time_2_3, get an instance getter and setter each. Static wrappers read their
 * arguments from slot 1 onward. Field accessors take the instance from slot 1 through
 * FastGetCSObj. The C# methods take ref parameters, which Lua cannot pass by reference. Their
 * wrappers read the starting values from the stack, then push the boolean result followed by each
 * updated value, so Lua gets them back as extra return values. Every callback reports a thrown C#
 * exception to Lua as a Lua error that includes the exception text.
 */
namespace XLua.CSObjectWrap
{
    using System;
	using System.Collections.Generic;
    using XLua.LuaDLL;
    using LuaAPI = XLua.LuaDLL.Lua;


    public class FightScenePointWrap 
    {
	
		public FightScenePointWrap()
		{
		}
        
        public static void __Register(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// The counts 0, 0, 2, 2 match what follows: no metamethods, no instance methods, two
			// getters and two setters.
			Utils.BeginObjectRegister(typeof(FightScenePoint), L, translator, 0, 0, 2, 2, -1);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "Time_1_2", _g_get_Time_1_2);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Time_2_3", _g_get_Time_2_3);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "Time_1_2", _s_set_Time_1_2);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Time_2_3", _s_set_Time_2_3);
            
			Utils.EndObjectRegister(typeof(FightScenePoint), L, translator, null, null, null, null, null);

            // The count of 9 matches the eight static functions plus UnderlyingSystemType. Adding
            // a static binding means raising it.
            Utils.BeginClassRegister(typeof(FightScenePoint), L, __CreateInstance, 9, 0, 0);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "GetCurPointVec", _m_GetCurPointVec_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetCurQua", _m_GetCurQua_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetFightXdis", _m_GetFightXdis_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetCurPointAngleY", _m_GetCurPointAngleY_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetCurQuaternion", _m_GetCurQuaternion_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetMoveNeedTime", _m_GetMoveNeedTime_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetisLineMove", _m_GetisLineMove_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetMoveToNextPointlist", _m_GetMoveToNextPointlist_xlua_st_);
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(FightScenePoint));

			Utils.EndClassRegister(typeof(FightScenePoint), L, translator);
        }

		[MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
				// Only a call with no constructor arguments, one value on the stack, builds an
				// instance. Any other count falls through to the error below.
				if(LuaAPI.lua_gettop(L) == 1)
				{
					
					FightScenePoint gen_ret = new FightScenePoint();
					translator.Push(L, gen_ret);
                    
					return 1;
				}
				
			}
			catch(Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return LuaAPI.luaL_error(L, "invalid arguments to FightScenePoint constructor!");
            
        }
        
		
        
		
		
		
		
		/// <summary>
		/// Lua calls this as ok, x, y = FightScenePoint.GetCurPointVec(i, x0, y0). The two floats
		/// go in as ref arguments and come back as the second and third results. The return count
		/// must match the three pushes.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int _m_GetCurPointVec_xlua_st_(IntPtr L)
        {
            try {
			    int gen_param_0 = LuaAPI.xlua_tointeger(L, 1);
			    // lua_tonumber yields a double, so the cast to float drops precision. A slot
			    // holding no number reads as 0.
			    float gen_param_1 = (float)LuaAPI.lua_tonumber(L, 2);
			    float gen_param_2 = (float)LuaAPI.lua_tonumber(L, 3);
			    
			    bool gen_ret = FightScenePoint.GetCurPointVec( gen_param_0, ref gen_param_1, ref gen_param_2 );
			    LuaAPI.lua_pushboolean(L, gen_ret);
                // The updated ref values are pushed after the boolean, in parameter order, so Lua
                // sees them in that order after the first result.
                LuaAPI.lua_pushnumber(L, gen_param_1);
                LuaAPI.lua_pushnumber(L, gen_param_2);
                
			    
			    
			    return 3;
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Works like GetCurPointVec, but with four ref floats. Lua gets five results, the boolean
        /// followed by the four updated values in parameter order.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int _m_GetCurQua_xlua_st_(IntPtr L)
        {
            try {
			    int gen_param_0 = LuaAPI.xlua_tointeger(L, 1);
			    float gen_param_1 = (float)LuaAPI.lua_tonumber(L, 2);
			    float gen_param_2 = (float)LuaAPI.lua_tonumber(L, 3);
			    float gen_param_3 = (float)LuaAPI.lua_tonumber(L, 4);
			    float gen_param_4 = (float)LuaAPI.lua_tonumber(L, 5);
			    
			    bool gen_ret = FightScenePoint.GetCurQua( gen_param_0, ref gen_param_1, ref gen_param_2, ref gen_param_3, ref gen_param_4 );
			    LuaAPI.lua_pushboolean(L, gen_ret);
                LuaAPI.lua_pushnumber(L, gen_param_1);
                LuaAPI.lua_pushnumber(L, gen_param_2);
                LuaAPI.lua_pushnumber(L, gen_param_3);
                LuaAPI.lua_pushnumber(L, gen_param_4);
                
			    
			    
			    // Five results: the boolean plus the four floats pushed above.
			    return 5;
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Needs the translator, unlike the purely numeric wrappers, because the two Vector3
        /// arguments in slots 2 and 3 are read as Unity structs.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int _m_GetFightXdis_xlua_st_(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    int gen_param_0 = LuaAPI.xlua_tointeger(L, 1);
                // Get with an out parameter fills the Vector3 from the Lua value in that slot, so
                // Lua passes vectors, not separate x, y and z numbers.
                UnityEngine.Vector3 gen_param_1;translator.Get(L, 2, out gen_param_1);
                UnityEngine.Vector3 gen_param_2;translator.Get(L, 3, out gen_param_2);
                
                
                    float gen_ret = FightScenePoint.GetFightXdis( gen_param_0, gen_param_1, gen_param_2 );
                    LuaAPI.lua_pushnumber(L, gen_ret);
			    
			    
			    
			    return 1;
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Takes a single integer and returns one float. The return 1 is placed after the try
        /// block, but the effect matches the other wrappers: one pushed result, or a Lua error.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int _m_GetCurPointAngleY_xlua_st_(IntPtr L)
        {
            try {
                int gen_param_0 = LuaAPI.xlua_tointeger(L, 1);
                
                float gen_ret = FightScenePoint.GetCurPointAngleY( gen_param_0 );
                LuaAPI.lua_pushnumber(L, gen_ret);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int _m_GetCurQuaternion_xlua_st_(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                int gen_param_0 = LuaAPI.xlua_tointeger(L, 1);
                
                UnityEngine.Quaternion gen_ret = FightScenePoint.GetCurQuaternion( gen_param_0 );
                // The Quaternion goes through the translator's Quaternion-specific push instead of
                // the generic Push used for object results.
                translator.PushUnityEngineQuaternion(L, gen_ret);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int _m_GetMoveNeedTime_xlua_st_(IntPtr L)
        {
            try {
                int gen_param_0 = LuaAPI.xlua_tointeger(L, 1);
                
                float gen_ret = FightScenePoint.GetMoveNeedTime( gen_param_0 );
                LuaAPI.lua_pushnumber(L, gen_ret);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// The boolean result is pushed as a Lua boolean, so Lua sees true or false rather than a
        /// number.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int _m_GetisLineMove_xlua_st_(IntPtr L)
        {
            try {
                int gen_param_0 = LuaAPI.xlua_tointeger(L, 1);
                
                bool gen_ret = FightScenePoint.GetisLineMove( gen_param_0 );
                LuaAPI.lua_pushboolean(L, gen_ret);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads the integer and two Vector3 arguments the same way as GetFightXdis, but returns a
        /// List&lt;Vector3&gt;.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int _m_GetMoveToNextPointlist_xlua_st_(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    int gen_param_0 = LuaAPI.xlua_tointeger(L, 1);
                UnityEngine.Vector3 gen_param_1;translator.Get(L, 2, out gen_param_1);
                UnityEngine.Vector3 gen_param_2;translator.Get(L, 3, out gen_param_2);
                
                
                    System.Collections.Generic.List<UnityEngine.Vector3> gen_ret = FightScenePoint.GetMoveToNextPointlist( gen_param_0, gen_param_1, gen_param_2 );
                    // The list goes to Lua through the generic translator.Push as a C# object, not
                    // as a Lua table built here.
                    translator.Push(L, gen_ret);
			    
			    
			    
			    return 1;
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
		/// <summary>
		/// Getter: slot 1 holds the FightScenePoint instance. The field value is pushed as a Lua
		/// number, giving one result.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int _g_get_Time_1_2(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                FightScenePoint gen_to_be_invoked = (FightScenePoint)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.Time_1_2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int _g_get_Time_2_3(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                FightScenePoint gen_to_be_invoked = (FightScenePoint)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.Time_2_3);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		
        /// <summary>
        /// Setter: slot 1 is the instance and slot 2 the new value. A setter returns 0 because it
        /// pushes nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int _s_set_Time_1_2(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                FightScenePoint gen_to_be_invoked = (FightScenePoint)translator.FastGetCSObj(L, 1);
                // The value is read as a double and narrowed to float to fit the field.
                gen_to_be_invoked.Time_1_2 = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int _s_set_Time_2_3(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                FightScenePoint gen_to_be_invoked = (FightScenePoint)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.Time_2_3 = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        
    }
}
