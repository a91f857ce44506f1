/*
 * Extension methods that let a GameObject set a label or shape icon, or remove its icon, by
 * passing itself to the matching IconManager call.
 */
using TNRD.Utilities;
using UnityEngine;

namespace UnityEngine
{
	public static class GameObjectExtensions
	{
		public static void SetIcon(this GameObject gameObject, IconManager.LabelIcon labelIcon)
		{
			IconManager.SetIcon(gameObject, labelIcon);
		}

		public static void SetIcon(this GameObject gameObject, IconManager.ShapeIcon shapeIcon)
		{
			IconManager.SetIcon(gameObject, shapeIcon);
		}

		public static void RemoveIcon(this GameObject gameObject)
		{
			IconManager.RemoveIcon(gameObject);
		}
	}
}
