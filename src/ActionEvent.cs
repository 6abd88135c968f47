/*
 * Holds callbacks and calls each one, in the order added, with the arguments given to Invoke.
 */
using System;
using System.Collections.Generic;

public class ActionEvent
{
    List<Action<object[]>> calls = new List<Action<object[]>>();

    #region 监听
    public void AppendCalls(Action<object[]> call)
    {
        calls.Add(call);
    }

    public void RemoveCalls(Action<object[]> call)
    {
        calls.Remove(call);
    }

    public void ClearCalls()
    {
        calls.Clear();
    }
    #endregion

    #region 触发
    public void Invoke(params object[] args)
    {
        // Runs over a copy, so a callback may add or remove callbacks while the others are being
        // called.
        foreach (var call in calls.ToArray())
        {
            call(args);
        }
    }
    #endregion
}
