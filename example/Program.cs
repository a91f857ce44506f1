// The host's part: builds one small scene the way scene data would (objects, components,
// serialized fields), then runs frames with the engine stand-in's loop and prints what happened.
using System;
using System.Collections.Generic;
using UnityEngine;
using WelroRix.Unity;
using WelroRix.Unity.EventManager;

namespace WelroRix.Example
{
	/// <summary>The example's own event.</summary>
	public class GreetingEvent : GameEvent
	{
		public string m_strText;
	}

	public static class Program
	{
		/// <summary>Sets a serialized field, as loading scene data does.</summary>
		private static void SetSerializedField(object _target, string _strField, object _value)
		{
			_target.GetType().GetFieldWithBaseTypes(_strField).SetValue(_target, _value);
		}

		public static void Main()
		{
			// Scene: an event manager, a core scene initializer holding it, a target and a lerping object.
			UnityEventManager<GreetingEvent> eventManager = new GameObject("EventManager").AddComponent<UnityEventManager<GreetingEvent>>();

			GameObject goInitializer = new GameObject("CoreSceneInitializer");
			goInitializer.SetActive(false);
			CoreSceneInitializer initializer = goInitializer.AddComponent<CoreSceneInitializer>();
			SetSerializedField(initializer, "m_liInitializables", new List<IOrderedInitializable> { eventManager });

			GameObject goTarget = new GameObject("Target");
			goTarget.transform.position = new Vector3(4f, 2f, 0f);

			GameObject goMover = new GameObject("Mover");
			goMover.SetActive(false);
			LerpToTransform lerpToTransform = goMover.AddComponent<LerpToTransform>();
			SetSerializedField(lerpToTransform, "m_eLerpMode", LerpToTransform.LerpMode.Lerp);
			SetSerializedField(lerpToTransform, "m_fLerpDuration", 0.5f);

			// The game's code: listen for the event, and trigger it once the core scene is initialized.
			eventManager.AddListener<GreetingEvent>((GreetingEvent _event) => Console.WriteLine($"Listener received GreetingEvent: {_event.m_strText}"));
			CoreSceneInitializer.AddInitializedListener(() =>
			{
				Console.WriteLine("CoreSceneInitializer finished initializing");
				eventManager.TriggerEvent(new GreetingEvent { m_strText = "hello from the initialized listener" });
			});

			// Loading the scene activates the objects, which runs their Awake.
			goInitializer.SetActive(true);
			goMover.SetActive(true);
			lerpToTransform.Initialize(goTarget.transform);

			for (int iFrame = 1; iFrame <= 20; iFrame++)
			{
				PlayerLoop.RunFrame(0.1f);
				Console.WriteLine($"Frame {iFrame}: Mover at {goMover.transform.position}");
				if (goMover.transform.position == goTarget.transform.position)
				{
					Console.WriteLine($"Mover reached the target at {goTarget.transform.position}");
					break;
				}
			}
			Console.WriteLine($"CoreSceneInitializer.bInitialized: {CoreSceneInitializer.bInitialized}");
		}
	}
}
