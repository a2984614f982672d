/*
 * Exposes the SDK class to Lua scripts through xLua. __Register builds a method table for SDK
 * instances and a class table whose call creates a new SDK. Each _m_ function is an entry point
 * that native Lua code can call. It looks up the ObjectTranslator for the Lua state, takes the SDK
 * instance from stack slot 1, converts the remaining slots into C# strings, floats or delegates,
 * forwards the call, and pushes any string result back. Exceptions thrown inside SDK calls are
 * turned into Lua errors carrying the exception text.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds no state between calls: every wrapper looks up the translator again from the Lua state
    /// pointer it receives, so the empty instance constructor is never needed for registration.
    /// </summary>
    public class SDKWrap
    {
        public SDKWrap()
        {
        }

        /// <summary>
        /// Registers in two phases, object side then class side. In each phase the Begin call and
        /// the matching End call bracket the RegisterFunc or RegisterObject calls, so new entries
        /// belong between them.
        /// </summary>
        public static void __Register(IntPtr L)
        {
            // The translator maps Lua values to C# objects and back for this particular Lua state.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The counts passed are metamethods, methods, getters and setters. The 29 equals the
            // number of RegisterFunc calls below and should be kept in step when a method is added
            // or removed.
            Utils.BeginObjectRegister(typeof(SDK), L, translator, 0, 29, 0, 0, -1);
            // Each string is the exact key Lua code uses, for example sdk:Init(url, fn). Lua keys
            // are case-sensitive, so spellings such as setAndrodData or LoginOut must match
            // character for character on the Lua side.
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Init", _m_Init);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Login", _m_Login);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoginOut", _m_LoginOut);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ReLogin", _m_ReLogin);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setAndrodData", _m_setAndrodData);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "getAndrodData", _m_getAndrodData);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setCode", _m_setCode);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "initToken", _m_initToken);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setToken", _m_setToken);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "getToken", _m_getToken);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "initPay", _m_initPay);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "initPlayerData", _m_initPlayerData);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setPayData", _m_setPayData);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "getPayData", _m_getPayData);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "payPurchase", _m_payPurchase);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setSwitchPurchase", _m_setSwitchPurchase);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "switchPurchase", _m_switchPurchase);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "sendFBPurchaseEvent", _m_sendFBPurchaseEvent);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "sendFBGuideCompleteEvent", _m_sendFBGuideCompleteEvent);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "sendFBLevelEvent", _m_sendFBLevelEvent);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "sendLoadingCompleteEvent", _m_sendLoadingCompleteEvent);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "sendCommanderLevelEvent", _m_sendCommanderLevelEvent);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "sendGeneralPassCompleteEvent", _m_sendGeneralPassCompleteEvent);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "sendElitePassCompleteEvent", _m_sendElitePassCompleteEvent);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "sendFirstTimeOpenEvent", _m_sendFirstTimeOpenEvent);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "sendMonsterEvent", _m_sendMonsterEvent);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setPayState", _m_setPayState);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "getPayState", _m_getPayState);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "getAppId", _m_getAppId);
			
			
			// Closes the instance-side registration. No custom index handlers or base-type lookups
			// are supplied, so only the methods registered above resolve on an SDK object.
			Utils.EndObjectRegister(typeof(SDK), L, translator, null, null, null, null, null);

            // Class side: __CreateInstance becomes the function run when Lua calls the SDK class
            // table. The 1 is the class-field count, matching the single RegisterObject call
            // below, and there are no static getters or setters.
            Utils.BeginClassRegister(typeof(SDK), L, __CreateInstance, 1, 0, 0);
            // Lets Lua code read the System.Type of SDK from the class table.
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(SDK));
            
			
			Utils.EndClassRegister(typeof(SDK), L, translator);
        }

        /// <summary>
        /// The attribute marks the method as callable from native code, which ahead-of-time builds
        /// such as IL2CPP need for functions handed to the Lua runtime.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try
            {
                // Calling the class table passes the table itself as the first argument, so a bare
                // SDK() leaves exactly one value on the stack. Any extra argument skips this
                // branch and ends in the invalid-arguments error.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    
					SDK csObj = new SDK();
					// The new object is pushed as a Lua value, and returning 1 tells Lua that one
					// result is on the stack.
					translator.Push(L, csObj);
					
					
                    return 1;
                }
            }
            catch(Exception e)
            {
                // luaL_error raises a Lua error and does not return normally; the return only
                // satisfies the int signature. Catching here stops C# exceptions from unwinding
                // through native Lua frames.
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to SDK constructor!");
        }
		
		
        
		/// <summary>
		/// Expected Lua call form is sdk:Init(path, fn), with the instance at slot 1, the path
		/// string at slot 2 and a Lua function at slot 3. Returns 0 because nothing is pushed.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_Init(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // Slot 1 holds the instance only under colon syntax; a dot call would put the path
            // string at slot 1 instead.
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                // lua_tostring turns a number into its text form, so 42 arrives as "42", while nil
                // yields null.
                string _pathUrl = LuaAPI.lua_tostring(L, 2);
                // GetDelegate wraps the Lua function so C# can invoke it later; a nil slot yields
                // null.
                System.Action _callBack = translator.GetDelegate<System.Action>(L, 3);
                
                gen_to_be_invoked.Init( _pathUrl, _callBack );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Takes only a callback at slot 2 and hands SDK.Login's string result back, so Lua sees
        /// one return value, as in local s = sdk:Login(fn).
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_Login(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                System.Action _callBack = translator.GetDelegate<System.Action>(L, 2);
                
                    string gen_ret = gen_to_be_invoked.Login( _callBack );
                    LuaAPI.lua_pushstring(L, gen_ret);
                
                
                
                // The 1 must match the single push above, or Lua would read the wrong number of
                // results.
                return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Uses no arguments beyond the instance; extra Lua arguments are left on the stack unread.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_LoginOut(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                gen_to_be_invoked.LoginOut(  );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same shape as LoginOut: forwards with no arguments and returns nothing to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ReLogin(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                gen_to_be_invoked.ReLogin(  );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards slot 2 as the jsonParam string without parsing or checking it, so any text
        /// reaches SDK unchanged.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_setAndrodData(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                string jsonParam = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.setAndrodData( jsonParam );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Getter counterpart of setAndrodData: pushes whatever string SDK returns as the single
        /// Lua result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_getAndrodData(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                    string gen_ret = gen_to_be_invoked.getAndrodData(  );
                    LuaAPI.lua_pushstring(L, gen_ret);
                
                
                
                return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Passes slot 2 through as a string; a numeric Lua value such as 1234 arrives as "1234".
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_setCode(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                string code = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.setCode( code );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Slot 2 is wrapped as a parameterless System.Action. When, and whether, it runs is
        /// decided inside SDK.initToken, not here.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_initToken(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                System.Action _success = translator.GetDelegate<System.Action>(L, 2);
                
                gen_to_be_invoked.initToken( _success );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards one string from slot 2; nothing is returned to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_setToken(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                string token = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.setToken( token );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Pushes the string SDK.getToken returns as one Lua value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_getToken(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                    string gen_ret = gen_to_be_invoked.getToken(  );
                    LuaAPI.lua_pushstring(L, gen_ret);
                
                
                
                return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same argument layout as Init: a string at slot 2 and a parameterless callback at slot 3,
        /// so sdk:initPay(json, fn).
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_initPay(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                string jsonParam = LuaAPI.lua_tostring(L, 2);
                System.Action success_ = translator.GetDelegate<System.Action>(L, 3);
                
                gen_to_be_invoked.initPay( jsonParam, success_ );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards a single string from slot 2 unchanged and pushes nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_initPlayerData(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                string jsonParam = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.initPlayerData( jsonParam );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards a single string from slot 2; pairs with getPayData below, which reads a string
        /// back.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_setPayData(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                string jsonParam = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.setPayData( jsonParam );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Pushes the string SDK.getPayData returns as the one Lua result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_getPayData(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                    string gen_ret = gen_to_be_invoked.getPayData(  );
                    LuaAPI.lua_pushstring(L, gen_ret);
                
                
                
                return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Slot 2 is read as the productId string, and the call returns nothing to Lua, so any
        /// outcome must come back some other way than this call's return value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_payPurchase(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                string productId = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.payPurchase( productId );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// The delegate type here is Action&lt;string&gt;, unlike the parameterless callbacks
        /// elsewhere, so the Lua function receives one string argument each time C# invokes it.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_setSwitchPurchase(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                System.Action<string> success_ = translator.GetDelegate<System.Action<string>>(L, 2);
                
                gen_to_be_invoked.setSwitchPurchase( success_ );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Takes the same productId string at slot 2 as payPurchase and returns nothing to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_switchPurchase(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                string productId = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.switchPurchase( productId );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Both slots are read with lua_tonumber, which gives a double that is then narrowed to
        /// float. For example, 4.99 becomes about 4.9899998, and a non-numeric value gives 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_sendFBPurchaseEvent(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                float price = (float)LuaAPI.lua_tonumber(L, 2);
                float currency = (float)LuaAPI.lua_tonumber(L, 3);
                
                gen_to_be_invoked.sendFBPurchaseEvent( price, currency );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards one string from slot 2 unchanged and returns nothing to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_sendFBGuideCompleteEvent(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                string param = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.sendFBGuideCompleteEvent( param );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards the string at slot 2; a nil argument arrives as null.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_sendFBLevelEvent(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                string _param = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.sendFBLevelEvent( _param );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Takes no arguments beyond the instance and returns nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_sendLoadingCompleteEvent(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                gen_to_be_invoked.sendLoadingCompleteEvent(  );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards one string from slot 2 and returns nothing to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_sendCommanderLevelEvent(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                string param = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.sendCommanderLevelEvent( param );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards one string from slot 2 and returns nothing to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_sendGeneralPassCompleteEvent(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                string param = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.sendGeneralPassCompleteEvent( param );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards one string from slot 2 and returns nothing to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_sendElitePassCompleteEvent(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                string param = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.sendElitePassCompleteEvent( param );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Takes no arguments beyond the instance and returns nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_sendFirstTimeOpenEvent(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                gen_to_be_invoked.sendFirstTimeOpenEvent(  );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards one string from slot 2 and returns nothing to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_sendMonsterEvent(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                string param = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.sendMonsterEvent( param );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards slot 2 as a string, so a Lua number such as 1 arrives as "1"; pairs with
        /// getPayState below.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_setPayState(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                string value = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.setPayState( value );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Pushes the string SDK.getPayState returns as the single Lua result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_getPayState(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                
                    string gen_ret = gen_to_be_invoked.getPayState(  );
                    LuaAPI.lua_pushstring(L, gen_ret);
                
                
                
                return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Takes no arguments beyond the instance and pushes the string SDK.getAppId returns as the
        /// one Lua result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_getAppId(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            SDK gen_to_be_invoked = (SDK)translator.FastGetCSObj(L, 1);
            try {
                string gen_ret = gen_to_be_invoked.getAppId();
                LuaAPI.lua_pushstring(L, gen_ret);
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
    }
}
