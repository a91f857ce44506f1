// Stand-in for the Unity engine's scenes: a scene is a name; every GameObject's root sits in one.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		private readonly int m_iHandle;

		internal Scene(int _iHandle, string _strName)
		{
			m_iHandle = _iHandle;
			name = _strName;
		}

		public string name { get; }

		public static bool operator ==(Scene _a, Scene _b) => _a.m_iHandle == _b.m_iHandle;
		public static bool operator !=(Scene _a, Scene _b) => _a.m_iHandle != _b.m_iHandle;
		public override bool Equals(object _other) => _other is Scene scene && scene == this;
		public override int GetHashCode() => m_iHandle;
	}

	public static class SceneManager
	{
		private static readonly List<Scene> s_liScenes = new List<Scene> { new Scene(1, "SampleScene") };
		internal static readonly Scene s_dontDestroyOnLoad = new Scene(-1, "DontDestroyOnLoad");

		public static Scene GetActiveScene() => s_liScenes[0];

		/// <summary>Host: a new empty scene of that name.</summary>
		public static Scene CreateScene(string _strName)
		{
			Scene scene = new Scene(s_liScenes.Count + 1, _strName);
			s_liScenes.Add(scene);
			return scene;
		}

		/// <summary>Moves a root GameObject, with its children, into the scene.</summary>
		public static void MoveGameObjectToScene(GameObject _gameObject, Scene _scene)
		{
			if (_gameObject.transform.parent == null)
			{
				_gameObject.m_scene = _scene;
			}
		}
	}
}
