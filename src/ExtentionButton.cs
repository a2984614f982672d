/*
 * A Button subclass that plays an optional click sound through LuaManager.playAudioFunc and
 * forwards clicks to a settable onClickCallback, through an onClick listener registered once in
 * the constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using UnityEngine.Events;
using XLua;


public class ExtentionButton : Button
{
    public AudioClip audioClip = null;

    private System.Action m_onClickCallback;

    // 使用新的ClickEvent
    private Button.ButtonClickedEvent m_OnNewClick = new Button.ButtonClickedEvent();


    public ExtentionButton() : base()
    {
        // The listener plays the sound and calls the callback only when a callback is set, so a
        // click with no callback plays nothing here.
        onClick.AddListener(() =>
        {
            Debug.Log("onClick");
            if (m_onClickCallback != null) {
                playAudio();
                m_onClickCallback();
            }
            
        });
    }

    //原OnPointerClick onClick  會播兩次
    private void playAudio() {
        // Both the clip and the Lua-side play function must be present, or nothing plays.
        if (audioClip != null && LuaManager.playAudioFunc != null)
        {
            LuaManager.playAudioFunc(audioClip);
        }
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        Debug.Log("OnPointerClick");
        playAudio();
        base.OnPointerClick(eventData);
    }

    public virtual void OnSubmit(BaseEventData eventData)
    {
        Debug.Log("OnSubmit");
        playAudio();
        base.OnSubmit(eventData);
    }

    public System.Action onClickCallback
    {
        get { return this.m_onClickCallback; }
        set { this.m_onClickCallback = value; }
    }

}
