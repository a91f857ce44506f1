using System;

namespace WelroRix.Unity
{
	/// <summary>
	/// <para><see cref="MonoBehaviour"/>s, flagged with this attribute, or patterns of types matching script names
	/// which inherit from types flagged with this attribute, should only be included when working in the Unity Editor,
	/// and removed from builds of the game.</para>
	/// <para>Useful for defining helper or debug tools to ensure they don't end up in release builds of the game.</para>
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public class DoNotIncludeInBuildsAttribute : Attribute
	{
	}
}
