/*
 * Serializable int field that takes either an inline constant or an IntVariable_SO asset.
 */
using System;
using UnityEngine;

namespace WelroRix.Unity.ScriptableObjectVariables
{
    [Serializable]
    public class IntReference : VariableReferenceBase<int, IntVariable_SO>
    {

    }
}
