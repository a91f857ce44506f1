/*
 * Serializable Color field that takes either an inline constant or a ColorVariable_SO asset.
 */
using System;
using UnityEngine;

namespace WelroRix.Unity.ScriptableObjectVariables
{
    [Serializable]
    public class ColorReference : VariableReferenceBase<Color, ColorVariable_SO>
    {

    }
}
