/*
 * Startup component that decides whether cached hot-update files under persistentDataPath/update
 * may still be used, then starts the UI and Lua. Awake keeps the object across scenes, builds the
 * signature checker and starts two checks. RemoveHotUpdateResWhenAppUpdate compares the installed
 * app version with the one recorded in update/appVersion. CompareVersion compares the signed
 * version file in update with the one packaged in StreamingAssets. A stale cache is renamed to
 * update_del at once and deleted on a background thread. StartGame then waits for a network and
 * adds VersionUI and LuaManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using landavio;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Compare returns a positive value when the argument is newer: "1.2.3" against "1.2.5" gives 5 - 3
/// = 2. Different part counts return the count difference before any number is compared, so "1.9"
/// against "1.0.0" gives 1. An empty own ver returns 1, and non-numeric parts make int.Parse throw.
/// </summary>
class Ver
{
    public string ver = string.Empty;

    public int Compare(Ver other)
    {
        if (ver.Equals(other.ver))
        {
            return 0;
        }

        if (string.IsNullOrEmpty(ver))
        {
            return 1;
        }

        if (string.IsNullOrEmpty(other.ver))
        {
            return -1;
        }

        var ov = ver.Split('.');//老版本
        var nv = other.ver.Split('.');//新版本

        var n = nv.Length - ov.Length;

        if (n != 0)
        {
            return n;
        }

        for (var i = 0; i < ov.Length; ++i)
        {
            n = int.Parse(nv[i]) - int.Parse(ov[i]);

            if (n != 0)
            {
                return n;
            }
        }

        return 0;
    }
}
/// <summary>
/// Filled by JsonUtility from the update/appVersion file.
/// </summary>
class AppVersion
{
    public string appVer;
}
public class VersionCheck : MonoBehaviour
{
    /// <summary>
    /// Base64 text that Signature imports as a CSP key blob; Awake passes it to Util.Init before
    /// any VerifyRsa call.
    /// </summary>
    public static string cfg_ras = "BgIAAACkAABSU0ExAAQAABEAAAC/O+ZalAJyTr099SFJ1ZLbIymKrWRQDeA137aKxKWWD0S/0KLiisCsB1jjbmrSB8mbfglLVK/kjTL/U1cfJU102GR6ByGL9jPWvm5MJyPYqXB4xBlBJ06ocU3tLJYLv8WEF03viOWI2DmvDUstLJmU7pACp6KojgxANzeWc+1a3w==";
    /// <summary>
    /// Static and set only in Awake, so it is null before Awake runs.
    /// </summary>
    public static string UpdatePath;
    private string DelUpdatePath;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Util.Init(cfg_ras);

        UpdatePath = Application.persistentDataPath + "/update";
        DelUpdatePath = Application.persistentDataPath + "/update_del";
        appVersioFileName = "/appVersion";
        var localAssetVersionPath = UpdatePath + "/version";
        StartCoroutine(RemoveHotUpdateResWhenAppUpdate());
        // With no cached version file there is nothing to compare, so the game starts at once.
        if (!File.Exists(localAssetVersionPath))
        {
            StartCoroutine(StartGame());
            return;
        }

        var bytes = File.ReadAllBytes(localAssetVersionPath);

        // A null result means the file is unsigned, shorter than the signature or fails
        // verification; the cache is then left in place and the game starts.
        bytes = Util.VerifyRsa(bytes);

        if (bytes == null)
        {
            StartCoroutine(StartGame());
            return;
        }

        var updateVerJson = System.Text.Encoding.UTF8.GetString(bytes);
        StartCoroutine(CompareVersion(updateVerJson));
    }
    //比对版本
    IEnumerator CompareVersion(string updateVerJson)
    {
        byte[] bytes = null;
        var streamingAssetVersionPath = Application.streamingAssetsPath + "/version";
        // Read through WWW rather than File, because on some platforms StreamingAssets lies inside
        // a compressed package that File APIs cannot open.
        var www = new WWW(streamingAssetVersionPath);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            bytes = www.bytes;
        }

        // If loading failed, bytes is still null, so VerifyRsa returns null and the branch below
        // starts the game.
        bytes = Util.VerifyRsa(bytes);

        if (bytes == null)
        {
            StartCoroutine(StartGame());
            yield break;
        }

        var verJson = System.Text.Encoding.UTF8.GetString(bytes);

        if (verJson.Equals(updateVerJson))
        {
            StartCoroutine(StartGame());
            yield break;
        }

        var updateVer = JsonUtility.FromJson<Ver>(updateVerJson);
        var ver = JsonUtility.FromJson<Ver>(verJson);
        // ver is the packaged version and updateVer the cached one. Packaged "1.0.5" against
        // cached "1.0.3" gives 3 - 5 = -2, so the cache is moved away.
        var result = ver.Compare(updateVer);
        //包内版本号大, 直接重命名用更新目录, 保证新资源被加载【资源更新重启解决】
        //包内版本号小, 热更新保证被加压到更新目录即可【更新重启游戏解决】
        if (result < 0 && Directory.Exists(UpdatePath))
        {
            var oldDic = new DirectoryInfo(UpdatePath);
            // Clears any leftover update_del first, because Directory.MoveTo throws when the
            // destination already exists.
            FileUtil.DeleteDir(DelUpdatePath);
            // The rename empties UpdatePath at once, so the slow recursive delete can run on a
            // thread while startup continues.
            oldDic.MoveTo(DelUpdatePath);
            var t = new Thread(DeleteUpdate);
            t.Start();
        }

        StartCoroutine(StartGame());
    }
    private string appVersioFileName;
    /// <summary>
    /// Any read error on update/appVersion, including a missing file, discards the whole update
    /// folder. Otherwise Compare(installed, cached) is negative when the installed app is newer:
    /// "2.1" against "2.0" gives 0 - 1 = -1.
    /// </summary>
    IEnumerator RemoveHotUpdateResWhenAppUpdate()
    {
        var bytes = new byte[10];
        var appVerPath = UpdatePath + appVersioFileName;
        var www = new WWW(appVerPath);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            bytes = www.bytes;
        }
        else
        {
            var updateDir = new DirectoryInfo(UpdatePath);
            if (updateDir.Exists)
            {
                FileUtil.DeleteDir(DelUpdatePath);
                updateDir.MoveTo(DelUpdatePath);
                var thread = new Thread(DeleteUpdate);
                thread.Start();
            }
            yield break;
        }
        var appVerJson = System.Text.Encoding.UTF8.GetString(bytes);
        var appVer = JsonUtility.FromJson<AppVersion>(appVerJson);

        var offset = Compare(Application.version, appVer.appVer);
        if (offset < 0 && Directory.Exists(UpdatePath))
        {
            var oldDic = new DirectoryInfo(UpdatePath);
            FileUtil.DeleteDir(DelUpdatePath);
            oldDic.MoveTo(DelUpdatePath);
            var t = new Thread(DeleteUpdate);
            t.Start();
        }
    }

    /// <summary>
    /// Runs on a worker thread, so it touches only the file system and no Unity objects.
    /// </summary>
    private void DeleteUpdate()
    {
        FileUtil.DeleteDir(DelUpdatePath);
    }
    /// <summary>
    /// Polls every 0.2 s until the device reports any reachability, then adds the UI and Lua
    /// components. Setting enabled to false does not stop coroutines that are already running.
    /// </summary>
    IEnumerator StartGame()
    {
        while (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("等待网络");
            yield return new WaitForSeconds(0.2f);
        }
        gameObject.AddComponent<VersionUI>();
        gameObject.AddComponent<LuaManager>();
        enabled = false;
    }

    /// <summary>
    /// Returns oldVer's parts minus newVer's parts, so a negative result means the first argument
    /// is higher.
    /// </summary>
    private int Compare(String newVer, String oldVer)
    {

        if (newVer == oldVer) return 0;
        if (string.IsNullOrEmpty(newVer)) return 1;
        if (string.IsNullOrEmpty(oldVer)) return -1;
        string[] nv = newVer.Split('.');//安装包或上次热更新 版本
        string[] ov = oldVer.Split('.');//最新 热更新 版本

        int length = ov.Length - nv.Length;
        //位数不同直接返回
        if (length != 0)
        {
            return length;
        }

        for (var i = 0; i < nv.Length; ++i)
        {
            length = int.Parse(ov[i]) - int.Parse(nv[i]);

            if (length != 0)
            {
                return length;
            }
        }

        return 0;
    }
}
