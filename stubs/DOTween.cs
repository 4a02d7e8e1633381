// Stand-in for DOTween (DG.Tweening): DOMove and DOScale tween a Transform linearly over a duration
// of scaled time, then call OnComplete; a tween of a destroyed object stops.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        internal static readonly List<Tweener> all = new List<Tweener>();
        readonly Transform target;
        readonly Action<float> apply;
        readonly float duration;
        float elapsed;
        TweenCallback complete;

        internal Tweener(Transform target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            all.Add(this);
        }

        public Tweener OnComplete(TweenCallback action)
        {
            complete = action;
            return this;
        }

        internal static void UpdateAll(float dt)
        {
            foreach (Tweener t in all.ToArray())
            {
                if (!t.target)
                {
                    all.Remove(t);
                    continue;
                }
                t.elapsed += dt;
                t.apply(t.duration <= 0 ? 1 : Math.Min(1, t.elapsed / t.duration));
                if (t.elapsed < t.duration)
                    continue;
                all.Remove(t);
                if (t.complete != null)
                    Engine.Guard(() => t.complete());
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.position;
            return new Tweener(target, duration, k => target.position = from + (endValue - from) * k);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return new Tweener(target, duration, k => target.localScale = from + (endValue - from) * k);
        }
    }
}
