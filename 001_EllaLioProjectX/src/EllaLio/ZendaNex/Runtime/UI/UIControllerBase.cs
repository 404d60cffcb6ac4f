using System;
using System.Collections.Generic;
using System.Reflection;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// Base of the UI controllers. Besides binding its fields it lets the owning task hook the
    /// controller's buttons and toggles by field name: Set...Listener("FieldName", handler)
    /// replaces the handler set before for that field and event, and a null handler removes it.
    /// </summary>
    public class UIControllerBase : PrefabControllerBase
    {
        private const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private readonly Dictionary<string, UnityAction> m_buttonActionDict = new Dictionary<string, UnityAction>();
        private readonly Dictionary<string, UnityAction<bool>> m_toggleActionDict = new Dictionary<string, UnityAction<bool>>();

        /// <summary>
        /// Set before OnBindFiledsCompleted runs: the texts under the controller that carry a
        /// UITextLocalizationHelper then load their localized string.
        /// </summary>
        protected bool AutoInitLocalizedString { get; set; }

        /// <summary>
        /// Actions deferred to the controller's next Update; the controller ticks it there.
        /// </summary>
        protected NextUpdateExecutor m_nextUpdateExecutor = new NextUpdateExecutor();

        protected NextUpdateExecutor GetNextUpdateExecutor()
        {
            return m_nextUpdateExecutor;
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            if (AutoInitLocalizedString)
            {
                foreach (var helper in GetComponentsInChildren<UITextLocalizationHelper>(true))
                {
                    helper.LoadLocatizedString();
                }
            }
        }

        public void SetButtonClickListener(string fieldName, Action<UIControllerBase> action)
        {
            if (action == null && !m_buttonActionDict.ContainsKey("Click:" + fieldName))
            {
                // Nothing was set on the field, so there is nothing to take off (a task clearing
                // its listeners may name fields this controller does not have).
                return;
            }
            var button = GetFieldValue<Button>(fieldName);
            if (button == null)
            {
                return;
            }
            ReplaceListener(button.onClick, "Click:" + fieldName, action);
        }

        /// <summary>
        /// Sets the click listener of the button field. With isKeepOthers false it replaces the
        /// field's listener as the two-argument form does; with true it replaces only the listener
        /// set before under the same listenerKey, and the button's other listeners stay.
        /// </summary>
        public void SetButtonClickListener(string fieldName, Action<UIControllerBase> action, bool isKeepOthers, string listenerKey)
        {
            if (!isKeepOthers)
            {
                SetButtonClickListener(fieldName, action);
                return;
            }
            var button = GetFieldValue<Button>(fieldName);
            if (button == null)
            {
                return;
            }
            ReplaceListener(button.onClick, "Click:" + fieldName + ":" + listenerKey, action);
        }

        public void SetButtonClickListener(string[] fieldNames, Action<UIControllerBase> action)
        {
            foreach (var fieldName in fieldNames)
            {
                SetButtonClickListener(fieldName, action);
            }
        }

        public void SetButtonDoubleClickListener(string fieldName, Action<UIControllerBase> action)
        {
            var button = GetFieldValue<ButtonEx>(fieldName);
            if (button == null)
            {
                return;
            }
            ReplaceListener(button.onDoubleClick, "DoubleClick:" + fieldName, action);
        }

        public void SetButtonLongPressStartListener(string fieldName, Action<UIControllerBase> action)
        {
            var button = GetFieldValue<ButtonEx>(fieldName);
            if (button == null)
            {
                return;
            }
            ReplaceListener(button.onLongPressStart, "LongPressStart:" + fieldName, action);
        }

        public void SetButtonLongPressingListener(string fieldName, Action<UIControllerBase> action)
        {
            var button = GetFieldValue<ButtonEx>(fieldName);
            if (button == null)
            {
                return;
            }
            ReplaceListener(button.onLongPressing, "LongPressing:" + fieldName, action);
        }

        public void SetButtonLongPressEndListener(string fieldName, Action<UIControllerBase> action)
        {
            var button = GetFieldValue<ButtonEx>(fieldName);
            if (button == null)
            {
                return;
            }
            ReplaceListener(button.onLongPressEnd, "LongPressEnd:" + fieldName, action);
        }

        public void SetToggleValueChangedListener(string fieldName, Action<UIControllerBase, bool> action)
        {
            var toggle = GetFieldValue<Toggle>(fieldName);
            if (toggle == null)
            {
                return;
            }
            UnityAction<bool> old;
            if (m_toggleActionDict.TryGetValue(fieldName, out old))
            {
                toggle.onValueChanged.RemoveListener(old);
                m_toggleActionDict.Remove(fieldName);
            }
            if (action == null)
            {
                return;
            }
            UnityAction<bool> listener = (isOn) => action(this, isOn);
            toggle.onValueChanged.AddListener(listener);
            m_toggleActionDict.Add(fieldName, listener);
        }

        public void SetToggleValueChangedListener(string[] fieldNames, Action<UIControllerBase, bool> action)
        {
            foreach (var fieldName in fieldNames)
            {
                SetToggleValueChangedListener(fieldName, action);
            }
        }

        private void ReplaceListener(UnityEvent evt, string key, Action<UIControllerBase> action)
        {
            UnityAction old;
            if (m_buttonActionDict.TryGetValue(key, out old))
            {
                evt.RemoveListener(old);
                m_buttonActionDict.Remove(key);
            }
            if (action == null)
            {
                return;
            }
            UnityAction listener = () => action(this);
            evt.AddListener(listener);
            m_buttonActionDict.Add(key, listener);
        }

        /// <summary>
        /// The value of this controller's field with the name, as a T; null (with an error) when
        /// there is no such field or it holds no T.
        /// </summary>
        private T GetFieldValue<T>(string fieldName) where T : class
        {
            for (var type = GetType(); type != null && type != typeof(UIControllerBase); type = type.BaseType)
            {
                var field = type.GetField(fieldName, FieldFlags | BindingFlags.DeclaredOnly);
                if (field == null)
                {
                    continue;
                }
                var value = field.GetValue(this) as T;
                if (value == null)
                {
                    Debug.LogError(string.Format("{0}.{1} is not a bound {2}", GetType().Name, fieldName, typeof(T).Name));
                }
                return value;
            }
            Debug.LogError(string.Format("{0} has no field {1}", GetType().Name, fieldName));
            return null;
        }
    }
}
