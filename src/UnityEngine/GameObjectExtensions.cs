using TNRD.Utilities;
using UnityEngine;

namespace UnityEngine
{
	/// <summary>
	/// Declared in the UnityEngine namespace, so these extensions are visible wherever UnityEngine
	/// is imported.
	/// </summary>
	public static class GameObjectExtensions
	{
		public static void SetIcon(this GameObject gameObject, IconManager.LabelIcon labelIcon)
		{
		}

		public static void SetIcon(this GameObject gameObject, IconManager.ShapeIcon shapeIcon)
		{
		}

		public static void RemoveIcon(this GameObject gameObject)
		{
		}
	}
}
