// Stands in for LeanTween: LeanTween.value tweens a float from one value to another over the
// stand-in's time (linear, LeanTween's default), calling its update action each frame and its
// complete action at the end. Runs on Engine.LateStep; a tween whose GameObject was destroyed stops.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static bool hooked;

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        var d = new LTDescr(gameObject, callOnUpdate, from, to, time);
        if (!hooked)
        {
            hooked = true;
            Engine.LateStep += Update;
        }
        tweens.Add(d);
        return d;
    }

    static void Update()
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.done)
                continue;
            if (d.gameObject == null)
            {
                d.done = true;
                continue;
            }
            try
            {
                d.Step(Time.deltaTime);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                d.done = true;
            }
        }
        tweens.RemoveAll(d => d.done);
    }
}

public class LTDescr
{
    internal readonly GameObject gameObject;
    internal bool done;
    readonly Action<float> onUpdate;
    readonly float from;
    readonly float to;
    readonly float time;
    float passed;
    Action onComplete;

    internal LTDescr(GameObject gameObject, Action<float> onUpdate, float from, float to, float time)
    {
        this.gameObject = gameObject;
        this.onUpdate = onUpdate;
        this.from = from;
        this.to = to;
        this.time = time;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    internal void Step(float dt)
    {
        passed += dt;
        bool end = time <= 0f || passed >= time - 1e-4f;
        float t = end ? 1f : passed / time;
        onUpdate?.Invoke(from + (to - from) * t);
        if (end)
        {
            done = true;
            onComplete?.Invoke();
        }
    }
}
