using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace EllaLio.Utils
{
    /// <summary>
    /// Runs coroutines without a MonoBehaviour: the owner calls Tick once a frame and every
    /// coroutine steps once. A coroutine may yield null (wait one tick), another IEnumerator (run
    /// it to its end first, as Unity does) or an engine wait such as WaitForSeconds.
    /// </summary>
    public class TinyCorutineHelper
    {
        private readonly List<CorutineItem> m_corutineList = new List<CorutineItem>();
        private readonly List<CorutineItem> m_newCorutineList = new List<CorutineItem>();

        // The engine tells whether a wait (WaitForSeconds, AsyncOperation ...) is still pending
        // through this property of YieldInstruction.
        private static readonly PropertyInfo s_keepWaitingProperty =
            typeof(YieldInstruction).GetProperty("KeepWaiting", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

        /// <summary>
        /// Runs the coroutine up to its first yield at once; the rest runs on the following ticks.
        /// </summary>
        public void StartCorutine(IEnumerator corutine)
        {
            if (corutine == null)
            {
                return;
            }
            var item = new CorutineItem();
            item.m_stack.Push(corutine);
            if (Step(item))
            {
                m_newCorutineList.Add(item);
            }
        }

        public void Tick()
        {
            if (m_newCorutineList.Count != 0)
            {
                m_corutineList.AddRange(m_newCorutineList);
                m_newCorutineList.Clear();
            }
            for (int i = 0; i < m_corutineList.Count; i++)
            {
                var item = m_corutineList[i];
                if (!Step(item))
                {
                    m_corutineList.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Advances one coroutine as far as it goes this tick; false once it has ended.
        /// </summary>
        private static bool Step(CorutineItem item)
        {
            if (item.m_waitingOn != null)
            {
                if (IsWaiting(item.m_waitingOn))
                {
                    return true;
                }
                item.m_waitingOn = null;
            }
            while (item.m_stack.Count != 0)
            {
                var top = item.m_stack.Peek();
                if (!top.MoveNext())
                {
                    item.m_stack.Pop();
                    continue;
                }
                var current = top.Current;
                if (current == null)
                {
                    return true;
                }
                var nested = current as IEnumerator;
                if (nested != null)
                {
                    item.m_stack.Push(nested);
                    continue;
                }
                var instruction = current as YieldInstruction;
                if (instruction != null)
                {
                    item.m_waitingOn = instruction;
                    return true;
                }
                // Any other value waits one tick.
                return true;
            }
            return false;
        }

        private static bool IsWaiting(YieldInstruction instruction)
        {
            if (s_keepWaitingProperty == null)
            {
                return false;
            }
            return (bool)s_keepWaitingProperty.GetValue(instruction, null);
        }

        private class CorutineItem
        {
            public readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
            public YieldInstruction m_waitingOn;
        }
    }
}
