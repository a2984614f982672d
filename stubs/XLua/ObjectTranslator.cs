// Replacement for XLua's ObjectTranslator, ObjectTranslatorPool and Utils, written from the generated
// wraps in src/XLua/CSObjectWrap. A type with a wrap is reached through it (its __Register fills a
// WrapInfo once); every other public type through MoonSharp's reflection interop. Lua functions and
// tables convert to LuaFunction, LuaTable and every delegate type the C# side takes, and a delegate
// reaches Lua as a function. Lua strings pass as byte arrays, and extension methods of the classes
// marked for Lua are members of the types they extend.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Interop;

namespace XLua
{
    /// <summary>One call of a wrap function; the IntPtr L it gets is this call's handle.</summary>
    internal sealed class LuaCall
    {
        private static readonly ConcurrentDictionary<long, LuaCall> calls = new ConcurrentDictionary<long, LuaCall>();
        private static long lastHandle;

        internal readonly ObjectTranslator translator;
        internal readonly IList<DynValue> args;
        internal readonly List<DynValue> results = new List<DynValue>();
        internal string error;
        internal WrapInfo registering;

        private LuaCall(ObjectTranslator translator, IList<DynValue> args)
        {
            this.translator = translator;
            this.args = args;
        }

        internal static LuaCall Get(IntPtr L)
        {
            return calls[(long)L];
        }

        internal DynValue Arg(int index)
        {
            return index >= 1 && index <= args.Count ? args[index - 1] : DynValue.Void;
        }

        /// <summary>Runs f with the arguments; its last n pushes are the results, and luaL_error raises.</summary>
        internal static DynValue Run(ObjectTranslator translator, LuaDLL.lua_CSFunction f, IList<DynValue> args, WrapInfo registering = null)
        {
            var call = new LuaCall(translator, args) { registering = registering };
            var handle = Interlocked.Increment(ref lastHandle);
            calls[handle] = call;
            int count;
            try
            {
                count = f((IntPtr)handle);
            }
            finally
            {
                LuaCall removed;
                calls.TryRemove(handle, out removed);
            }
            if (call.error != null)
            {
                throw new ScriptRuntimeException(call.error);
            }
            count = Math.Max(0, Math.Min(count, call.results.Count));
            return DynValue.NewTuple(call.results.Skip(call.results.Count - count).ToArray());
        }
    }

    public class ObjectTranslator
    {
        private static readonly ConcurrentDictionary<Script, ObjectTranslator> translators = new ConcurrentDictionary<Script, ObjectTranslator>();
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        internal readonly Script script;

        internal ObjectTranslator(Script script)
        {
            this.script = script;
            if (script != null)
            {
                translators[script] = this;
            }
        }

        internal static ObjectTranslator Of(Script script)
        {
            return translators[script];
        }

        internal static void Forget(Script script)
        {
            ObjectTranslator removed;
            translators.TryRemove(script, out removed);
        }

        /// <summary>
        /// XLua pushes onto the Lua stack of L. Here the converted value is appended to the running
        /// call's results, and LuaCall.Run keeps the last count of them, as Lua keeps the top of
        /// its stack.
        /// </summary>
        public void Push(IntPtr L, object o)
        {
            LuaCall.Get(L).results.Add(ToLua(o));
        }

        /// <summary>The C# object at index, with no type check.</summary>
        public object FastGetCSObj(IntPtr L, int index)
        {
            var v = LuaCall.Get(L).Arg(index);
            return v.Type == DataType.UserData ? v.UserData.Object : null;
        }

