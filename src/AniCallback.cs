/*
 * Relays events from a character's object to delegates registered through the setter methods, and
 * each public trigger calls its delegate only when one is set. It also runs a keyed set of
 * per-frame callbacks: AddUpdateAction hands out increasing keys, RemoveUpdateAction only queues a
 * key, and Update drops queued keys after running every registered callback for that frame.
 * CameraShake plays one of three shake states on the main camera's Animator.
 */
using System.Collections.Generic;
using System;
using XLua;
using UnityEngine;

[LuaCallCSharp(XLua.GenFlag.No)]
public class AniCallback : MonoBehaviour {
    public Action OnAttack;
    public Action OnDeadEnd;
    public Action ToRestAct;
    public Action onPauseEnd;
    public Action<int> PlayEffectAct;
    public Action<int> PlayBulletAct;
    public Action<string> PlayAudioAct;

    [Header("胸骨")]
    public Transform m_BreastBone;


    #region Update

    /// <summary>
    /// Callbacks run by Update, keyed by the id that AddUpdateAction returns.
    /// </summary>
    private Dictionary<uint, Action> UpdateActionDic = new Dictionary<uint, Action>();

    /// <summary>
    /// Keys queued for removal. They are applied after the Update loop, because removing from the
    /// dictionary while it is being enumerated would throw.
    /// </summary>
    private List<uint> NextRemoveKey = new List<uint>();

    private uint CurIndexKey = 0;

    #endregion
    /// <summary>
    /// When true, Update returns before it runs any callback and before it drains the removal
    /// queue, so queued removals wait until the pause ends.
    /// </summary>
    [HideInInspector]
    public bool m_bPause = false;

    public void SetLuaEvent(Action attack, Action deadEnd, Action toRest, Action pauseEnd)
    {
        OnAttack = attack;
        OnDeadEnd = deadEnd;
        ToRestAct = toRest;
        onPauseEnd = pauseEnd;
    }

    public void SetPlayEffectAct(Action<int> act)
    {
        PlayEffectAct = act;
    }

    public void SetPlayBulletAct(Action<int> act)
    {
        PlayBulletAct = act;
    }

    public void SetPlayAudioAct(Action<string> act)
    {
        PlayAudioAct = act;
    }

    public void ToIdle()
    {
        if (ToRestAct != null)
            ToRestAct();
    }

    public void OnHit()
    {
        if (OnAttack != null)
            OnAttack();
    }

    public void PauseEnd()
    {
        if(onPauseEnd != null)
            onPauseEnd();
    }

    public void DeadEnd()
    {
        if (OnDeadEnd != null)
            OnDeadEnd();
    }

    public void PlayEffect(int index)
    {
        if (PlayEffectAct != null)
            PlayEffectAct(index);
    }

    public void PlayAudio(string name)
    {
        if (PlayAudioAct != null)
            PlayAudioAct(name);
    }

    public void PlayBullet(int index)
    {
        if (PlayBulletAct != null)
            PlayBulletAct(index);
    }

    /// <summary>
    /// 添加update回调
    /// </summary>
    /// <param name="act"></param>
    public uint AddUpdateAction(Action act)
    {
        // Incrementing before adding makes the first key 1, so a key of 0 never names a callback.
        CurIndexKey++;
        UpdateActionDic.Add(CurIndexKey, act);
        return CurIndexKey;
    }

    static Animator _animator = null;
    /// <summary>
    /// The Animator is cached across all instances. Unity's null check makes it look the Animator
    /// up again after the cached one is destroyed, and on every access while the main camera has
    /// none.
    /// </summary>
    static Animator CameraAnimator
    {
        get
        {
            if (_animator == null)
                _animator = Camera.main.transform.GetComponent<Animator>();

            return _animator;
        }
    }

    public void CameraShake(int Level)
    {
        if (CameraAnimator != null)
        {
            // Levels 1, 2 and 3 play Shake01 to Shake03; any other level does nothing.
            switch (Level)
            {
                case 1:
                    CameraAnimator.Play("Shake01");
                    break;
                case 2:
                    CameraAnimator.Play("Shake02");
                    break;
                case 3:
                    CameraAnimator.Play("Shake03");
                    break;
                default:
                    break;
            }
        }
    }

    public void RemoveUpdateAction(uint keyIndex)
    {
        // Removing a key that is not present does no harm, since Dictionary.Remove just returns
        // false.
        NextRemoveKey.Add(keyIndex);
    }

    private void Update()
    {
        if (m_bPause)
            return;

        foreach (var one in UpdateActionDic)
        {
            one.Value();
        }

        if (NextRemoveKey.Count > 0)
        {
            for (int i = NextRemoveKey.Count - 1; i >= 0; --i)
            {
                UpdateActionDic.Remove(NextRemoveKey[i]);
            }
            NextRemoveKey.Clear();
        }
    }
}
