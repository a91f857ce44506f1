/*
 * Holds either an inline constant or a VariableBase_SO asset, picked by m_bUseConstant. The
 * implicit conversion lets a reference be used wherever the plain value is expected.
 */
using UnityEngine;

namespace WelroRix.Unity.ScriptableObjectVariables
{
    public abstract class VariableReferenceBase<PrimitiveType, SOVariableType> where SOVariableType : VariableBase_SO<PrimitiveType>
    {
        [SerializeField]
        private bool m_bUseConstant = true;
        [SerializeField]
        private PrimitiveType m_constantValue;
        [SerializeField]
        private SOVariableType m_variable;

        private const float c_fLabelWidth = 100f;

        #region Custom Getter/Setter
        public PrimitiveType Value
        {
            get
            {
                if (m_bUseConstant)
                {
                    return m_constantValue;
                }

                // Reached only with the constant off, so m_variable must then be assigned.
                return m_variable.RuntimeValue;
            }
        }

        public static implicit operator PrimitiveType(VariableReferenceBase<PrimitiveType, SOVariableType> reference)
        {
            return reference.Value;
        }

        /// <summary>
        /// Clears the asset link when switching to the constant, so only one source stays set.
        /// </summary>
        private void OnConstantUseChanged()
        {
            if (m_bUseConstant)
                m_variable = null;
        }
        #endregion
    }
}