        /// <summary>A pushed Vector3 or a table {x=, y=, z=}.</summary>
        public void Get(IntPtr L, int index, out UnityEngine.Vector3 val)
        {
            var v = LuaCall.Get(L).Arg(index);
            if (v.Type == DataType.UserData && v.UserData.Object is UnityEngine.Vector3)
            {
                val = (UnityEngine.Vector3)v.UserData.Object;
            }
            else if (v.Type == DataType.Table)
            {
                val = new UnityEngine.Vector3((float)(v.Table.Get("x").CastToNumber() ?? 0), (float)(v.Table.Get("y").CastToNumber() ?? 0), (float)(v.Table.Get("z").CastToNumber() ?? 0));
            }
            else
            {
                val = UnityEngine.Vector3.zero;
            }
        }

        /// <summary>nil gives null; a Lua function becomes a delegate of type T.</summary>
        public T GetDelegate<T>(IntPtr L, int index) where T : class
        {
            return (T)GetObject(L, index, typeof(T));
        }

        /// <summary>The value converted to type where it can be; otherwise as it is, for the caller's cast to refuse.</summary>
        public object GetObject(IntPtr L, int index, Type type)
        {
            return ToClr(LuaCall.Get(L).Arg(index), type);
        }

        public bool Assignable<T>(IntPtr L, int index)
        {
            return GetObject(L, index, typeof(T)) is T;
        }

        internal DynValue ToLua(object o)
        {
            if (o == null)
            {
                return DynValue.Nil;
            }
            if (o is LuaTable)
            {
                return DynValue.NewTable(((LuaTable)o).table);
            }
            if (o is LuaFunction)
            {
                return ((LuaFunction)o).function;
            }
            return o as DynValue ?? DynValue.FromObject(script, o);
        }

        internal object ToClr(DynValue v, Type type)
        {
            switch (v.Type)
            {
                case DataType.Nil:
                case DataType.Void:
                    return null;
                case DataType.UserData:
                    return v.UserData.Object;
                case DataType.Table:
                    return type == typeof(object) ? new LuaTable(v.Table) : Convert(v, type);
                case DataType.Function:
                    return type == typeof(object) ? new LuaFunction(v) : Convert(v, type);
                default:
                    return Convert(v, type);
            }
        }

        private static object Convert(DynValue v, Type type)
        {
            try
            {
                return v.ToObject(type);
            }
            catch (ScriptRuntimeException)
            {
                return v.ToObject();
            }
        }

        internal object[] Results(DynValue result)
        {
            var values = result.Type == DataType.Tuple ? result.Tuple : result.Type == DataType.Void ? new DynValue[0] : new[] { result };
            return values.Select(v => ToClr(v, typeof(object))).ToArray();
        }

        /// <summary>Runs Lua from C#: a Lua error, or a C# exception Lua ran into, becomes a LuaException.</summary>
        internal T Protect<T>(Func<T> run)
        {
            try
            {
                return run();
            }
            catch (InterpreterException e)
            {
                throw new LuaException(e.DecoratedMessage ?? e.Message, e);
            }
            catch (LuaException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new LuaException("c# exception:" + e.Message, e);
            }
        }

        internal DynValue Function(LuaDLL.lua_CSFunction f)
        {
            return DynValue.NewCallback((context, args) => LuaCall.Run(this, f, args.GetArray()), f.Method.Name);
        }

        /// <summary>
        /// A C# method (or a delegate's Invoke) as XLua calls it: the arguments converted to its
        /// parameters; the results are its return value, if it has one, then each ref and out value.
        /// </summary>
        internal static LuaDLL.lua_CSFunction Method(MethodInfo method, object target = null)
        {
            var parameters = method.GetParameters();
            return L =>
            {
                var call = LuaCall.Get(L);
                var args = parameters.Select(p => call.translator.ToClr(call.Arg(p.Position + 1), p.ParameterType.IsByRef ? p.ParameterType.GetElementType() : p.ParameterType)).ToArray();
                object result;
                try
                {
                    result = method.Invoke(target, args);
                }
                catch (TargetInvocationException e)
                {
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + e.InnerException);
                }
                if (method.ReturnType != typeof(void))
                {
                    call.results.Add(call.translator.ToLua(result));
                }
                call.results.AddRange(parameters.Where(p => p.ParameterType.IsByRef).Select(p => call.translator.ToLua(args[p.Position])));
                return call.results.Count;
            };
        }

