/*
 * Tests the scene initializers, which run a serialized list of IOrderedInitializable items through
 * an Awake chain and then a Start chain. Each item hands control to the next one by calling its
 * callback. Item writes each call into a shared log so the order can be checked. Each initializer
 * type exposes a static bInitialized flag, and CoreSceneInitializer also has an Instance and
 * initialized listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WelroRix.Unity;
using Xunit;

namespace WelroRix.Tests
{
	public class OrderedInitializerTests
	{
		/// <summary>An item that records its calls and, unless told to wait, calls back at once.</summary>
		private class Item : IOrderedInitializable
		{
			public readonly List<string> m_liLog;
			public readonly string m_strName;
			/// <summary>
			/// When set, OrderedAwake stores the callback instead of calling it, so the test
			/// decides when the Awake chain goes on.
			/// </summary>
			public bool m_bWaitInAwake;
			/// <summary>
			/// Throws after logging, to check that the initializer catches the exception and moves
			/// on to the next item.
			/// </summary>
			public bool m_bThrow;
			public OrderedInitializer.InitializationCallback m_pendingCallback;

			public Item(List<string> _liLog, string _strName) { m_liLog = _liLog; m_strName = _strName; }

			public void OrderedAwake(OrderedInitializer.InitializationCallback _callback)
			{
				m_liLog.Add(m_strName + ".Awake");
				if (m_bThrow) throw new InvalidOperationException("broken item");
				if (m_bWaitInAwake) m_pendingCallback = _callback; else _callback();
			}

			public void OrderedStart(OrderedInitializer.InitializationCallback _callback)
			{
				m_liLog.Add(m_strName + ".Start");
				_callback();
			}
		}

		[Fact]
		public void CoreSceneInitializer_RunsAwakeThenStartChainsInOrder_ThenNotifiesListeners()
		{
			List<string> liLog = new List<string>();
			// Registered before any initializer exists; it still runs once, when initialization
			// finishes.
			CoreSceneInitializer.AddInitializedListener(() => liLog.Add("initialized"));
			CoreSceneInitializer initializer = TestHost.Create<CoreSceneInitializer>(
				("m_liInitializables", new List<IOrderedInitializable> { new Item(liLog, "A"), new Item(liLog, "B") }));

			// The Awake chain runs inside Create, while the Start chain waits for the first frame.
			Assert.Equal(new[] { "A.Awake", "B.Awake" }, liLog);
			Assert.Same(initializer, CoreSceneInitializer.Instance);
			Assert.False(CoreSceneInitializer.bInitialized);

			PlayerLoop.RunFrame(0.1f);
			// Start calls follow list order, and the listener runs only after both have called
			// back.
			Assert.Equal(new[] { "A.Awake", "B.Awake", "A.Start", "B.Start", "initialized" }, liLog);
			Assert.True(CoreSceneInitializer.bInitialized);

			// A listener added after initialization runs at once; the earlier one does not run again.
			CoreSceneInitializer.AddInitializedListener(() => liLog.Add("late"));
			Assert.Equal("late", liLog[^1]);
			Assert.Single(liLog, "initialized");

			UnityEngine.Object.DestroyImmediate(initializer.gameObject);
			// Destroying the initializer resets the static flag to false.
			Assert.False(CoreSceneInitializer.bInitialized);
		}

		[Fact]
		public void ItemWaitingInAwake_HoldsTheNextItemsAndTheStartChain_UntilItCallsBack()
		{
			List<string> liLog = new List<string>();
			Item waiting = new Item(liLog, "A") { m_bWaitInAwake = true };
			PlatformSceneInitializer initializer = TestHost.Create<PlatformSceneInitializer>(
				("m_liInitializables", new List<IOrderedInitializable> { waiting, new Item(liLog, "B") }));

			PlayerLoop.RunFrame(0.1f);
			// B.Awake does not run while A holds its callback. The Start chain has not begun
			// either, even though a frame has run.
			Assert.Equal(new[] { "A.Awake" }, liLog);
			Assert.False(PlatformSceneInitializer.bInitialized);

			// Start has already run, so finishing the Awake chain begins the Start chain at once.
			waiting.m_pendingCallback();
			Assert.Equal(new[] { "A.Awake", "B.Awake", "A.Start", "B.Start" }, liLog);
			Assert.True(PlatformSceneInitializer.bInitialized);
			UnityEngine.Object.DestroyImmediate(initializer.gameObject);
		}

		[Fact]
		public void ThrowingItem_IsLoggedAndSkipped()
		{
			List<string> liLog = new List<string>();
			PersistentManagersInitializer initializer = null;
			// The initializer is assigned inside the lambda because Create runs within the log
			// capture.
			string strLog = TestHost.strCaptureLog(() => initializer = TestHost.Create<PersistentManagersInitializer>(
				("m_liInitializables", new List<IOrderedInitializable> { new Item(liLog, "A") { m_bThrow = true }, new Item(liLog, "B") })));

			Assert.Contains("broken item", strLog);
			// B still gets its Awake after A throws, and the exception message reaches the log.
			Assert.Equal(new[] { "A.Awake", "B.Awake" }, liLog);
			PlayerLoop.RunFrame(0.1f);
			// A never called its callback, yet initialization completes, so a throwing item does
			// not stop the chain.
			Assert.True(PersistentManagersInitializer.bInitialized);
			UnityEngine.Object.DestroyImmediate(initializer.gameObject);
		}
	}
}
