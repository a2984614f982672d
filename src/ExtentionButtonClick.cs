/*
 * Plays the assigned AudioClip through LuaManager.playAudioFunc when playAudio is called, and does
 * nothing if either is missing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using XLua;

public class ExtentionButtonClick : MonoBehaviour
{
    public AudioClip audioClip = null;

    public void playAudio()
    {
        Debug.Log("Button Clicked. TestClick.");
        if (audioClip != null && LuaManager.playAudioFunc != null)
        {
            LuaManager.playAudioFunc(audioClip);
        }
    }
}
