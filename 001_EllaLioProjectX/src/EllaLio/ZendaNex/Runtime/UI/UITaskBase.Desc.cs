using System;
using System.Collections;

namespace EllaLio.ZendaNex.Runtime.UI
{
    public partial class UITaskBase
    {
        /// <summary>
        /// The layers of the task; index 0 is its main layer. A task without layers has none.
        /// </summary>
        protected virtual LayerDesc[] LayerDescArray
        {
            get { return null; }
        }

        /// <summary>
        /// The controllers the task puts on its layers once they are loaded.
        /// </summary>
        protected virtual UIControllerDesc[] UICtrlDescArray
        {
            get { return null; }
        }

        /// <summary>
        /// Draws the task's view from its data; the last step of every pipeline run.
        /// </summary>
        protected virtual void UpdateView()
        {
        }

        /// <summary>
        /// The view update of a task that enabled async update view: it may span ticks and calls
        /// onEnd when done. By default it updates the view at once.
        /// </summary>
        protected virtual IEnumerator UpdateViewAsync(Action onEnd)
        {
            UpdateView();
            if (onEnd != null)
            {
                onEnd();
            }
            yield break;
        }
    }
}
