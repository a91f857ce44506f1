using UnityEngine;

namespace WelroRix.Unity
{
	/// <summary>
	/// Specifies that a string variables represents a layer.
	/// Adds a popup to select the layer.
	/// </summary>
	public class LayerAttribute : PropertyAttribute
	{
	}
}
