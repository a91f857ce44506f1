/*
 * Asset holding a shared bool whose setter raises the change event only when the value flips.
 */
using UnityEngine;

namespace WelroRix.Unity.ScriptableObjectVariables
{
    [CreateAssetMenu(menuName = "Utility/Variables/Bool", fileName = "BoolVariable_")]
    public class BoolVariable_SO : VariableBase_SO<bool>
    {
        public override bool RuntimeValue
        {
            get => base.RuntimeValue;
            set
            {
                if (RuntimeValue != value)
                {
                    // Writes the field directly so the base setter's check and event don't run
                    // twice.
                    m_runtimeValue = value;
                    RaiseOnRuntimeValueChanged();
                }
            }
        }
    }
}
