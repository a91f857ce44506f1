// Stand-in for TNRD.Utilities.IconManager, an editor tool that sets a GameObject's icon in the
// scene view. Here the icon is kept for each GameObject, where a caller can read it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TNRD.Utilities
{
	/// <summary>
	/// Stand-in: keeps the icon set for each GameObject.
	/// </summary>
	public static class IconManager
	{
		/// <summary>Label icons, by colour.</summary>
		public enum LabelIcon { Gray, Blue, Teal, Green, Yellow, Orange, Red, Purple }

		/// <summary>Shape icons, by shape and colour.</summary>
		public enum ShapeIcon { CircleGray, CircleBlue, CircleGreen, CircleRed, DiamondGray, DiamondBlue, DiamondGreen, DiamondRed }

		private static readonly Dictionary<GameObject, Enum> s_dictIcons = new Dictionary<GameObject, Enum>();

		public static void SetIcon(GameObject _gameObject, LabelIcon _eIcon) => s_dictIcons[_gameObject] = _eIcon;

		public static void SetIcon(GameObject _gameObject, ShapeIcon _eIcon) => s_dictIcons[_gameObject] = _eIcon;

		public static void RemoveIcon(GameObject _gameObject) => s_dictIcons.Remove(_gameObject);

		/// <summary>
		/// The icon set on <paramref name="_gameObject"/>, or null when it has none.
		/// </summary>
		public static Enum GetIcon(GameObject _gameObject) => s_dictIcons.TryGetValue(_gameObject, out Enum eIcon) ? eIcon : null;
	}
}
