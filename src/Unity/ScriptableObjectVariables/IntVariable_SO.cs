/*
 * Asset holding a shared int, with the change event from VariableBase_SO.
 */
using UnityEngine;

namespace WelroRix.Unity.ScriptableObjectVariables
{
    [CreateAssetMenu(menuName = "Utility/Variables/Int", fileName = "IntVariable_")]
    public class IntVariable_SO : VariableBase_SO<int>
    {

    }
}
