// Replacement for XLua's LuaEnv, LuaTable, LuaFunction and LuaException, written from their callers
// in src/ (XLua is served by no registry). The running of Lua is handed on to MoonSharp.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MoonSharp.Interpreter;

namespace XLua
{
    public class LuaException : Exception
    {
        public LuaException(string message, Exception inner = null) : base(message, inner)
        {
        }
    }

    public class LuaEnv : IDisposable
    {
        /// <summary>Gets the module name by ref, may rewrite it to the file it read, and returns null for not found.</summary>
        public delegate byte[] CustomLoader(ref string filepath);

        private readonly Script script;
        private readonly ObjectTranslator translator;
        private readonly List<CustomLoader> loaders = new List<CustomLoader>();
        private readonly Dictionary<string, LuaDLL.lua_CSFunction> buildins = new Dictionary<string, LuaDLL.lua_CSFunction>();
        private readonly Dictionary<string, DynValue> loaded = new Dictionary<string, DynValue>();

        public LuaEnv()
        {
            WrapRegistry.EnsureLoaded();
            script = new Script();
            script.Options.DebugPrint = s => UnityEngine.Debug.Log("LUA: " + s);
            translator = new ObjectTranslator(script);
            script.Globals["CS"] = translator.Namespace(string.Empty);
            script.Globals["require"] = DynValue.NewCallback(Require, "require");
        }

        /// <summary>Loaders are asked in the order they were added, before anything else.</summary>
        public void AddLoader(CustomLoader loader)
        {
            loaders.Add(loader);
        }

        /// <summary>require name gives the module that the initer pushes.</summary>
        public void AddBuildin(string name, LuaDLL.lua_CSFunction initer)
        {
            buildins[name] = initer;
        }

        /// <summary>Runs the chunk and returns its results; a Lua error becomes a LuaException.</summary>
        public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            return translator.Protect(() => translator.Results(script.DoString(chunk, env == null ? null : env.table, chunkName)));
        }

        /// <summary>MoonSharp's memory is the .NET collector's, so there is no step to take here.</summary>
        public void Tick()
        {
        }

        public void Dispose()
        {
            ObjectTranslator.Forget(script);
        }

        private DynValue Require(ScriptExecutionContext context, CallbackArguments args)
        {
            var name = args[0].CastToString();
            DynValue module;
            if (loaded.TryGetValue(name, out module))
            {
                return module;
            }
            LuaDLL.lua_CSFunction initer;
            if (buildins.TryGetValue(name, out initer))
            {
                module = LuaCall.Run(translator, initer, new DynValue[0]).ToScalar();
            }
            else
            {
                module = RunModule(name);
            }
            loaded[name] = module;
            return module;
        }

        private DynValue RunModule(string name)
        {
            foreach (var loader in loaders)
            {
                var path = name;
                byte[] code;
                try
                {
                    code = loader(ref path);
                }
                catch (Exception e)
                {
                    throw new ScriptRuntimeException("error loading module '" + name + "' from CustomLoader, " + e.GetType().Name + ": " + e.Message);
                }
                if (code != null)
                {
                    var chunk = script.LoadString(Encoding.UTF8.GetString(code), null, path);
                    var result = script.Call(chunk, DynValue.NewString(name)).ToScalar();
                    return result.IsNil() ? DynValue.True : result;
                }
            }
            throw new ScriptRuntimeException("module '" + name + "' not found");
        }
    }

    public class LuaTable
    {
        internal readonly Table table;

        internal LuaTable(Table table)
        {
            this.table = table;
        }

        public void Set<TKey, TValue>(TKey key, TValue value)
        {
            var translator = ObjectTranslator.Of(table.OwnerScript);
            table.Set(translator.ToLua(key), translator.ToLua(value));
        }
    }

    public class LuaFunction
    {
        internal readonly DynValue function;

        internal LuaFunction(DynValue function)
        {
            this.function = function;
        }

        /// <summary>Calls the Lua function; a Lua error in it becomes a LuaException.</summary>
        public object[] Call(params object[] args)
        {
            var translator = ObjectTranslator.Of(function.Function.OwnerScript);
            return translator.Protect(() => translator.Results(function.Function.Call(args.Select(translator.ToLua).ToArray())));
        }

        /// <summary>What a delegate made from this function runs: the first result as the delegate returns it.</summary>
        internal object Invoke(object[] args, Type returnType)
        {
            var results = Call(args);
            if (returnType == typeof(void))
            {
                return null;
            }
            var first = results.Length > 0 ? results[0] : null;
            return first == null || returnType.IsInstanceOfType(first) ? first : Convert.ChangeType(first, returnType);
        }
    }
}
