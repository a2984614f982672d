// Stand-in for the DOTween tweening library: DOTween.To tweens a float from one value to another,
// linearly, over the frames that the engine stand-in runs, on a hidden object of its own.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void DOSetter<T>(T pNewValue);

    public class Tween
    {
        internal bool playing = true;

        public bool IsPlaying()
        {
            return playing;
        }

        /// <summary>Stops the tween where it is.</summary>
        public void Kill(bool complete)
        {
            // The complete argument is ignored here, whereas DOTween given true first sets the end
            // value and completes the tween.
            playing = false;
        }
    }

    public sealed class Tweener : Tween
    {
        private readonly DOSetter<float> setter;
        private readonly float from;
        private readonly float to;
        private readonly float duration;
        private float elapsed;

        internal Tweener(DOSetter<float> setter, float from, float to, float duration)
        {
            this.setter = setter;
            this.from = from;
            this.to = to;
            this.duration = duration;
        }

        internal void Advance(float delta)
        {
            elapsed += delta;
            var done = elapsed >= duration;
            // Always linear, where DOTween eases by its default, OutQuad, unless told otherwise.
            setter(done ? to : from + (to - from) * elapsed / duration);
            playing = !done;
        }
    }

    public static class DOTween
    {
        private static TweenRunner runner;

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            var tween = new Tweener(setter, startValue, endValue, duration);
            runner.tweens.Add(tween);
            return tween;
        }
    }

    internal sealed class TweenRunner : MonoBehaviour
    {
        internal readonly List<Tweener> tweens = new List<Tweener>();

        private void Update()
        {
            foreach (var tween in tweens.ToArray())
            {
                if (tween.IsPlaying())
                {
                    tween.Advance(Time.deltaTime);
                }
                if (!tween.IsPlaying())
                {
                    tweens.Remove(tween);
                }
            }
        }
    }
}
