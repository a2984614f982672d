/*
 * Binds FogOfWar to Lua with five instance methods, a read-write integer field
 * fogOfWarTextureSize, and a no-argument constructor. Method wrappers take the instance from slot
 * 1 and arguments from slot 2 onward, and return no results. resetFogOfWar chooses its call by
 * counting arguments and checking their type. For it, only a string array or no argument at all is
 * accepted; anything else raises an invalid-arguments error. Exceptions thrown inside the try
 * blocks reach Lua as errors carrying the exception text.
 */
namespace XLua.CSObjectWrap
{
    using System;
	using System.Collections.Generic;
    using XLua.LuaDLL;
    using LuaAPI = XLua.LuaDLL.Lua;


    public class FogOfWarWrap 
    {
	
		public FogOfWarWrap()
		{
		}
        
        public static void __Register(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// The counts 0, 5, 1, 1 match the five methods, one getter and one setter registered
			// next.
			Utils.BeginObjectRegister(typeof(FogOfWar), L, translator, 0, 5, 1, 1, -1);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "updateFogOfWarData", _m_updateFogOfWarData);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setTerrainTransArray", _m_setTerrainTransArray);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setFogOfWarAlpha", _m_setFogOfWarAlpha);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "applyTexture", _m_applyTexture);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "resetFogOfWar", _m_resetFogOfWar);
            
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "fogOfWarTextureSize", _g_get_fogOfWarTextureSize);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "fogOfWarTextureSize", _s_set_fogOfWarTextureSize);
            
			Utils.EndObjectRegister(typeof(FogOfWar), L, translator, null, null, null, null, null);

            // The count of 1 covers only UnderlyingSystemType; FogOfWar has no static functions
            // bound.
            Utils.BeginClassRegister(typeof(FogOfWar), L, __CreateInstance, 1, 0, 0);
			
			
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(FogOfWar));

			Utils.EndClassRegister(typeof(FogOfWar), L, translator);
        }

		[MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
				// The constructor accepts only a call with no arguments. With one value on the
				// stack it builds an instance; otherwise it ends in the constructor error.
				if(LuaAPI.lua_gettop(L) == 1)
				{
					
					FogOfWar gen_ret = new FogOfWar();
					translator.Push(L, gen_ret);
                    
					return 1;
				}
				
			}
			catch(Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return LuaAPI.luaL_error(L, "invalid arguments to FogOfWar constructor!");
            
        }
        
		
        
		
		
		
		
		
		
		/// <summary>
		/// Takes no arguments beyond the instance and calls updateFogOfWarData directly.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int _m_updateFogOfWarData(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            FogOfWar gen_to_be_invoked = (FogOfWar)translator.FastGetCSObj(L, 1);
            try {
                
                gen_to_be_invoked.updateFogOfWarData(  );
                
                return 0;
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int _m_setTerrainTransArray(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            FogOfWar gen_to_be_invoked = (FogOfWar)translator.FastGetCSObj(L, 1);
            try {
                
				// The Transform array is fetched through the translator with an explicit array
				// type, so the value in slot 2 must convert to Transform[].
				UnityEngine.Transform[] gen_param_0 = (UnityEngine.Transform[])translator.GetObject(L, 2, typeof(UnityEngine.Transform[]));
				
				gen_to_be_invoked.setTerrainTransArray( gen_param_0 );
				
                
                return 0;
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int _m_setFogOfWarAlpha(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            FogOfWar gen_to_be_invoked = (FogOfWar)translator.FastGetCSObj(L, 1);
            try {
                
			    float gen_param_0 = (float)LuaAPI.lua_tonumber(L, 2);
			    float gen_param_1 = (float)LuaAPI.lua_tonumber(L, 3);
			    // Slots 2, 3 and 5 are read as numbers and narrowed to float. Slot 4 must hold a
			    // value the translator can convert to LinkedList<string[]>.
			    System.Collections.Generic.LinkedList<string[]> gen_param_2 = (System.Collections.Generic.LinkedList<string[]>)translator.GetObject(L, 4, typeof(System.Collections.Generic.LinkedList<string[]>));
			    float gen_param_3 = (float)LuaAPI.lua_tonumber(L, 5);
			    
			    gen_to_be_invoked.setFogOfWarAlpha( gen_param_0, gen_param_1, gen_param_2, gen_param_3 );
			    
			    
                
                return 0;
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int _m_applyTexture(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            FogOfWar gen_to_be_invoked = (FogOfWar)translator.FastGetCSObj(L, 1);
            try {
                
                gen_to_be_invoked.applyTexture(  );
                
                return 0;
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Chooses between two calls on resetFogOfWar by how many values Lua passed.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int _m_resetFogOfWar(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            FogOfWar gen_to_be_invoked = (FogOfWar)translator.FastGetCSObj(L, 1);
            
            // The count includes the instance in slot 1, so fog:resetFogOfWar() gives 1 and
            // fog:resetFogOfWar(arr) gives 2.
            int gen_param_count = LuaAPI.lua_gettop(L);
            
            try {
                // The two-value case is tested first and also needs slot 2 to be assignable to
                // string[]. Two values of another type fall past both branches to the error.
                if(gen_param_count == 2&& translator.Assignable<string[]>(L, 2)) 
                {
                    string[] gen_param_0 = (string[])translator.GetObject(L, 2, typeof(string[]));
                    
                    gen_to_be_invoked.resetFogOfWar( gen_param_0 );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 1) 
                {
                    
                    // With no argument, null is passed explicitly in place of an array.
                    gen_to_be_invoked.resetFogOfWar( null );
                    
                    
                    
                    return 0;
                }
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Reached for a count other than 1 or 2, or for 2 values where the second is not a
            // string array.
            return LuaAPI.luaL_error(L, "invalid arguments to FogOfWar.resetFogOfWar!");
            
        }
        
		
        
		
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int _g_get_fogOfWarTextureSize(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                FogOfWar gen_to_be_invoked = (FogOfWar)translator.FastGetCSObj(L, 1);
                // The int field is pushed as a Lua integer.
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.fogOfWarTextureSize);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int _s_set_fogOfWarTextureSize(IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                FogOfWar gen_to_be_invoked = (FogOfWar)translator.FastGetCSObj(L, 1);
                // The value in slot 2 is read with xlua_tointeger and stored straight into the int
                // field.
                gen_to_be_invoked.fogOfWarTextureSize = LuaAPI.xlua_tointeger(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        
    }
}
