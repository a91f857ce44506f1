/*
 * Serializable Vector3 field that takes either an inline constant or a Vector3Variable_SO asset.
 */
using System;
using UnityEngine;

namespace WelroRix.Unity.ScriptableObjectVariables
{
    [Serializable]
    public class Vector3Reference : VariableReferenceBase<Vector3, Vector3Variable_SO>
    {

    }
}
