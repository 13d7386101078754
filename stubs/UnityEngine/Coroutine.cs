// Stands in for Unity's coroutines: Coroutine and the yield instructions the game waits on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal bool atEndOfFrame;
        float resumeAt;
        int resumeFrame;
        Coroutine waitFor;
        AsyncOperation waitOp;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            root = routine;
            this.methodName = methodName;
            stack.Push(routine);
            Engine.coroutines.Add(this);
        }

        internal bool Ready
        {
            get
            {
                if (done || atEndOfFrame)
                    return false;
                if (waitFor != null)
                    return waitFor.done;
                if (waitOp != null)
                    return waitOp.isDone;
                return Time.frameCount >= resumeFrame && Time.time >= resumeAt - 1e-4f;
            }
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
            Engine.coroutines.Remove(this);
        }

        /// <summary>Runs the routine up to its next wait.</summary>
        internal void Advance()
        {
            atEndOfFrame = false;
            waitFor = null;
            waitOp = null;
            resumeAt = 0;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (done)
                    return;
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        Stop();
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                resumeFrame = Time.frameCount + 1;
                if (y is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (y is Coroutine co)
                {
                    if (!co.done)
                        waitFor = co;
                    return;
                }
                if (y is WaitForSeconds w)
                {
                    // With resumeFrame cleared, a wait of zero seconds (or under 1e-4) that was
                    // yielded before this frame's coroutine pass, as from Start or Update, resumes
                    // within the same frame; Unity resumes a WaitForSeconds no earlier than the
                    // next frame.
                    resumeFrame = 0;
                    resumeAt = Time.time + w.seconds;
                    return;
                }
                if (y is WaitForEndOfFrame)
                {
                    atEndOfFrame = true;
                    return;
                }
                if (y is AsyncOperation op)
                {
                    waitOp = op;
                    return;
                }
                return;
            }
        }
    }
}
