/*
 * Serializable string field that takes either an inline constant or a StringVariable_SO asset.
 */
using System;
using UnityEngine;

namespace WelroRix.Unity.ScriptableObjectVariables
{
    [Serializable]
    public class StringReference : VariableReferenceBase<string, StringVariable_SO>
    {

    }
}
