// Stand-in for the Unity engine: coroutines and what they can wait for. A coroutine steps once a
// frame; a nested IEnumerator runs to its end before its caller goes on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
        internal virtual bool KeepWaiting { get { return false; } }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        readonly float m_until;
        /// <summary>
        /// The deadline is fixed when the object is built, so a kept WaitForSeconds yielded again
        /// after that time returns at once; Unity times each yield from when it is yielded.
        /// </summary>
        public WaitForSeconds(float seconds) { m_until = Time.time + seconds; }
        internal override bool KeepWaiting { get { return Time.time < m_until; } }
    }

    /// <summary>
    /// This wait ends at the next frame's coroutine step here, while Unity resumes the coroutine at
    /// the end of the same frame.
    /// </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float m_until;
        public WaitForSecondsRealtime(float time) { m_until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < m_until; } }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_predicate;
        public WaitUntil(Func<bool> predicate) { m_predicate = predicate; }
        public override bool keepWaiting { get { return !m_predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_predicate;
        public WaitWhile(Func<bool> predicate) { m_predicate = predicate; }
        public override bool keepWaiting { get { return m_predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;
        public float progress { get { return isDone ? 1f : 0f; } }
        /// <summary>
        /// Setting this to false holds nothing back here; in Unity a scene load with it false stops
        /// at progress 0.9 and stays not done.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value(this); else m_completed += value; }
            remove { m_completed -= value; }
        }
        Action<AsyncOperation> m_completed;
        internal void Complete() { isDone = true; m_completed?.Invoke(this); m_completed = null; }
        internal override bool KeepWaiting { get { return !isDone; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour m_owner;
        readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        object m_waitingOn;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            Routine = routine;
            m_stack.Push(routine);
        }

        internal IEnumerator Routine { get; private set; }

        /// <summary>The method name it was started by, when started by name.</summary>
        internal string MethodName { get; set; }

        public bool IsDone { get; private set; }

        internal override bool KeepWaiting { get { return !IsDone; } }

        internal void Stop() { IsDone = true; m_stack.Clear(); }

        /// <summary>Resumes the routine if what it waits for is over; false once it has ended.</summary>
        internal bool Step()
        {
            if (IsDone) return false;
            if (m_waitingOn != null)
            {
                if (m_waitingOn is YieldInstruction y && y.KeepWaiting) return true;
                m_waitingOn = null;
            }
            while (m_stack.Count > 0)
            {
                var top = m_stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    break;
                }
                if (IsDone) break;
                if (!more)
                {
                    m_stack.Pop();
                    continue;
                }
                var cur = top.Current;
                if (cur is IEnumerator nested)
                {
                    m_stack.Push(nested);
                    continue;
                }
                if (cur is YieldInstruction) m_waitingOn = cur;
                return true;
            }
            IsDone = true;
            m_owner?.m_coroutines.Remove(this);
            return false;
        }
    }
}
