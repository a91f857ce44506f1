/*
 * Asset holding a shared Vector2, with the change event from VariableBase_SO.
 */
using UnityEngine;

namespace WelroRix.Unity.ScriptableObjectVariables
{
    [CreateAssetMenu(menuName = "Utility/Variables/Vector2", fileName = "Vector2Variable_")]
    public class Vector2Variable_SO : VariableBase_SO<Vector2>
    {

    }
}
