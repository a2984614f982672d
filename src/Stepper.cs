/*
 * Page stepper that shows "current/total" in a "txt" child, with "prevBtn" and "nextBtn" children
 * found in Awake. Each click moves the page, then reapplies it through SetTotalValue. That call
 * bounds the page, refreshes text and buttons, and passes the page to the callback from Init.
 */
using UnityEngine;
using UnityEngine.UI;
using XLua;

[LuaCallCSharp(XLua.GenFlag.No)]
public class Stepper : MonoBehaviour
{
    private Text txt;

    private Button nextBtn;
    private Button prevBtn;
    private int pageCurValue = 1;
    private int pageTotalValue = 1;

    private System.Action<int> onChangePageValue = null;

    // Use this for initialization
    void Awake()
    {
        txt = transform.Find("txt").GetComponent<Text>();

        nextBtn = transform.Find("nextBtn").GetComponent<Button>();
        nextBtn.onClick.AddListener(() =>
        {
            OnClickButtons(nextBtn.gameObject);
        });

        prevBtn = transform.Find("prevBtn").GetComponent<Button>();
        prevBtn.onClick.AddListener(() =>
        {
            OnClickButtons(prevBtn.gameObject);
        });

        txt.transform.SetAsLastSibling();
    }

    private void OnClickButtons(GameObject sender)
    {
        // Buttons are told apart by GameObject name, so renaming them stops clicks from changing
        // the page.
        if (sender.name == "prevBtn")
        {
            pageCurValue--;
        }
        else if (sender.name == "nextBtn")
        {
            pageCurValue++;
        }
        SetTotalValue(pageCurValue, pageTotalValue);
    }

    public void Init(System.Action<int> luafunc)
    {
        onChangePageValue = luafunc;
    }

    public void SetTotalValue(int current, int total)
    {
        pageTotalValue = total > 0 ? total : 1;
        // An out-of-range page falls back to 1 instead of being clamped: current 5 with total 3
        // shows "1/3".
        pageCurValue = current > 0 && current <= total ? current : 1;
        txt.text = pageCurValue + "/" + pageTotalValue;
        prevBtn.interactable = (pageCurValue > 1);
        nextBtn.interactable = (pageCurValue < pageTotalValue);
        // Fires on every call, even when the page number is unchanged.
        if (onChangePageValue != null)
        {
            onChangePageValue(pageCurValue);
        }
    }
}
