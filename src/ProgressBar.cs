/*
 * Fills a bar under a "Mask" child from a 0–1 fraction, either by resizing the mask width (type 1)
 * or by sliding the bar horizontally (any other type). Awake caches both transforms and the bar's
 * starting width, so SetPercent works only after Awake has run.
 */
using UnityEngine;
using UnityEngine.UI;
using XLua;

[LuaCallCSharp(XLua.GenFlag.No)]
public class ProgressBar : MonoBehaviour
{
    [SerializeField]
    public int type = 0;
    private float totalWidth;
    private RectTransform mask;
    private RectTransform bar;
    [SerializeField]
    public string lrDirection = "LR";

    void Awake()
    {
        mask = transform.Find("Mask").GetComponent<RectTransform>();
        bar = transform.Find("Mask/Bar").GetComponent<RectTransform>();
        // The bar's starting width is the full-length value for both modes.
        totalWidth = bar.sizeDelta.x;
    }

    public int Type
    {
        get
        {
            return type;
        }
        set
        {
            type = value;
        }
    }

    public void SetPercent(float percent)
    {
        if(percent < 0)
        {
            percent = 0;
        }

        if(percent > 1)
        {
            percent = 1;
        }
        // Example: a width of 200 and 0.25 give 50, and "RL" mode turns this into -50.
        float pos = percent * totalWidth;
        //宽度伸缩
        if(type == 1)
        {
            Vector2 size = mask.sizeDelta;
            size.x = pos;
            mask.sizeDelta = size;
        }
        else
        {
            //滚动
            Vector2 position = bar.anchoredPosition;
            if (lrDirection == "RL")
            {
                //从右到左
                pos = -pos;
            }
            position.x = pos;
            bar.anchoredPosition = position;
        }
    }

    public void SetPercent(float current, float total)
    {
        float percent = 0;
        // A zero total gives 0 instead of a division by zero.
        if (current != 0 && total != 0)
        {
            percent = current / total;
        }
        SetPercent(percent);
    }
}
