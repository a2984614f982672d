/*
 * Treats a list of toggles as a one-of-many choice, recolouring the matching labels and reporting
 * the chosen 1-based index to a callback set by Init. Start hooks every toggle's change event.
 * When a toggle turns on, the first toggle found on is passed to OnSelect. OnSelect can also be
 * called directly, and ShowNum hides toggles past a count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using XLua;

[LuaCallCSharp(XLua.GenFlag.No)]
public class RadioButtonGroup : MonoBehaviour
{
    private System.Action<int> onClick = null;

    [SerializeField]
    public bool outline = false;
    public List<Toggle> toggleList = new List<Toggle>();
    public List<Text> textList = new List<Text>();

    /// <summary>
    /// Stays -1 until the first selection; later values are 1-based.
    /// </summary>
    private int selectedIndex = -1;

    [SerializeField]
    public Color defaultColor = Color.white;
    [SerializeField]
    public Color defaultOutlineColor = Color.black;
    public Color highlightColor = Color.yellow;
    public Color highlightOutlineColor = Color.black;

    // Use this for initialization
    void Start()
    {
        ToggleGroup toggleGroup = transform.GetComponent<ToggleGroup>();
        if(toggleGroup == null)
        {
            Debug.LogError("ToggleGroup为空");
        }


        if (toggleList.Count == 0)
        {
            Debug.LogError("Toggle为空");
            return;
        }

        for (int i = 0; i < toggleList.Count; i++)
        {
            toggleList[i].onValueChanged.AddListener(OnVauelChanged);
        }
    }

    private void OnVauelChanged(bool isOn)
    {
        if(isOn)
        {
            for (int i = 0; i < toggleList.Count; i++)
            {
                if (toggleList[i].isOn == true)
                {
                    // The loop index is 0-based while OnSelect takes 1-based values, hence i + 1.
                    OnSelect(i + 1);
                    break;
                }
            }
        }
    }

    public void Init(System.Action<int> luafunc)
    {
        onClick = luafunc;
    }

    public int GetSelectedIndex()
    {
        return selectedIndex;
    }

    public void OnSelect(int index)
    {
        for (int i = 0; i < toggleList.Count; i++)
        {
            // An index of 0 or one beyond the count turns every toggle off.
            toggleList[i].isOn = i == index - 1;
            if (textList.Count > i)
            {
                textList[i].color = i == index - 1 ? highlightColor : defaultColor;
                if (outline)
                {
                    Outline outlineComponent = textList[i].GetComponent<Outline>();
                    // With outline on, each listed label needs an Outline component, because the
                    // result is used without a check.
                    outlineComponent.effectColor = i == index - 1 ? highlightOutlineColor : defaultOutlineColor;
                }
            }
        }
        // The callback fires only when the index changes, so reselecting the current entry stays
        // silent, as does the nested call that setting isOn can cause.
        if (selectedIndex != index)
        {
            selectedIndex = index;
            if (onClick != null)
            {
                onClick(index);
            }
        }
    }

    public void ShowNum(int num)
    {
        // Negative or too-large counts show all toggles; with five toggles, 3 shows the first
        // three.
        if (num < 0 || num > toggleList.Count)
        {
            num = toggleList.Count;
        }

        for (int i = 0; i < toggleList.Count; i++)
        {
            if (i < num)
            {
                toggleList[i].gameObject.SetActive(true);
            }
            else
            {
                toggleList[i].gameObject.SetActive(false);
            }
        }
    }
}
