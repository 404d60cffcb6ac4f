using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ZendaNex.Runtime.UI
{
    // 自定义界面意图
    public class UIIntentCustom : UIIntent
    {
        public UIIntentCustom(string targetTaskName, string targetMode = null) : base(targetTaskName, targetMode)
        {
            m_params = new Dictionary<string, object> { };
        }

        /// <summary>
        /// A null value removes the key instead of storing null, so a stored entry is never null. A
        /// missing key with null is a no-op. Returns this intent, so calls can be chained.
        /// </summary>
        public UIIntentCustom SetParam(string key, object value)
        {
            if (null == value)
            {
                object oldValue;
                if (TryGetParam(key, out oldValue))
                {
                    m_params.Remove(key);
                }
            }
            else
            {
                m_params[key] = value;
            }
            return this;
        }

        /// <summary>
        /// The typed overloads route value types to the equality-checked generic path rather than
        /// the object overload, which always overwrites.
        /// </summary>
        public UIIntentCustom SetParam(string key, int value)
        {
            SetParam<int>(key, value);
            return this;
        }

        public void SetParam(string key, long value)
        {
            SetParam<long>(key, value);
        }

        public void SetParam(string key, uint value)
        {
            SetParam<uint>(key, value);
        }

        public void SetParam(string key, ulong value)
        {
            SetParam<ulong>(key, value);
        }

        public void SetParam(string key, short value)
        {
            SetParam<short>(key, value);
        }

        public void SetParam(string key, ushort value)
        {
            SetParam<ushort>(key, value);
        }

        public void SetParam(string key, char value)
        {
            SetParam<char>(key, value);
        }

        public void SetParam(string key, byte value)
        {
            SetParam<byte>(key, value);
        }

        public void SetParam(string key, sbyte value)
        {
            SetParam<sbyte>(key, value);
        }

        public void SetParam(string key, float value)
        {
            SetParam<float>(key, value);
        }

        public void SetParam(string key, double value)
        {
            SetParam<double>(key, value);
        }

        public void SetParam(string key, decimal value)
        {
            SetParam<decimal>(key, value);
        }

        public void SetParam(string key, DateTime value)
        {
            SetParam<DateTime>(key, value);
        }

        public void SetParam(string key, TimeSpan value)
        {
            SetParam<TimeSpan>(key, value);
        }

        public void SetParam(string key, Vector3 value)
        {
            object oldValue;
            // Overwrites unless an equal Vector3 is already stored. The cast throws if the key
            // holds a value of another type.
            if (!TryGetParam(key, out oldValue) || value != (Vector3)oldValue)
            {
                m_params[key] = value;
            }
        }

        public void SetParam(string key, Vector2 value)
        {
            object oldValue;
            // Overwrites unless an equal Vector2 is already stored. The cast throws if the key
            // holds a value of another type.
            if (!TryGetParam(key, out oldValue) || value != (Vector2)oldValue)
            {
                m_params[key] = value;
            }
        }

        /// <summary>
        /// Writes only when the key is new or the stored value differs, so an equal value leaves
        /// the entry untouched. A null value removes the key, as the object overload does.
        /// </summary>
        public UIIntentCustom SetParam<T>(string key, T value)
        {
            if (value == null)
            {
                return SetParam(key, null);
            }
            object oldValue;
            if (TryGetParam(key, out oldValue) && oldValue is T && EqualityComparer<T>.Default.Equals((T)oldValue, value))
            {
                return this; // 值一样不做任何操作
            }
            m_params[key] = value;
            return this;
        }

        /// <summary>
        /// False when the key is missing or its value is not a T.
        /// </summary>
        public bool TryGetParam<T>(string key, out T value)
        {
            object obj;
            if (TryGetParam(key, out obj) && obj is T)
            {
                value = (T)obj;
                return true;
            }
            value = default(T);
            return false;
        }

        public bool TryGetParam(string key, out object value)
        {
            return m_params.TryGetValue(key, out value);
        }

        /// <summary>
        /// Whether a parameter is a callback of a running UI task (a dialog that reports back to it).
        /// </summary>
        public bool HasUITaskCallback()
        {
            foreach (var value in m_params.Values)
            {
                if (value is Delegate callback && callback.Target is UITaskBase task && task.State == TaskNs.Task.TaskState.Running)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns null both when the key is missing and when the stored value is not a T.
        /// </summary>
        public T GetClassParam<T>(string key) where T : class
        {
            object value;
            if (TryGetParam(key, out value))
            {
                return value as T;
            }
            return (T)(object)null;
        }

        /// <summary>
        /// Returns defaultValue when the key is missing or the stored value is not a T.
        /// </summary>
        public T GetClassParam<T>(string key, T defaultValue) where T : class
        {
            object value;
            if (TryGetParam(key, out value) && value is T)
            {
                return (T)value;
            }
            return defaultValue;
        }

        /// <summary>
        /// Returns default(T) when the key is missing, for example 0 or Vector3.zero. It throws if
        /// the stored value is not exactly a boxed T.
        /// </summary>
        public T GetStructParam<T>(string key) where T : struct
        {
            object value;
            if (TryGetParam(key, out value))
            {
                return (T)value;
            }
            return new T();
        }

        private readonly Dictionary<string, object> m_params;
    }

    // 可以返回的界面意图
    public class UIIntentReturnable : UIIntentCustom
    {
        /// <summary>
        /// prevTaskIntent is kept as given, and may be null, so the screen can return to the
        /// request that opened it.
        /// </summary>
        public UIIntentReturnable(UIIntent prevTaskIntent, string targetTaskName, string targetMode = null) : base(targetTaskName, targetMode)
        {
            PrevTaskIntent = prevTaskIntent;
        }

        /// <summary>
        /// Starts with the given parameters (none when null).
        /// </summary>
        public UIIntentReturnable(UIIntent prevTaskIntent, string targetTaskName, string targetMode, Dictionary<string, object> initParams)
            : this(prevTaskIntent, targetTaskName, targetMode)
        {
            if (initParams == null)
            {
                return;
            }
            foreach (var pair in initParams)
            {
                SetParam(pair.Key, pair.Value);
            }
        }

        public UIIntent PrevTaskIntent { get; set; }
    }
}
