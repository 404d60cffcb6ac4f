/*
 * Keeps an ordered list of one-argument callbacks and calls each with the same value. Invoke first
 * copies the list into a reused snapshot list, so callbacks that add or remove entries change only
 * later calls.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime
{
    public class CustomAction<T>
    {
        /// <summary>
        /// Null is never stored. The same delegate can be added twice and then runs twice per
        /// Invoke.
        /// </summary>
        private readonly List<Action<T>> m_actions = new List<Action<T>>();
        private readonly List<Action<T>> m_loopActions = new List<Action<T>>();

        public void AddAction(Action<T> action)
        {
            if (action != null)
            {
                m_actions.Add(action);
            }
        }

        public void RemoveAction(Action<T> action)
        {
            if (action != null)
            {
                m_actions.Remove(action);
            }
        }

        public void Invoke(T t)
        {
            // A callback removed during this pass still runs, because the snapshot was taken
            // before any callback ran.
            foreach (var action in this.m_actions)
            {
                this.m_loopActions.Add(action);
            }
            try
            {
                foreach (var action in this.m_loopActions)
                {
                    // A throwing callback ends the loop; the snapshot list is still cleared.
                    action.Invoke(t);
                }
            }
            finally
            {
                this.m_loopActions.Clear();
            }
        }

        public void Clear()
        {
            this.m_actions.Clear();
        }
    }
}
