// Stand-in for the engine's Debug log, JsonUtility, WWW and AssetBundle. The log goes to the console
// and to EngineHost.Logs; JsonUtility hands on to System.Text.Json; WWW reads local files only.
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            EngineHost.AddLog(Convert.ToString(message));
        }

        public static void LogError(object message)
        {
            EngineHost.AddLog("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            EngineHost.AddLog("Exception: " + exception);
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { AddSerializeFields } },
        };

        /// <summary>Fills public fields and [SerializeField] ones, nested [Serializable] classes and lists included.</summary>
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }

        private static void AddSerializeFields(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
            {
                return;
            }
            foreach (var field in info.Type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (field.IsDefined(typeof(SerializeField)))
                {
                    var property = info.CreateJsonPropertyInfo(field.FieldType, field.Name);
                    property.Get = field.GetValue;
                    property.Set = field.SetValue;
                    info.Properties.Add(property);
                }
            }
        }
    }

    public class WWW
    {
        /// <summary>Reads a local path or file:// URL at once.</summary>
        public WWW(string url)
        {
            this.url = url;
            var path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            try
            {
                bytes = File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public string url { get; private set; }
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return true; } }
    }

    public class AssetBundle : Object
    {
        /// <summary>The bytes the bundle was loaded from; reading assets out of them is the engine's work.</summary>
        public byte[] bytes { get; private set; }

        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
        {
            return new AssetBundleCreateRequest { assetBundle = new AssetBundle { bytes = binary } };
        }
    }

    public class AssetBundleCreateRequest
    {
        public AssetBundle assetBundle { get; internal set; }
    }
}
