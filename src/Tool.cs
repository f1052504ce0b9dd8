using System;
using System.Collections;
using UnityEngine;

public static class Tool
{
    /// <summary>
    /// Runs the action on the next frame, as a coroutine of mono.
    /// </summary>
    public static void SetCoroutine(MonoBehaviour mono, Action action)
    {
        mono.StartCoroutine(NextFrame(action));
    }

    private static IEnumerator NextFrame(Action action)
    {
        yield return null;
        action();
    }
}

public static class TimeScaleTool
{
    public static void SetPause(bool isPause)
    {
        Time.timeScale = isPause ? 0f : 1f;
    }
}