        /// <summary>The table behind CS.a.b: a type of that name when there is one, else a deeper namespace.</summary>
        internal DynValue Namespace(string path)
        {
            var table = new Table(script);
            var meta = new Table(script);
            meta.Set("__index", DynValue.NewCallback((context, args) =>
            {
                var key = args[1].CastToString();
                var fullName = path.Length == 0 ? key : path + "." + key;
                var type = FindType(fullName);
                var value = type == null ? Namespace(fullName) : Class(type);
                args[0].Table.Set(key, value);
                return value;
            }));
            table.MetaTable = meta;
            return DynValue.NewTable(table);
        }

        private static Type FindType(string fullName)
        {
            lock (types)
            {
                Type type;
                if (!types.TryGetValue(fullName, out type))
                {
                    type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null && t.IsPublic);
                    types[fullName] = type;
                }
                return type;
            }
        }

        /// <summary>A class: its wrap's class fields, its static members, and a call that makes an instance.</summary>
        private DynValue Class(Type type)
        {
            var table = new Table(script);
            var meta = new Table(script);
            var statics = UserData.CreateStatic(type);
            meta.Set("__index", statics);
            meta.Set("__newindex", statics);
            var wrap = WrapRegistry.Find(type);
            if (wrap != null)
            {
                foreach (var field in wrap.classFields)
                {
                    var f = field.Value as LuaDLL.lua_CSFunction;
                    table.Set(field.Key, f != null ? Function(f) : ToLua(field.Value));
                }
            }
            if (wrap?.creator != null)
            {
                meta.Set("__call", Function(wrap.creator));
            }
            else if (statics.Type == DataType.UserData)
            {
                var constructor = statics.UserData.Descriptor.Index(script, null, DynValue.NewString("__new"), true);
                meta.Set("__call", DynValue.NewCallback((context, args) => DynValue.NewTailCallReq(constructor, args.GetArray(1))));
            }
            table.MetaTable = meta;
            return DynValue.NewTable(table);
        }
    }

    public class ObjectTranslatorPool
    {
        public static ObjectTranslatorPool Instance { get; } = new ObjectTranslatorPool();

        public ObjectTranslator Find(IntPtr L)
        {
            return LuaCall.Get(L).translator;
        }
    }

    /// <summary>What one generated wrap registers for its type.</summary>
    internal sealed class WrapInfo
    {
        internal readonly Dictionary<string, LuaDLL.lua_CSFunction> methods = new Dictionary<string, LuaDLL.lua_CSFunction>();
        internal readonly Dictionary<string, LuaDLL.lua_CSFunction> getters = new Dictionary<string, LuaDLL.lua_CSFunction>();
        internal readonly Dictionary<string, LuaDLL.lua_CSFunction> setters = new Dictionary<string, LuaDLL.lua_CSFunction>();
        internal readonly Dictionary<string, object> classFields = new Dictionary<string, object>();
        internal LuaDLL.lua_CSFunction creator;
    }

    public static class Utils
    {
        public const int METHOD_IDX = 1;
        public const int GETTER_IDX = 2;
        public const int SETTER_IDX = 3;
        public const int CLS_IDX = 4;

        /// <summary>
        /// Does nothing in this stub, unlike XLua, which builds the object metatable for the type
        /// and pushes the method, getter and setter tables that RegisterFunc then fills. Here
        /// RegisterFunc writes into the WrapInfo of the running call instead.
        /// </summary>
        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count, int getter_count, int setter_count, int type_id = -1)
        {
        }

        /// <summary>
        /// Also empty here, unlike XLua, which turns the tables left on the stack into the
        /// metatable's __index and __newindex. The csIndexer, base_type and array indexer arguments
        /// are ignored; WrapDescriptor serves the registered members and hands every other lookup
        /// to MoonSharp's own descriptor.
        /// </summary>
        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, LuaDLL.lua_CSFunction csIndexer, LuaDLL.lua_CSFunction csNewIndexer, Type base_type, LuaDLL.lua_CSFunction arrayIndexer, LuaDLL.lua_CSFunction arrayNewIndexer)
        {
        }

        /// <summary>
        /// Only keeps the creator on the WrapInfo being registered and ignores the counts, unlike
        /// XLua, which builds the class table and its metatable on the Lua stack with the creator
        /// as __call. L must be the handle of a LuaCall.Run that was given a WrapInfo.
        /// </summary>
        public static void BeginClassRegister(Type type, IntPtr L, LuaDLL.lua_CSFunction creator, int class_field_count, int static_getter_count, int static_setter_count)
        {
            LuaCall.Get(L).registering.creator = creator;
        }

        /// <summary>
        /// Hands the filled WrapInfo to WrapRegistry and ignores the translator. In XLua this step
        /// sets the class table's metatable and publishes that table under CS by the type's full
        /// name.
        /// </summary>
        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            WrapRegistry.Add(type, LuaCall.Get(L).registering);
        }

        /// <summary>
        /// XLua stores func in whichever table sits at stack index idx. Here idx only selects a
        /// WrapInfo dictionary: CLS_IDX, and any idx other than the three object ones, lands in
        /// classFields. A name registered twice keeps the later function.
        /// </summary>
        public static void RegisterFunc(IntPtr L, int idx, string name, LuaDLL.lua_CSFunction func)
        {
            var wrap = LuaCall.Get(L).registering;
            switch (idx)
            {
                case METHOD_IDX: wrap.methods[name] = func; break;
                case GETTER_IDX: wrap.getters[name] = func; break;
                case SETTER_IDX: wrap.setters[name] = func; break;
                default: wrap.classFields[name] = func; break;
            }
        }

        /// <summary>
        /// The idx argument is ignored here, unlike XLua, which stores obj in the table at stack
        /// index idx. Every object goes to classFields, where Class later sets it on the class
        /// table through ToLua.
        /// </summary>
        public static void RegisterObject(IntPtr L, ObjectTranslator translator, int idx, string name, object obj)
        {
            LuaCall.Get(L).registering.classFields[name] = obj;
        }
    }

    /// <summary>Runs every generated wrap's __Register once and hands their types to MoonSharp.</summary>
    internal static class WrapRegistry
    {
        private static readonly Dictionary<Type, WrapInfo> wraps = new Dictionary<Type, WrapInfo>();
        private static bool loaded;

        internal static WrapInfo Find(Type type)
        {
            WrapInfo wrap;
            return wraps.TryGetValue(type, out wrap) ? wrap : null;
        }

        internal static void Add(Type type, WrapInfo wrap)
        {
            wraps[type] = wrap;
        }

        private static WrapInfo Wrap(Type type)
        {
            WrapInfo wrap;
            if (!wraps.TryGetValue(type, out wrap))
            {
                wraps[type] = wrap = new WrapInfo();
            }
            return wrap;
        }

        private static int Depth(Type type)
        {
            return type == null ? 0 : 1 + Depth(type.BaseType);
        }

        internal static void EnsureLoaded()
        {
            lock (wraps)
            {
                if (loaded)
                {
                    return;
                }
                loaded = true;
                // MoonSharp takes any UnityEngine type for the engine and reaches for its Resources,
                // which the stand-in has not; it is told that it runs on plain .NET.
                var detector = typeof(MoonSharp.Interpreter.Platforms.PlatformAutoDetector);
                detector.GetMethod("AutoDetectPlatformFlags", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                detector.GetProperty("IsRunningOnUnity").GetSetMethod(true).Invoke(null, new object[] { false });
                UserData.RegistrationPolicy = InteropRegistrationPolicy.Automatic;
                var assemblies = AppDomain.CurrentDomain.GetAssemblies().Where(UsesXLua).ToArray();
                var registrar = new ObjectTranslator(null);
                foreach (var type in assemblies.SelectMany(a => a.GetTypes()).Where(t => t.Namespace == "XLua.CSObjectWrap"))
                {
                    var register = type.GetMethod("__Register", BindingFlags.Public | BindingFlags.Static);
                    if (register != null)
                    {
                        LuaCall.Run(registrar, L => { register.Invoke(null, new object[] { L }); return 0; }, new DynValue[0], new WrapInfo());
                    }
                }
                // The extension methods of the static classes marked for Lua are class fields of their
                // class and members of every type they extend; on a type, the most derived one wins.
                var extensions = assemblies.SelectMany(a => a.GetExportedTypes())
                    .Where(t => t.IsAbstract && t.IsSealed && (t.IsDefined(typeof(LuaCallCSharpAttribute)) || t.IsDefined(typeof(ReflectionUseAttribute))))
                    .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static)).Where(m => m.IsDefined(typeof(ExtensionAttribute))).ToList();
                foreach (var method in extensions)
                {
                    Wrap(method.DeclaringType).classFields[method.Name] = ObjectTranslator.Method(method);
                }
                foreach (var type in assemblies.SelectMany(a => a.GetExportedTypes()).Where(t => !t.ContainsGenericParameters))
                {
                    foreach (var method in extensions.Where(m => m.GetParameters()[0].ParameterType.IsAssignableFrom(type)).OrderBy(m => Depth(m.GetParameters()[0].ParameterType)))
                    {
                        Wrap(type).methods[method.Name] = ObjectTranslator.Method(method);
                    }
                }
                foreach (var pair in wraps)
                {
                    var standard = UserData.RegisterType(pair.Key);
                    UserData.UnregisterType(pair.Key);
                    UserData.RegisterType(pair.Key, new WrapDescriptor(pair.Value, standard));
                }
                var converters = Script.GlobalOptions.CustomConverters;
                converters.SetScriptToClrCustomConversion(DataType.Table, typeof(LuaTable), v => new LuaTable(v.Table));
                converters.SetScriptToClrCustomConversion(DataType.Function, typeof(LuaFunction), v => new LuaFunction(v));
                // A Lua string is its bytes: a byte[] reaches Lua one char per byte, as string.char
                // makes it; a string with a char above 255 (text from the source) gives its UTF-8.
                converters.SetScriptToClrCustomConversion(DataType.String, typeof(byte[]), v => v.String.Any(c => c > 255) ? Encoding.UTF8.GetBytes(v.String) : Encoding.Latin1.GetBytes(v.String));
                converters.SetClrToScriptCustomConversion(typeof(byte[]), (script, bytes) => DynValue.NewString(Encoding.Latin1.GetString((byte[])bytes)));
                foreach (var delegateType in assemblies.SelectMany(DelegateTypes).Distinct())
                {
                    var make = DelegateBridge.Factory(delegateType);
                    var invoke = delegateType.GetMethod("Invoke");
                    converters.SetScriptToClrCustomConversion(DataType.Function, delegateType, v => make(new LuaFunction(v)));
                    converters.SetClrToScriptCustomConversion(delegateType, (script, d) => ObjectTranslator.Of(script).Function(ObjectTranslator.Method(invoke, d)));
                }
            }
        }

        private static bool UsesXLua(Assembly a)
        {
            var own = typeof(WrapRegistry).Assembly;
            return !a.IsDynamic && (a == own || a.GetReferencedAssemblies().Any(n => n.Name == own.GetName().Name));
        }

        /// <summary>Every closed delegate type that a public member takes, holds or returns.</summary>
        private static IEnumerable<Type> DelegateTypes(Assembly a)
        {
            const BindingFlags all = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
            foreach (var type in a.GetExportedTypes().Where(t => !t.ContainsGenericParameters))
            {
                var used = type.GetMethods(all).SelectMany(m => m.GetParameters().Select(p => p.ParameterType).Concat(new[] { m.ReturnType }))
                    .Concat(type.GetConstructors().SelectMany(c => c.GetParameters().Select(p => p.ParameterType)))
                    .Concat(type.GetFields(all).Select(f => f.FieldType))
                    .Concat(type.GetProperties(all).Select(p => p.PropertyType));
                if (typeof(Delegate).IsAssignableFrom(type))
                {
                    used = used.Concat(new[] { type });
                }
                foreach (var t in used)
                {
                    if (typeof(MulticastDelegate).IsAssignableFrom(t) && t != typeof(MulticastDelegate) && !t.ContainsGenericParameters)
                    {
                        yield return t;
                    }
                }
            }
        }
    }

    /// <summary>Members registered by the wrap are served by it; the rest by MoonSharp's own descriptor.</summary>
    internal sealed class WrapDescriptor : IUserDataDescriptor
    {
        private readonly WrapInfo wrap;
        private readonly IUserDataDescriptor standard;

        internal WrapDescriptor(WrapInfo wrap, IUserDataDescriptor standard)
        {
            this.wrap = wrap;
            this.standard = standard;
        }

        public string Name { get { return standard.Name; } }
        public Type Type { get { return standard.Type; } }

        public DynValue Index(Script script, object obj, DynValue index, bool isDirectIndexing)
        {
            LuaDLL.lua_CSFunction f;
            if (obj != null && index.Type == DataType.String)
            {
                if (wrap.methods.TryGetValue(index.String, out f))
                {
                    return ObjectTranslator.Of(script).Function(f);
                }
                if (wrap.getters.TryGetValue(index.String, out f))
                {
                    return LuaCall.Run(ObjectTranslator.Of(script), f, new[] { UserData.Create(obj, this) }).ToScalar();
                }
            }
            return standard.Index(script, obj, index, isDirectIndexing);
        }

        public bool SetIndex(Script script, object obj, DynValue index, DynValue value, bool isDirectIndexing)
        {
            LuaDLL.lua_CSFunction f;
            if (obj != null && index.Type == DataType.String && wrap.setters.TryGetValue(index.String, out f))
            {
                LuaCall.Run(ObjectTranslator.Of(script), f, new[] { UserData.Create(obj, this), value });
                return true;
            }
            return standard.SetIndex(script, obj, index, value, isDirectIndexing);
        }

        public string AsString(object obj) { return standard.AsString(obj); }
        public DynValue MetaIndex(Script script, object obj, string metaname) { return standard.MetaIndex(script, obj, metaname); }
        public bool IsTypeCompatible(Type type, object obj) { return standard.IsTypeCompatible(type, obj); }
    }

    /// <summary>Makes a delegate of any type that calls a Lua function with its arguments.</summary>
    internal static class DelegateBridge
    {
        private static readonly MethodInfo invoke = typeof(LuaFunction).GetMethod("Invoke", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Func<LuaFunction, Delegate> Factory(Type delegateType)
        {
            var signature = delegateType.GetMethod("Invoke");
            var function = Expression.Parameter(typeof(LuaFunction), "function");
            var parameters = signature.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            var args = Expression.NewArrayInit(typeof(object), parameters.Select(p => Expression.Convert(p, typeof(object))));
            Expression body = Expression.Call(function, invoke, args, Expression.Constant(signature.ReturnType, typeof(Type)));
            if (signature.ReturnType != typeof(void))
            {
                body = Expression.Convert(body, signature.ReturnType);
            }
            var inner = Expression.Lambda(delegateType, body, parameters);
            return Expression.Lambda<Func<LuaFunction, Delegate>>(inner, function).Compile();
        }
    }
}
