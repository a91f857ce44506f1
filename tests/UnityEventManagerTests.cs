/*
 * Exercises UnityEventManager<PingEvent>: immediate delivery with TriggerEvent, once listeners,
 * dispatch by an event's runtime type, queued delivery spread over Update calls within a time
 * budget, and the effect of quitting. PingEvent records its number and whether Dispose was called,
 * which is how the tests see what the manager did with each event.
 */
using System.Collections.Generic;
using UnityEngine;
using WelroRix.Unity;
using WelroRix.Unity.EventManager;
using Xunit;

namespace WelroRix.Tests
{
	public class UnityEventManagerTests
	{
		public class PingEvent : GameEvent
		{
			public int m_iNumber;
			public bool m_bDisposed;

			public override void Dispose() { m_bDisposed = true; }
		}

		/// <summary>
		/// Derives from PingEvent, so a trigger can show whether PingEvent listeners also hear a
		/// subclass.
		/// </summary>
		public class LoudPingEvent : PingEvent { }

		[Fact]
		public void ManagerInInitializerList_DeliversTriggeredEvents_ThenDisposesThem()
		{
			UnityEventManager<PingEvent> manager = TestHost.Create<UnityEventManager<PingEvent>>();
			PersistentManagersInitializer initializer = TestHost.Create<PersistentManagersInitializer>(
				("m_liInitializables", new List<IOrderedInitializable> { manager }));
			List<int> liReceived = new List<int>();
			UnityEventManager<PingEvent>.GameEventDelegate<PingEvent> listener = (PingEvent _event) => liReceived.Add(_event.m_iNumber);
			// The listener is added from the initializer's callback through Instance, so the
			// delivery of 1 below shows the frame ran that callback with Instance on this manager.
			PersistentManagersInitializer.AddInitializedListener(() => UnityEventManager<PingEvent>.Instance.AddListener(listener));
			PlayerLoop.RunFrame(0.1f);

			PingEvent ping = new PingEvent { m_iNumber = 1 };
			manager.TriggerEvent(ping);
			Assert.Equal(new[] { 1 }, liReceived);
			Assert.True(ping.m_bDisposed);
			// The trigger disposed the event, and a plain listener stays registered after it has
			// run.
			Assert.True(manager.bHasListener(listener));

			manager.RemoveListener(listener);
			manager.TriggerEvent(new PingEvent { m_iNumber = 2 });
			Assert.False(manager.bHasListener(listener));
			Assert.Equal(new[] { 1 }, liReceived);
			Object.DestroyImmediate(initializer.gameObject);
			Object.DestroyImmediate(manager.gameObject);
		}

		[Fact]
		public void OnceListeners_RunOnce_AndDispatchGoesByRuntimeType()
		{
			UnityEventManager<PingEvent> manager = TestHost.Create<UnityEventManager<PingEvent>>();
			List<string> liReceived = new List<string>();
			manager.AddListenerOnce<PingEvent>((PingEvent _event) => liReceived.Add("once"));
			manager.AddListener<PingEvent>((PingEvent _event) => liReceived.Add("always"));
			manager.AddListener<LoudPingEvent>((LoudPingEvent _event) => liReceived.Add("loud"));

			manager.TriggerEvent(new PingEvent());
			manager.TriggerEvent(new PingEvent());
			manager.TriggerEvent(new LoudPingEvent());
			// The LoudPingEvent reached only the LoudPingEvent listener, so PingEvent listeners
			// are matched by exact runtime type, not inheritance. The once listener ran only on
			// the first trigger.
			Assert.Equal(new[] { "once", "always", "always", "loud" }, liReceived);

			manager.RemoveAll();
			manager.TriggerEvent(new LoudPingEvent());
			Assert.Equal(4, liReceived.Count);

			// A once listener added while the event is delivered waits for the next trigger.
			UnityEventManager<PingEvent>.GameEventDelegate<PingEvent> second = (PingEvent _event) => liReceived.Add("second");
			manager.AddListenerOnce<PingEvent>((PingEvent _event) => manager.AddListenerOnce(second));
			manager.TriggerEvent(new PingEvent());
			// The inner once listener was added during delivery but did not run then. It fires on
			// the next trigger only, which gives a single "second".
			Assert.True(manager.bHasListener(second));
			manager.TriggerEvent(new PingEvent());
			manager.TriggerEvent(new PingEvent());
			Assert.Equal(new[] { "second" }, liReceived.GetRange(4, liReceived.Count - 4));
			Object.DestroyImmediate(manager.gameObject);
		}

		[Fact]
		public void QueuedEvents_WaitForUpdate_WithinTheTimeLimit_AndQuitClearsThem()
		{
			UnityEventManager<PingEvent> manager = TestHost.Create<UnityEventManager<PingEvent>>(
				("LimitQueueProcesing", true), ("QueueProcessTime", 0.15f));
			List<int> liReceived = new List<int>();

			// With no listeners, QueueEvent returns false and writes a warning to the console,
			// which strCaptureLog collects.
			string strLog = TestHost.strCaptureLog(() => Assert.False(manager.QueueEvent(new PingEvent())));
			Assert.Contains("Warning: EventManager: QueueEvent failed", strLog);

			manager.AddListener<PingEvent>((PingEvent _event) => liReceived.Add(_event.m_iNumber));
			for (int i = 1; i <= 5; i++)
			{
				Assert.True(manager.QueueEvent(new PingEvent { m_iNumber = i }));
			}
			Assert.Empty(liReceived);

			// Each event counts one frame's deltaTime: after two events 0.2 passes the 0.15 limit.
			PlayerLoop.RunFrame(0.1f);
			// At 0.1 per event against the 0.15 limit, event 1 brings the total to 0.1 and event 2
			// to 0.2, so delivery stops and 3 to 5 wait. The next frame sends 3 and 4 the same
			// way.
			Assert.Equal(new[] { 1, 2 }, liReceived);
			PlayerLoop.RunFrame(0.1f);
			Assert.Equal(new[] { 1, 2, 3, 4 }, liReceived);

			// Without the limit, the whole queue goes out in one Update.
			TestHost.SetFields(manager, ("LimitQueueProcesing", false));
			manager.QueueEvent(new PingEvent { m_iNumber = 6 });
			manager.QueueEvent(new PingEvent { m_iNumber = 7 });
			PlayerLoop.RunFrame(0.1f);
			Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, liReceived);

			// Quitting drops the listeners and the queue: a queued event is never triggered or disposed.
			PingEvent pending = new PingEvent();
			manager.QueueEvent(pending);
			Application.Quit();
			PlayerLoop.RunFrame(0.1f);
			Assert.False(pending.m_bDisposed);
			// After quitting, QueueEvent fails as it did with no listeners, because the listeners
			// were dropped.
			Assert.False(manager.QueueEvent(new PingEvent()));
			Object.DestroyImmediate(manager.gameObject);
		}
	}
}
