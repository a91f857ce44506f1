using System;
using UnityEngine;

namespace WelroRix.Unity.ScriptableObjectVariables
{
    public class VariableBase_SO<T> : ScriptableObject
    {
        [SerializeField]
        private T DefaultValue;
        /// <summary>
        /// Not saved to the asset; OnEnable reloads it from DefaultValue each time the asset is
        /// enabled.
        /// </summary>
        [NonSerialized]
        protected T m_runtimeValue;
        public event Action OnRuntimeValueChanged;

        public virtual T RuntimeValue
        {
            get => m_runtimeValue;

            // The base setter raises no event; a subclass must override it to notify listeners.
            set => m_runtimeValue = value;
        }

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
