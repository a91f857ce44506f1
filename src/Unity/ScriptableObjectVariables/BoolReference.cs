/*
 * Serializable bool field that takes either an inline constant or a BoolVariable_SO asset.
 */
using System;
using UnityEngine;

namespace WelroRix.Unity.ScriptableObjectVariables
{
    [Serializable]
    public class BoolReference : VariableReferenceBase<bool, BoolVariable_SO>
    {

    }
}
