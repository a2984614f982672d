/*
 * Drives the scene object named LoadingPanel. Start resets its labels and progress bar and wires
 * the retry button. Static methods let other code set text and progress, run a 10-second tween
 * that fills the bar, or hide the panel. The panel references live in static fields, so the static
 * methods need Start to have run first. Each method that writes text or progress first kills a
 * playing tween, so the tween cannot overwrite the value just set.
 */
using landavio;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class VersionUI : MonoBehaviour
{
    public static Transform btn;
    public static Transform loadingPanelTrans;
    public static Tween tween;
    void Start()
    {
        loadingPanelTrans = GameObject.Find("LoadingPanel").transform;
        var stateLbl = loadingPanelTrans.Find("stateLbl").GetComponent<Text>();
        var speedLbl = loadingPanelTrans.Find("speedLbl").GetComponent<Text>();
        var progressBar = loadingPanelTrans.Find("Loading").GetComponent<ProgressBar>();
        var canvas = loadingPanelTrans.GetComponent<Canvas>();
        stateLbl.gameObject.SetActive(true);
        speedLbl.gameObject.SetActive(true);
        progressBar.gameObject.SetActive(true);
        canvas.gameObject.SetActive(true);
        stateLbl.text = "Checking resources";
        speedLbl.text = string.Empty;
        progressBar.SetPercent(0f);
        // Sorting order -1 draws this canvas behind canvases left at the default order 0.
        canvas.sortingOrder = -1;

        btn = loadingPanelTrans.Find("btnRetry");
        // Hides the button and runs the Lua chunk "Ver.again()", then animates the bar while that
        // work proceeds.
        btn.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(()=> {
            btn.gameObject.SetActive(false);
            LuaManager.luaEnv.DoString("Ver.again()");
            showTween();
        });
        btn.gameObject.SetActive(false);
        btn.localScale = Vector3.one;
    }
    public static void onProgress(float value) {
        loadingPanelTrans.Find("Loading").GetComponent<ProgressBar>().SetPercent(value);
    }
    public static void showTween() {
        if (tween!=null&&tween.IsPlaying()) {
            // Kill(false) stops the tween where it is instead of jumping to its end value.
            tween.Kill(false);
        }
        
        // DOTween calls onProgress every frame with a value going from 0 to 1 over 10 seconds.
        tween =DOTween.To(onProgress, 0, 1, 10);
    }
    public static void setversionUIString(string str1, string str2)
    {
        if (tween != null && tween.IsPlaying())
        {
            tween.Kill(false);
        }
        // A missing label is skipped here; Transform's implicit bool conversion is false for null.
        if (loadingPanelTrans.Find("stateLbl")){
            loadingPanelTrans.Find("stateLbl").GetComponent<Text>().text = str1;
        }
        if (loadingPanelTrans.Find("speedLbl"))
        {
            loadingPanelTrans.Find("speedLbl").GetComponent<Text>().text = str2;
        }
        
    }

    public static void setversionUILoading(float pc)
    {
        if (tween != null && tween.IsPlaying())
        {
            tween.Kill(false);
        }
        loadingPanelTrans.Find("Loading").GetComponent<ProgressBar>().SetPercent(pc);
    }

    public static void hideLoadingPanel(string str)
    {
        if (tween != null && tween.IsPlaying())
        {
            tween.Kill(false);
        }
        
        if (!string.IsNullOrEmpty(str))
        {
            loadingPanelTrans.Find("stateLbl").GetComponent<Text>().text = str;
        }
        // Hides the speed label, the panel's EventSystem and the retry button, but leaves the
        // panel, the state label and the bar visible.
        loadingPanelTrans.Find("speedLbl").gameObject.SetActive(false);
        loadingPanelTrans.Find("EventSystem").gameObject.SetActive(false);
        btn.gameObject.SetActive(false);
    }

    public static void showTryAgainCheckUpate()
    {
        btn.gameObject.SetActive(true);
    }
    void Update()
    {

    }
}
