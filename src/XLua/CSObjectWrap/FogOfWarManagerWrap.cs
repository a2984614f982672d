/*
 * Exposes three FogOfWarManager instance methods to Lua, plus a no-argument constructor. Each
 * method wrapper takes the instance from slot 1 and its arguments from slot 2 onward. It returns 0
 * results, or raises a Lua error carrying the C# exception text.
 */
namespace XLua.CSObjectWrap
{
    using System;
    using XLua.LuaDLL;
    using LuaAPI = XLua.LuaDLL.Lua;


    public class FogOfWarManagerWrap 
    {
	
		public FogOfWarManagerWrap()
		{
		}
        
        public static void __Register(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// The count of 3 matches the three METHOD_IDX entries. They are called with colon
			// syntax on an instance, so the instance arrives in slot 1.
			Utils.BeginObjectRegister(typeof(FogOfWarManager), L, translator, 0, 3, 0, 0, -1);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "setfogData", _m_setfogData);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "refresh", _m_refresh);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "resetFogOfWar", _m_resetFogOfWar);
            
			Utils.EndObjectRegister(typeof(FogOfWarManager), L, translator, null, null, null, null, null);

            // The class table holds only UnderlyingSystemType, hence the count of 1.
            Utils.BeginClassRegister(typeof(FogOfWarManager), L, __CreateInstance, 1, 0, 0);
			
			
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(FogOfWarManager));

			Utils.EndClassRegister(typeof(FogOfWarManager), L, translator);
        }

		[MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
				// Only the class-table call with no arguments, one stack value, constructs an
				// instance. Other counts reach the invalid-arguments error.
				if(LuaAPI.lua_gettop(L) == 1)
				{
					
					FogOfWarManager gen_ret = new FogOfWarManager();
					translator.Push(L, gen_ret);
                    
					return 1;
				}
				
			}
			catch(Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return LuaAPI.luaL_error(L, "invalid arguments to FogOfWarManager constructor!");
            
        }
        
		
        
		
		
		
		
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int _m_setfogData(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The instance is fetched before the try block, so only exceptions from reading the
            // string or from setfogData are turned into the c# exception Lua error.
            FogOfWarManager gen_to_be_invoked = (FogOfWarManager)translator.FastGetCSObj(L, 1);
            try {
                
			    // The string argument is taken from slot 2 as-is and passed straight to
			    // setfogData.
			    string gen_param_0 = LuaAPI.lua_tostring(L, 2);
			    
			    gen_to_be_invoked.setfogData( gen_param_0 );
			    
			    
                
                return 0;
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int _m_refresh(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            FogOfWarManager gen_to_be_invoked = (FogOfWarManager)translator.FastGetCSObj(L, 1);
            try {
                
			    // Both integers are read from slots 2 and 3 in order, so Lua calls this as
			    // mgr:refresh(a, b).
			    int gen_param_0 = LuaAPI.xlua_tointeger(L, 2);
			    int gen_param_1 = LuaAPI.xlua_tointeger(L, 3);
			    
			    gen_to_be_invoked.refresh( gen_param_0, gen_param_1 );
			    
			    
                
                return 0;
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int _m_resetFogOfWar(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            FogOfWarManager gen_to_be_invoked = (FogOfWarManager)translator.FastGetCSObj(L, 1);
            try {
                
			    // Takes a single string argument, unlike FogOfWar.resetFogOfWar, which takes a
			    // string array or nothing.
			    string gen_param_0 = LuaAPI.lua_tostring(L, 2);
			    
			    gen_to_be_invoked.resetFogOfWar( gen_param_0 );
			    
			    
                
                return 0;
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		
		
		
		
    }
}
