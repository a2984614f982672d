using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, with the device's folders in a fresh temporary folder and
/// the game's public keys set to the tests' own key pair.
/// </summary>
public abstract class SceneTest : IDisposable
{
    private static readonly RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024);
    protected readonly string dir = Path.Combine(Path.GetTempPath(), "scene-" + Guid.NewGuid().ToString("N"));

    protected SceneTest()
    {
        EngineHost.Reset();
        EngineHost.PersistentDataPath = Directory.CreateDirectory(Path.Combine(dir, "persistent")).FullName;
        EngineHost.StreamingAssetsPath = Directory.CreateDirectory(Path.Combine(dir, "streaming")).FullName;
        VersionCheck.cfg_ras = LuaManager.key_ras = Convert.ToBase64String(rsa.ExportCspBlob(false));
    }

    public void Dispose()
    {
        EngineHost.Reset();
        Directory.Delete(dir, true);
    }

    protected static byte[] Signed(byte[] payload)
    {
        return rsa.SignData(payload, SHA1.Create()).Concat(payload).ToArray();
    }

    protected static byte[] Signed(string text)
    {
        return Signed(Encoding.UTF8.GetBytes(text));
    }

    /// <summary>A Lua file as the game ships it: encrypted with XXTEA, then signed.</summary>
    protected static byte[] LuaFile(string source)
    {
        return Signed(landavio.XXTEA.Encrypt(Encoding.UTF8.GetBytes(source), LuaManager.XXTEA_KEY));
    }

    protected void WriteFile(string path, byte[] bytes)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, bytes);
    }

    protected static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var child = new GameObject(name, components);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    protected static void Frames(int count, float deltaTime = 1 / 30f)
    {
        EngineHost.RunFrames(count, deltaTime);
    }

    /// <summary>Runs frames until the condition holds, giving other threads time between them.</summary>
    protected static bool RunUntil(Func<bool> condition, float deltaTime = 1 / 30f, int frames = 300)
    {
        for (var i = 0; i < frames && !condition(); i++)
        {
            EngineHost.RunFrame(deltaTime);
            System.Threading.Thread.Sleep(10);
        }
        return condition();
    }

    protected static bool Logged(string text)
    {
        return EngineHost.Logs.Any(l => l.Contains(text));
    }
}
