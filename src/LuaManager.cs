/*
 * A Unity component that owns one static xLua environment: Awake builds it, adds rapidjson and a
 * custom module loader, and Start runs the main module. Each required module is read from the
 * update directory if the file exists there, otherwise from StreamingAssets. It then goes through
 * the signature check and XXTEA decryption before xLua receives it, and VerifyBundle applies the
 * same two steps to downloaded asset bundles. Update calls luaEnv.Tick at most once per GCInterval
 * and passes frame time to a scheduler that Lua registers. Lua also registers pause, resume, audio
 * and token callbacks through the static setters.
 */
using UnityEngine;
using System.IO;
using XLua;
using System;

[LuaCallCSharp]
public class LuaManager : MonoBehaviour
{

    /// <summary>
    /// Static and compared against Time.time, so the tick throttle is shared by every instance.
    /// </summary>
    internal static float lastGCTime = 0;
    internal const float GCInterval = 1;//1 second 

    public static LuaEnv luaEnv;
    internal static Action<float> scheduler;

    internal static Action pauseFunc;
    internal static Action resumeFunc;

    internal static Action<AudioClip> playAudioFunc;

    internal static Action<string> tokenFunc;

    internal bool isPause;
    internal bool isFocus;

    public static void setScheduler(Action<float> func){
        scheduler = func;
    }
    public static void setPauseFunc(Action func){
        pauseFunc = func;
    }
    public static void setResumeFunc(Action func){
        resumeFunc = func;
    }
    public static void setPlayAudioFunc(Action<AudioClip> func){
        playAudioFunc = func;
    }
    public static void setFirebaseToken(Action<string> func){
        tokenFunc = func;
    }

    /// <summary>
    /// Created in Awake; both CustomLoader and the static VerifyBundle depend on it, so a
    /// LuaManager must have woken before either runs.
    /// </summary>
    internal static landavio.Signature sign;

    private string LuaStreamingPath;

    private string LuaUpdatePath;

    internal static string XXTEA_KEY = "YOUR_XXTEA_KEY";

    public static string key_ras = "BgIAAACkAABSU0ExAAQAABEAAADBSEACEnsPaJ8ggx4bBXLFpetc18yyXcSiVYMPn98BMmtFrmKS+A0RsGyB8oHHmgwVj8Y3xobrPb7/vSL6SbG2DjcQRfiPqp9ZPgWN0UNFIzD/2yEibgSIE3m73P66v7/mPB456DpPKBqbNoIPFuhovihLdAmK9XRLn4lEvVlalA==";

    void Awake(){
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        LuaStreamingPath = Application.streamingAssetsPath + "/lua/";
        LuaUpdatePath = VersionCheck.UpdatePath + "/lua/";

        Application.targetFrameRate = 30;
        isPause = false;
        isFocus = false;

        Debug.Log("设备唯一标识符:" + SystemInfo.deviceUniqueIdentifier);
        Debug.Log("Application.persistentDataPath:" + Application.persistentDataPath);
        Debug.Log("平台："+ Application.platform.ToString());

        luaEnv = new LuaEnv();
        luaEnv.AddBuildin ("rapidjson", XLua.LuaDLL.Lua.LoadRapidJson);


        //公钥验签部分
        sign = new landavio.Signature (key_ras);

        // Registered after sign exists, because the loader calls sign.Verify on every module.
        luaEnv.AddLoader (CustomLoader);

    }

    void Start(){
        // "chunk" is the name xLua uses for this snippet in error messages.
        luaEnv.DoString ("require 'main'", "chunk",null);
    }

    /// <summary>
    /// Resolves a module name to a file, hands the resolved path back through filepath, and returns
    /// the verified, decrypted bytes.
    /// </summary>
    private byte[] CustomLoader(ref string filepath)
    {
        byte[] src = new byte[0];

        // Dots become folders: "ui.login" turns into "ui/login", then ".txt" is appended.
        string name = filepath.Replace ('.', '/');

        string path = LuaUpdatePath + name + ".txt";
        if (!System.IO.File.Exists (path)) {
            path = LuaStreamingPath + name + ".txt";
            filepath = path;
            // StreamingAssets is read through WWW instead of File, since on some platforms that
            // folder sits inside the app package.
            src = LoadBytesAsync (path);
        } else {
            filepath = path;
            src = System.IO.File.ReadAllBytes (path);
        }

        // Verification runs on the bytes as stored, and decryption only runs after it.
        src = sign.Verify(src);

        src = landavio.XXTEA.Decrypt (src, XXTEA_KEY);

        return DecodeLuaBytes(src);
    }

    private byte[] LoadBytesAsync(string lua_path)
    {
        // The loop spins until the WWW finishes, so the calling thread blocks; on error it logs
        // and returns null.
        WWW ww = new WWW(lua_path);

        while (true)
        {
            if (ww.isDone)
                break;
        }

        if (string.IsNullOrEmpty(ww.error))
        {
            return ww.bytes;
        }
        else
        {
            Debug.Log(ww.error);
        }
        return null;
    }

    private byte[] DecodeLuaBytes(byte[] bytes)
    {
       return bytes;
    }

	/// <summary>
	/// Example: with lastGCTime 3.0 and Time.time 4.05, the gap 1.05 exceeds 1, so the environment
	/// ticks and lastGCTime becomes 4.05.
	/// </summary>
	void Update () {
        //让垃圾回收那段降低频率，每秒回收一次
        if (Time.time - LuaManager.lastGCTime > GCInterval)
        {
            luaEnv.Tick();
            LuaManager.lastGCTime = Time.time;
        }

        if(scheduler != null) {
            scheduler(Time.deltaTime);
        }
	}

    /// <summary>
    /// true calls pauseFunc and false calls resumeFunc; a callback Lua has not set is skipped.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
        Debug.Log("应用Pause:  "+ pauseStatus);
        if(pauseStatus){
            if(pauseFunc != null){
                pauseFunc();
            }
        }else if (!pauseStatus){
            if(resumeFunc != null){
                resumeFunc();
            }
        }
    }

    void OnApplicationFocus(bool hasFocus) {
    }

    void Destroy(){
        luaEnv.Dispose();
    }

    /// <summary>
    /// A null result from Verify only logs the bundle URL before decryption runs. Reading
    /// assetBundle right after LoadFromMemoryAsync makes Unity finish the load before it returns.
    /// </summary>
    public static AssetBundle VerifyBundle(WWW www) {
        byte[] data = www.bytes;
        data = sign.Verify(data);
        if(data == null){
            Debug.Log(www.url);
        }

        data = landavio.XXTEA.Decrypt(data, XXTEA_KEY);

        AssetBundleCreateRequest request = AssetBundle.LoadFromMemoryAsync(data);
        return request.assetBundle;
    }
}
