/*
 * Runs named one-shot delays: the first AddDelayTimer creates a host object whose Update counts
 * every timer down by the frame time and fires each one that reaches zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TimerManager : MonoBehaviour
{
    class Timer
    {
        public float left;
        public Action<object[]> action;
    }

    static TimerManager instance;
    static Dictionary<string, Timer> timers = new Dictionary<string, Timer>();

    #region 定时器
    // One timer a name: adding it again starts it anew.
    public static void AddDelayTimer(string name, float seconds, Action<object[]> action)
    {
        if (instance == null)
        {
            instance = new GameObject("TimerManager").AddComponent<TimerManager>();
        }
        timers[name] = new Timer { left = seconds, action = action };
    }

    public static void Destroy(string name)
    {
        timers.Remove(name);
    }

    private void Update()
    {
        // The keys are copied and each is looked up again, so an action may add or destroy timers
        // without breaking the loop.
        foreach (string name in timers.Keys.ToArray())
        {
            if (!timers.TryGetValue(name, out Timer timer))
                continue;
            timer.left -= Time.deltaTime;
            if (timer.left > 0)
                continue;
            // Removed before the call, so an action can restart its own name; the action always
            // gets null.
            timers.Remove(name);
            timer.action(null);
        }
    }
    #endregion
}
