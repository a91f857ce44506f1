/*
 * Serializable float field that takes either an inline constant or a FloatVariable_SO asset.
 */
using System;
using UnityEngine;

namespace WelroRix.Unity.ScriptableObjectVariables
{
    [Serializable]
    public class FloatReference : VariableReferenceBase<float, FloatVariable_SO>
    {

    }
}
