/*
 * Asset holding one value of type T. OnEnable copies a serialized default into a runtime value.
 * The setter raises OnRuntimeValueChanged only when EqualityComparer<T>.Default finds the new
 * value different.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WelroRix.Unity.ScriptableObjectVariables
{
    public class VariableBase_SO<T> : ScriptableObject
    {
        [SerializeField]
        private T DefaultValue;
        /// <summary>
        /// Not serialized, so runtime changes are never saved into the asset; OnEnable resets it to
        /// DefaultValue.
        /// </summary>
        [NonSerialized]
        protected T m_runtimeValue;
        public event Action OnRuntimeValueChanged;

        public virtual T RuntimeValue
        {
            get => m_runtimeValue;

            set
            {
                if (!EqualityComparer<T>.Default.Equals(m_runtimeValue, value))
                {
                    m_runtimeValue = value;
                    RaiseOnRuntimeValueChanged();
                }
            }
        }

        /// <summary>
        /// Protected so subclasses that override the setter can still raise the event.
        /// </summary>
        protected void RaiseOnRuntimeValueChanged()
        {
            OnRuntimeValueChanged?.Invoke();
        }

        private void OnEnable()
        {
            m_runtimeValue = DefaultValue;
        }

        private void SetRuntimeValue(T _value)
        {
            RuntimeValue = _value;
        }
    }
}
