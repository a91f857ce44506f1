/*
 * Asset holding a shared Vector3, with the change event from VariableBase_SO.
 */
using UnityEngine;

namespace WelroRix.Unity.ScriptableObjectVariables
{
    [CreateAssetMenu(menuName = "Utility/Variables/Vector3", fileName = "Vector3Variable_")]
    public class Vector3Variable_SO : VariableBase_SO<Vector3>
    {

    }
}
