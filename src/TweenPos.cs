using UnityEngine;
using XLua;

/// <summary>
/// Moves its object from mFor to mTo over mDur seconds along mCurve (linear without one), in scaled or
/// unscaled time as mIgnoreTimeScale says, then calls mCallBack once.
/// </summary>
[LuaCallCSharp(GenFlag.No)]
public class TweenPos : MonoBehaviour
{
    public AnimationCurve mCurve;
    public Vector3 mFor;
    public Vector3 mTo;
    public float mDur;
    public System.Action mCallBack;
    public bool mIgnoreTimeScale;

    private float mTime;
    private bool mMoving;

    public static void BeginMoveTo(GameObject go, Vector3 from, Vector3 to, float duration, System.Action callBack)
    {
        TweenPos tween = go.GetComponent<TweenPos>();
        if (tween == null)
        {
            tween = go.AddComponent<TweenPos>();
        }
        tween.mCallBack = callBack;
        tween.MoveTo(from, to, duration);
    }

    public void SetAniCurve(AnimationCurve curve)
    {
        mCurve = curve;
    }

    public void MoveTo(Vector3 from, Vector3 to, float duration)
    {
        mFor = from;
        mTo = to;
        mDur = duration;
        RestartMove();
    }

    public void RestartMove()
    {
        mTime = 0;
        mMoving = true;
        transform.localPosition = mFor;
    }

    /// <summary>
    /// Adds to the callbacks run at the end, where setting mCallBack replaces them.
    /// </summary>
    public void AddOnFinishCallBack(System.Action callBack)
    {
        mCallBack += callBack;
    }

    void Update()
    {
        if (!mMoving)
        {
            return;
        }
        mTime += mIgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float t = mDur > 0 ? Mathf.Clamp01(mTime / mDur) : 1;
        float k = mCurve != null ? mCurve.Evaluate(t) : t;
        transform.localPosition = mFor + (mTo - mFor) * k;
        if (t >= 1)
        {
            mMoving = false;
            if (mCallBack != null)
            {
                mCallBack();
            }
        }
    }
}
