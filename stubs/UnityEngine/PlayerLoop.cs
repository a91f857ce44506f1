// Stand-in for the Unity engine's frame loop, Time and Application. PlayerLoop.RunFrame is not an
// engine API: it is the host's call that runs one frame, as the engine does each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal static readonly List<Component> s_liComponents = new List<Component>();
		internal static readonly List<Coroutine> s_liCoroutines = new List<Coroutine>();
		internal static readonly List<Object> s_liDestroyQueue = new List<Object>();
		internal static int s_iFrame;

		/// <summary>
		/// Runs one frame: Start before a component's first Update, Update, coroutines, LateUpdate,
		/// then the destroys asked for.
		/// </summary>
		public static void RunFrame(float _fDeltaTime)
		{
			s_iFrame++;
			Time.unscaledDeltaTime = _fDeltaTime;
			Time.deltaTime = _fDeltaTime * Time.timeScale;

			foreach (Behaviour behaviour in liLiveBehaviours().Where((Behaviour b) => !b.m_bStarted))
			{
				behaviour.m_bStarted = true;
				SendMessage(behaviour, "Start");
			}
			foreach (Behaviour behaviour in liLiveBehaviours().Where((Behaviour b) => b.m_bStarted))
			{
				SendMessage(behaviour, "Update");
			}
			foreach (Coroutine coroutine in s_liCoroutines.ToArray().Where((Coroutine c) => c.m_iStartFrame < s_iFrame))
			{
				// A destroyed or deactivated owner's routines stop.
				coroutine.m_bDone |= coroutine.m_owner.m_bDestroyed || !coroutine.m_owner.m_gameObject.activeInHierarchy;
				coroutine.Step();
			}
			s_liCoroutines.RemoveAll((Coroutine c) => c.m_bDone);
			foreach (Behaviour behaviour in liLiveBehaviours().Where((Behaviour b) => b.m_bStarted))
			{
				SendMessage(behaviour, "LateUpdate");
			}

			Object[] arToDestroy = s_liDestroyQueue.ToArray();
			s_liDestroyQueue.Clear();
			foreach (Object destroyed in arToDestroy)
			{
				Object.DestroyImmediate(destroyed);
			}
		}

		/// <summary>The behaviours that exist when a step starts, each taken while it is live.</summary>
		private static IEnumerable<Behaviour> liLiveBehaviours() => s_liComponents.OfType<Behaviour>().ToArray().Where((Behaviour b) => b.bLive);

		/// <summary>The message method found for each class and message name, or null.</summary>
		private static readonly Dictionary<(Type, string), MethodInfo> s_dictMessageMethods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>
		/// Calls the message method of that name declared on the target's class or the nearest base
		/// class, public or not; an exception it throws is logged, as the engine does.
		/// </summary>
		internal static void SendMessage(object _target, string _strMessage)
		{
			if (!s_dictMessageMethods.TryGetValue((_target.GetType(), _strMessage), out MethodInfo method))
			{
				for (Type type = _target.GetType(); type != null && method == null; type = type.BaseType)
				{
					method = type.GetMethod(_strMessage, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				s_dictMessageMethods[(_target.GetType(), _strMessage)] = method;
			}
			if (method == null)
			{
				return;
			}
			try
			{
				method.Invoke(_target, null);
			}
			catch (TargetInvocationException exception)
			{
				Debug.LogException(exception.InnerException, _target as Object);
			}
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Application
	{
		public static bool isPlaying => true;

		/// <summary>Sends OnApplicationQuit to the live components.</summary>
		public static void Quit()
		{
			foreach (Component component in PlayerLoop.s_liComponents.ToArray().Where((Component c) => c.m_bAwoken))
			{
				PlayerLoop.SendMessage(component, "OnApplicationQuit");
			}
		}
	}
}
