/*
 * Plays clips on the second AudioSource of the "Game" object, gated by a static switch shared by
 * all instances.
 */
using UnityEngine;

public class PlayAudioEffect : MonoBehaviour
{
    public static bool effectEnabled = true;

    private AudioSource audioSource;

    // Use this for initialization
    void Start ()
    {
	
    }

    void Awake() {
        GameObject go = GameObject.Find("Game");
        AudioSource[] audios  = go.transform.GetComponents<AudioSource>();
        // Requires a "Game" object with at least two AudioSources when Awake runs.
        audioSource = audios[1];
    }
	
    public void PlayAudio(AudioClip clip){
        if(!effectEnabled || !this.gameObject.activeInHierarchy||!audioSource)
            return;
      
        audioSource.clip = clip;
        audioSource.Play();
    }
}
