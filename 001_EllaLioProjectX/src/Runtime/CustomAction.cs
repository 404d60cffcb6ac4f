/*
 * Argument-free form of the callback list: Invoke copies m_actions into m_loopActions, runs each
 * copy in order, and clears the copy even when a callback throws.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime
{
    public class CustomAction
    {
        private readonly List<Action> m_actions;
        private readonly List<Action> m_loopActions;
        public CustomAction()
        {
            m_actions = new List<Action>();
            m_loopActions = new List<Action>();
        }

        public void AddAction(Action action)
        {
            if (action != null)
            {
                m_actions.Add(action);
            }
        }

        /// <summary>
        /// List.Remove drops only the first equal delegate, so a delegate added twice needs two
        /// removals.
        /// </summary>
        public void RemoveAction(Action action)
        {
            if (action != null)
            {
                m_actions.Remove(action);
            }
        }

        public void Invoke()
        {
            // Enumerating a copy lets callbacks call AddAction or RemoveAction safely. Invoke must
            // not be re-entered on the same instance from a callback, since the shared
            // m_loopActions is still being enumerated.
            foreach (var action in this.m_actions)
            {
                this.m_loopActions.Add(action);
            }
            try
            {
                foreach (var action in this.m_loopActions)
                {
                    // An exception here stops the remaining callbacks; m_loopActions is still
                    // cleared before the exception leaves this method.
                    action.Invoke();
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
