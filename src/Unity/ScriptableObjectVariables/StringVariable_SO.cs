/*
 * Asset holding a shared string, with the change event from VariableBase_SO.
 */
using UnityEngine;

namespace WelroRix.Unity.ScriptableObjectVariables
{
    [CreateAssetMenu(menuName = "Utility/Variables/String", fileName = "StringVariable_")]
    public class StringVariable_SO : VariableBase_SO<string>
    {

    }
}
