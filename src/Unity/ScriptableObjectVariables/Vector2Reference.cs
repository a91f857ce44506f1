/*
 * Serializable Vector2 field that takes either an inline constant or a Vector2Variable_SO asset.
 */
using System;
using UnityEngine;

namespace WelroRix.Unity.ScriptableObjectVariables
{
    [Serializable]
    public class Vector2Reference : VariableReferenceBase<Vector2, Vector2Variable_SO>
    {
    }
}
