// Replacement for XLua's LuaDLL: the calls that the generated wraps in src/XLua/CSObjectWrap make on
// the Lua stack. The IntPtr L names the current call (see LuaCall): arguments sit at 1..n, pushes
// become the call's results, and luaL_error raises a Lua error in the calling script. rapidjson is
// handed on to System.Text.Json.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using MoonSharp.Interpreter;

namespace XLua.LuaDLL
{
    public delegate int lua_CSFunction(IntPtr L);

    public static class Lua
    {
        public static int lua_gettop(IntPtr L) { return LuaCall.Get(L).args.Count; }

        public static LuaTypes lua_type(IntPtr L, int index)
        {
            switch (LuaCall.Get(L).Arg(index).Type)
            {
                case DataType.Void: return LuaTypes.LUA_TNONE;
                case DataType.Nil: return LuaTypes.LUA_TNIL;
                case DataType.Boolean: return LuaTypes.LUA_TBOOLEAN;
                case DataType.Number: return LuaTypes.LUA_TNUMBER;
                case DataType.String: return LuaTypes.LUA_TSTRING;
                case DataType.Table: return LuaTypes.LUA_TTABLE;
                case DataType.Function:
                case DataType.ClrFunction: return LuaTypes.LUA_TFUNCTION;
                case DataType.Thread: return LuaTypes.LUA_TTHREAD;
                default: return LuaTypes.LUA_TUSERDATA;
            }
        }

        public static bool lua_toboolean(IntPtr L, int index) { return LuaCall.Get(L).Arg(index).CastToBool(); }

        /// <summary>0 for anything that is not a number or a numeric string.</summary>
        public static double lua_tonumber(IntPtr L, int index) { return LuaCall.Get(L).Arg(index).CastToNumber() ?? 0; }

        /// <summary>Fractions are cut off; anything that is not a number reads as 0.</summary>
        public static int xlua_tointeger(IntPtr L, int index) { return (int)(long)lua_tonumber(L, index); }

        public static uint xlua_touint(IntPtr L, int index) { return (uint)(long)lua_tonumber(L, index); }

        /// <summary>Strings and numbers; null for anything else.</summary>
        public static string lua_tostring(IntPtr L, int index)
        {
            var v = LuaCall.Get(L).Arg(index);
            return v.Type == DataType.String || v.Type == DataType.Number ? v.CastToString() : null;
        }

        public static bool xlua_is_eq_str(IntPtr L, int index, string str)
        {
            var v = LuaCall.Get(L).Arg(index);
            return v.Type == DataType.String && v.String == str;
        }

        public static void lua_pushboolean(IntPtr L, bool b) { LuaCall.Get(L).results.Add(DynValue.NewBoolean(b)); }
        public static void lua_pushnumber(IntPtr L, double number) { LuaCall.Get(L).results.Add(DynValue.NewNumber(number)); }
        public static void xlua_pushinteger(IntPtr L, int value) { lua_pushnumber(L, value); }
        public static void xlua_pushuint(IntPtr L, uint value) { lua_pushnumber(L, value); }

        public static void lua_pushstring(IntPtr L, string str)
        {
            LuaCall.Get(L).results.Add(str == null ? DynValue.Nil : DynValue.NewString(str));
        }

        /// <summary>The error is raised in the calling script once the wrap function returns.</summary>
        public static int luaL_error(IntPtr L, string message)
        {
            // The native luaL_error never returns, but here the wrap goes on running after it, and
            // a second call in the same wrap replaces the first message.
            LuaCall.Get(L).error = message;
            return 0;
        }

        /// <summary>Pushes the rapidjson module: encode(value) and decode(text).</summary>
        public static int LoadRapidJson(IntPtr L)
        {
            var call = LuaCall.Get(L);
            var script = call.translator.script;
            var module = new Table(script);
            // Only the first argument is read, so lua-rapidjson's options table for encode, for
            // pretty printing or sorted keys, has no effect here.
            module.Set("encode", DynValue.NewCallback((c, a) => DynValue.NewString(Encode(a[0])), "encode"));
            module.Set("decode", DynValue.NewCallback((c, a) => Decode(script, JsonDocument.Parse(a[0].CastToString()).RootElement), "decode"));
            call.results.Add(DynValue.NewTable(module));
            return 1;
        }

        private static string Encode(DynValue value)
        {
            var stream = new MemoryStream();
            using (var writer = new Utf8JsonWriter(stream))
            {
                Write(writer, value);
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        private static void Write(Utf8JsonWriter writer, DynValue value)
        {
            switch (value.Type)
            {
                case DataType.Boolean:
                    writer.WriteBooleanValue(value.Boolean);
                    break;
                case DataType.Number:
                    if (value.Number == Math.Floor(value.Number) && Math.Abs(value.Number) < 1e15)
                    {
                        writer.WriteNumberValue((long)value.Number);
                    }
                    else
                    {
                        writer.WriteNumberValue(value.Number);
                    }
                    break;
                case DataType.String:
                    writer.WriteStringValue(value.String);
                    break;
                case DataType.Table:
                    var table = value.Table;
                    // A table whose keys are exactly 1..n is an array.
                    if (table.Length > 0 && table.Pairs.Count() == table.Length)
                    {
                        writer.WriteStartArray();
                        for (var i = 1; i <= table.Length; i++)
                        {
                            Write(writer, table.Get(i));
                        }
                        writer.WriteEndArray();
                    }
                    else
                    {
                        writer.WriteStartObject();
                        foreach (var pair in table.Pairs)
                        {
                            writer.WritePropertyName(pair.Key.CastToString());
                            Write(writer, pair.Value);
                        }
                        writer.WriteEndObject();
                    }
                    break;
                case DataType.Nil:
                case DataType.Void:
                    writer.WriteNullValue();
                    break;
                default:
                    throw new ScriptRuntimeException("rapidjson.encode: cannot encode a " + value.Type.ToString().ToLowerInvariant());
            }
        }

        private static DynValue Decode(Script script, JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new Table(script);
                    foreach (var p in element.EnumerateObject())
                    {
                        obj.Set(p.Name, Decode(script, p.Value));
                    }
                    return DynValue.NewTable(obj);
                case JsonValueKind.Array:
                    var array = new Table(script);
                    foreach (var item in element.EnumerateArray())
                    {
                        array.Append(Decode(script, item));
                    }
                    return DynValue.NewTable(array);
                case JsonValueKind.String:
                    return DynValue.NewString(element.GetString());
                case JsonValueKind.Number:
                    return DynValue.NewNumber(element.GetDouble());
                case JsonValueKind.True:
                    return DynValue.True;
                case JsonValueKind.False:
                    return DynValue.False;
                // JSON null decodes to nil here, so an object member holding null is missing from
                // the table; lua-rapidjson decodes null to its rapidjson.null value instead.
                default:
                    return DynValue.Nil;
            }
        }
    }
}
