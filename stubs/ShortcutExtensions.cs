// Stand-in for DOTween's shortcut extensions: the tweens the game starts and kills.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            Vector2 start = target.sizeDelta;
            return new Tweener(target, duration, t => target.sizeDelta = start + (endValue - start) * t);
        }

        // Shakes around the start scale and ends back on it.
        public static Tweener DOShakeScale(this Transform target, float duration, float strength, int vibrato, float randomness)
        {
            Vector3 start = target.localScale;
            return new Tweener(target, duration, t => target.localScale = start * (1 + strength * (1 - t) * (float)Math.Sin(t * vibrato * 2 * Math.PI)));
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            var killed = Tweener.tweens.FindAll(tween => tween.target == target);
            foreach (Tweener tween in killed)
                tween.Kill(complete);
            return killed.Count;
        }
    }
}
