/*
 * Exposes the Stepper class to Lua through xLua using the same pattern. __Register builds an
 * instance method table holding Init and SetTotalValue, and a class table whose call creates a
 * Stepper. Each wrapper takes the instance from slot 1, converts the later slots into a delegate
 * or ints, forwards the call, and turns any exception into a Lua error.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua.CSObjectWrap
{
    public class StepperWrap
    {
        public StepperWrap()
        {
        }

        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The method count of 2 matches the two RegisterFunc calls that follow.
            Utils.BeginObjectRegister(typeof(Stepper), L, translator, 0, 2, 0, 0, -1);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Init", _m_Init);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetTotalValue", _m_SetTotalValue);
            
			
			Utils.EndObjectRegister(typeof(Stepper), L, translator, null, null, null, null, null);

            Utils.BeginClassRegister(typeof(Stepper), L, __CreateInstance, 1, 0, 0);
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(Stepper));
            
			
			Utils.EndClassRegister(typeof(Stepper), L, translator);
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                // As with SDK, a bare Stepper() call leaves only the class table on the stack; any
                // extra argument leads to the invalid-arguments error.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    
					Stepper csObj = new Stepper();
					translator.Push(L, csObj);
					
					
                    return 1;
                }
            }
            catch(Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to Stepper constructor!");
        }
		
		
        
		/// <summary>
		/// Slot 2 is wrapped as Action&lt;int&gt;, so the Lua function receives one integer each
		/// time Stepper invokes it.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_Init(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Stepper gen_to_be_invoked = (Stepper)translator.FastGetCSObj(L, 1);
            try {
                
                System.Action<int> _changeCallback = translator.GetDelegate<System.Action<int>>(L, 2);
                
                gen_to_be_invoked.Init( _changeCallback );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Expected Lua call form is stepper:SetTotalValue(value, max). Slot 2 is passed as the
        /// value and slot 3 as the maximum, so swapping them in Lua swaps them in C#.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SetTotalValue(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Stepper gen_to_be_invoked = (Stepper)translator.FastGetCSObj(L, 1);
            try {
                
                int _value = LuaAPI.xlua_tointeger(L, 2);
                int _maxValue = LuaAPI.xlua_tointeger(L, 3);
                
                gen_to_be_invoked.SetTotalValue( _value, _maxValue );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
    }
}
