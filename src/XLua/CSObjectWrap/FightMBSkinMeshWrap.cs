/*
 * Exposes FightMBSkinMesh to Lua through xLua. __Register gives instances an empty method table
 * and puts a constructor and one static function, BakerSkinMesh, on the class table. Both
 * callbacks look up the ObjectTranslator bound to the Lua state and turn any C# exception into a
 * Lua error.
 */
namespace XLua.CSObjectWrap
{
    using System;
    using XLua.LuaDLL;
    using LuaAPI = XLua.LuaDLL.Lua;


    public class FightMBSkinMeshWrap 
    {
	
		public FightMBSkinMeshWrap()
		{
		}
        
        public static void __Register(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// Each zero count matches an empty section: instances get no metamethods, methods,
			// getters or setters.
			Utils.BeginObjectRegister(typeof(FightMBSkinMesh), L, translator, 0, 0, 0, 0, -1);

			Utils.EndObjectRegister(typeof(FightMBSkinMesh), L, translator, null, null, null, null, null);

            // The count of 2 covers the two entries registered on the class table: BakerSkinMesh
            // and UnderlyingSystemType.
            Utils.BeginClassRegister(typeof(FightMBSkinMesh), L, __CreateInstance, 2, 0, 0);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "BakerSkinMesh", _m_BakerSkinMesh_xlua_st_);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(FightMBSkinMesh));

			Utils.EndClassRegister(typeof(FightMBSkinMesh), L, translator);
        }

		[MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
				// A stack of exactly one value means the constructor was called with no arguments;
				// any other count skips to the invalid-arguments error.
				if(LuaAPI.lua_gettop(L) == 1)
				{
					
					FightMBSkinMesh gen_ret = new FightMBSkinMesh();
					translator.Push(L, gen_ret);
                    
					return 1;
				}
				
			}
			catch(Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return LuaAPI.luaL_error(L, "invalid arguments to FightMBSkinMesh constructor!");
            
        }

		[MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int _m_BakerSkinMesh_xlua_st_(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // This is a static call, so the GameObject comes from slot 1 rather than slot 2.
                // Nothing is pushed back, so the function returns 0 results.
                UnityEngine.GameObject gen_param_0 = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                
                FightMBSkinMesh.BakerSkinMesh( gen_param_0 );
                
                return 0;
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		
        
		
		
		
		
    }
}
