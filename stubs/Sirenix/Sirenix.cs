// Stand-in for Odin's serialization add-on (Sirenix): the two types src/ uses, nothing more.
using System;

namespace Sirenix.OdinInspector
{
	/// <summary>
	/// Stand-in: in the add-on, a MonoBehaviour whose fields Odin serializes; here a plain MonoBehaviour.
	/// </summary>
	public class SerializedMonoBehaviour : UnityEngine.MonoBehaviour
	{
	}
}

namespace Sirenix.Serialization
{
	/// <summary>
	/// Stand-in: marks a field for Odin to serialize.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class OdinSerializeAttribute : Attribute
	{
	}
}
