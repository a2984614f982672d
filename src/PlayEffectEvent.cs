/*
 * Stores per-object lists of effect and bullet settings. Awake destroys this component, not its
 * GameObject, so the component does not stay attached at runtime.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PlayEffectEvent : MonoBehaviour
{
    public bool bBattleHero = true;
    public List<AniEventData> AllPlayEffectData = new List<AniEventData>();
    public List<BulletData> AllBulletData = new List<BulletData>();

    void Awake()
    {
        UnityEngine.Object.Destroy(this);  
    }
}
