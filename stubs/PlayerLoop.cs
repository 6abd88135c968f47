// Stand-in for Unity's player loop: the host's frame driver, frames of 0.02 s.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        public static void Run(float seconds)
        {
            for (int frame = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime)); frame > 0; frame--)
            {
                Input.NextFrame();
                foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
                {
                    if (!behaviour.gameObject.activeInHierarchy)
                        continue;
                    if (!behaviour.started)
                    {
                        behaviour.started = true;
                        behaviour.Call("Start");
                    }
                    // FixedUpdate runs once per frame here, while Unity runs it zero or more times
                    // per frame.
                    behaviour.Call("FixedUpdate");
                    behaviour.Call("Update");
                }
                DG.Tweening.Tweener.StepAll(Time.deltaTime);
                foreach (IEnumerator routine in coroutines.ToArray())
                    if (!routine.MoveNext())
                        coroutines.Remove(routine);
            }
        }
    }
}
