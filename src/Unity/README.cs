using UnityEngine;

namespace WelroRix.Unity
{
	/// <summary>
	/// <para>Simply put some <see cref="TextArea"/> attributes on a public field of this type to use it to leave
	/// important reminders and instructions in the editor.</para>
	/// <para>Helps if you have multiple people working on a project and you want to pass on important instructions
	/// such as informing them that a particular game object is important, that they should clone an object when
	/// inheriting from a specific class, what tagging and layering systems are being used, etc.</para>
	/// </summary>
	[DoNotIncludeInBuilds]
	public class README : MonoBehaviour
	{
	}
}
