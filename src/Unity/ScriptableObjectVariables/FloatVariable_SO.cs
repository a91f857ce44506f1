/*
 * Asset holding a shared float, with the change event from VariableBase_SO.
 */
using UnityEngine;

namespace WelroRix.Unity.ScriptableObjectVariables
{
    [CreateAssetMenu(menuName = "Utility/Variables/Float", fileName = "FloatVariable_")]
    public class FloatVariable_SO : VariableBase_SO<float>
    {

    }
}
