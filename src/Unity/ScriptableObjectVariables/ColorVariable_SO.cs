/*
 * Asset holding a shared Color, with the change event from VariableBase_SO.
 */
using UnityEngine;

namespace WelroRix.Unity.ScriptableObjectVariables
{
    [CreateAssetMenu(menuName = "Utility/Variables/Color", fileName = "ColorVariable_")]
    public class ColorVariable_SO : VariableBase_SO<Color>
    {
    }
}
