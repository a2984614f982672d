/*
 * Holds serializable effect and bullet settings tied to animation clips. AniEventData names an
 * effect plus the clip and bone it attaches to. Its helpers derive a bone path relative to a given
 * root, a damage-type code from the clip name, and a play time from the effect's particle systems.
 * BulletData adds flight and hit settings, and EffectData describes the effect spawned where a
 * flight ends.
 */
using System;
using UnityEngine;

[Serializable]
public class AniEventData
{
    public AnimationClip clip;                  //事件挂在那个动画上面
    public Transform effectTrans;               //待播放的特效
    public Transform BoneTrans;                 //挂在哪个部位上
    public bool bSetParent;                     //是否设置父节点，也代表着这个特效是挂在动画上 还是不挂在动画上 默认全部挂上动画

    public int Keyframe;                        //在什么时间点挂载这个特效
    public float MaxTime;                        //播放时长结束自动回收
    public Vector3 localPosition;               //本地坐标 只有在不挂在骨骼的情况下起作用
    public Vector3 localEulerAngles;            //本地角度 只有在不挂在骨骼的情况下起作用
    
    [Header("特殊变量:1为带拖尾的子弹特效;2为非固定mesh的特效;")]
    public int SpecialVar;                      //特殊变量配置

    [HideInInspector]
    public HurtType attackType = HurtType.Attack01;
    /// <summary>
    /// True only when the clip's name contains skill01 in any letter case; false when there is no
    /// clip.
    /// </summary>
    public bool bIngoreTimeScale { get { if(clip != null && clip.name.ToLower().Contains("skill01")) return true; return false;} }

    /// <summary>
    /// Builds a slash-separated path from just below SelfTrans down to BoneTrans. With
    /// Self/Root/Spine/Hand and BoneTrans = Hand, it returns Root/Spine/Hand; if Hand were a direct
    /// child of Self, it would return Hand. A bone outside SelfTrans's hierarchy climbs to a
    /// parentless transform, logs an error and returns an empty string.
    /// </summary>
    public string GetBoneTransPath(Transform SelfTrans)
    {
        if (BoneTrans == null)
            return string.Empty;
        if(BoneTrans == SelfTrans)
            return "Self";
        string _BonePath = BoneTrans.name;
        Transform _TempTrans = BoneTrans;
        while (true)
        {
            if(_TempTrans.parent == null)
            {
                Debug.LogError("Error" +  clip.name + "挂的" + effectTrans.name + "绑定的骨骼有问题");
                return string.Empty;
            }
            else if(_TempTrans.parent == SelfTrans)
            {
                return _BonePath;
            }
            else
            {
                _BonePath = _TempTrans.parent.name + "/" + _BonePath;
                _TempTrans = _TempTrans.parent;
                if(_TempTrans.parent == SelfTrans)
                    return _BonePath;
            }
        }
    }

    public string GetAnimationClipName()
    {
        if (clip == null)
        {
            if(effectTrans != null)
                Debug.LogError(effectTrans.name + " 这个特效没有绑定动画，或者动画丢失了");
            else
                Debug.LogError("Error");
            return string.Empty;
        }
        return clip.name;
    }
    /// <summary>
    /// The first matching keyword wins, checked in the order attack, then skill01 to skill04, so a
    /// clip named Skill02_Attack yields 1, not 4. With no clip, or no matching keyword, it returns
    /// attackType as an int.
    /// </summary>
    public int GetAttackType()
    {
        if (clip == null)
            return (int)this.attackType;
        else
        {
            string AniName = clip.name.ToLower();
            if (AniName.Contains("attack"))
                return 1;
            else if (AniName.Contains("skill01"))
                return 3;
            else if (AniName.Contains("skill02"))
                return 4;
            else if (AniName.Contains("skill03"))
                return 5;
            else if (AniName.Contains("skill04"))
                return 6;
            return (int)this.attackType;
        }
    }
    /// <summary>
    /// Takes the longest start delay plus duration across the effect's particle systems, capped by
    /// MaxTime. Systems of 0.5 + 1.0 and 0 + 2.0 give 2.0, which MaxTime = 1.5 lowers to 1.5. With
    /// no particle systems the result is at most 0; with no effect it is 1.
    /// </summary>
    public float GetEffectMaxTime()
    {
        if (effectTrans == null)
            return 1.0f;
        float fMaxTime = 0.0f;
        ParticleSystem[] Partis = effectTrans.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < Partis.Length; i++)
        { 
            if (fMaxTime < Partis[i].main.startDelayMultiplier + Partis[i].main.duration)
                fMaxTime = Partis[i].main.startDelayMultiplier + Partis[i].main.duration;
         }
        return Mathf.Min(fMaxTime, MaxTime);
    }
}

[Serializable]
public class EffectData
{
    public Transform EffectTrans;

    [Header("以飞行结束位置为中心的偏移量配置")]
    public Vector3 OffestPoition;
    public Vector3 LocalEulerAngles;
    public float fLongTime = 3.0f;
}

[Serializable]
public class BulletData : AniEventData
{
    [Header("子弹类型")]
    public BulletType BulletType = BulletType.Line;                       //攻击类型确定飞行方式
    public float fSpeed = 5.0f;                                           //飞行速度
    [Header("子弹飞行结束后产生的特效配置")]
    public EffectData OverEffect;
    [Header("子弹伤害结算参数")]
    public HurtType HurtType = HurtType.Attack01;

    public float YSpeed = 2.0f;                                             //Y轴速度

    [HideInInspector]
    public AnimationCurve AniCurve;

    /// <summary>
    /// Uses the same keyword mapping as GetAttackType, but falls back to this class's HurtType
    /// field instead of attackType.
    /// </summary>
    public int GetHurtType()
    {
        if (clip == null)
            return (int)this.HurtType;
        else
        {
            string AniName = clip.name.ToLower();
            if (AniName.Contains("attack"))
                return 1;
            else if (AniName.Contains("skill01"))
                return 3;
            else if (AniName.Contains("skill02"))
                return 4;
            else if (AniName.Contains("skill03"))
                return 5;
            else if (AniName.Contains("skill04"))
                return 6;
            return (int)this.HurtType;
        }
    }
}
