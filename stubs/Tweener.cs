// Stand-in for DOTween's Tweener: a tween that moves with the player loop's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();
        internal readonly Component target;
        readonly float duration;
        readonly Action<float> apply;
        float elapsed;
        int loops = 1;
        Action onComplete;

        internal Tweener(Component target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            tweens.Add(this);
        }

        public Tweener SetLoops(int loops)
        {
            this.loops = loops;
            return this;
        }

        public Tweener OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        internal void Kill(bool complete)
        {
            tweens.Remove(this);
            if (complete)
            {
                apply(1);
                onComplete?.Invoke();
            }
        }

        // loops -1 repeats for ever.
        internal static void StepAll(float deltaTime)
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                tween.elapsed += deltaTime;
                // Progress is passed on linearly, while DOTween's default ease is OutQuad.
                if (tween.elapsed < tween.duration)
                    tween.apply(tween.elapsed / tween.duration);
                else if (tween.loops < 0 || --tween.loops > 0)
                    tween.elapsed -= tween.duration;
                else
                    tween.Kill(true);
            }
        }
    }
}
