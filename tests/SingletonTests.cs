/*
 * Tests MonoBehaviourSingleton, its lazy variant and Coroutiner by creating components and
 * stepping frames. Each test has its own nested singleton type, so the static Instance slots do
 * not share state between tests, while Coroutiner's shared object is used as is.
 */
using System.Collections;
using UnityEngine;
using WelroRix.Singletons;
using WelroRix.Unity;
using WelroRix.Unity.Extensions;
using Xunit;

namespace WelroRix.Tests
{
	public class SingletonTests
	{
		public class Manager : MonoBehaviourSingleton<Manager> { }

		public class PersistentManager : MonoBehaviourSingleton<PersistentManager> { }

		public class LazyService : MonoBehaviourSingletonLazy<LazyService> { }

		[Fact]
		public void MonoBehaviourSingleton_FirstClaimsTheSlot_DuplicatesAreDestroyed_DestroyFreesIt()
		{
			int iCreated = 0;
			// Added before any instance exists, so it runs when the first one claims the slot. A
			// listener added after that runs at once, adding 10.
			Manager.AddInstanceCreatedListener(() => iCreated++);
			Manager first = TestHost.Create<Manager>();
			Assert.Same(first, Manager.Instance);
			Assert.Equal(1, iCreated);
			Manager.AddInstanceCreatedListener(() => iCreated += 10);
			Assert.Equal(11, iCreated);

			Manager duplicate = TestHost.Create<Manager>();
			Assert.True(duplicate != null);
			// The duplicate is gone only after a frame, and Instance still holds the first.
			PlayerLoop.RunFrame(0.1f);
			Assert.True(duplicate == null && duplicate.gameObject == null);
			Assert.Same(first, Manager.Instance);
			Assert.Equal("SampleScene", first.gameObject.scene.name);

			// Destroying the instance frees the slot for the next one. The listeners do not run
			// again, so the count stays 11.
			Object.DestroyImmediate(first.gameObject);
			Assert.Null(Manager.Instance);
			Manager second = TestHost.Create<Manager>();
			Assert.Same(second, Manager.Instance);
			Assert.Equal(11, iCreated);
			Object.DestroyImmediate(second.gameObject);
		}

		[Fact]
		public void MonoBehaviourSingleton_DontDestroyOnLoad_DetachesAndMovesTheObject()
		{
			GameObject goParent = new GameObject("Parent");
			GameObject goChild = new GameObject("Child");
			goChild.transform.SetParent(goParent.transform);
			// The object is inactive so the flag can be set before Awake. On activation the
			// manager leaves its parent and moves to the DontDestroyOnLoad scene, so destroying
			// the old parent leaves it alive.
			goChild.SetActive(false);
			PersistentManager manager = goChild.AddComponent<PersistentManager>();
			manager.m_bDontDestroyOnLoad = true;
			goChild.SetActive(true);

			Assert.Null(manager.transform.parent);
			Assert.Equal("DontDestroyOnLoad", manager.gameObject.scene.name);
			Object.DestroyImmediate(goParent);
			Assert.True(manager != null);
			Object.DestroyImmediate(goChild);
		}

		[Fact]
		public void MonoBehaviourSingletonLazy_IsCreatedOnUse_KeptAcrossLoads_AndRecreatedAfterDestroy()
		{
			// The first read of Instance creates the object, names it LazySingleton and keeps it
			// across loads.
			LazyService service = LazyService.Instance;
			Assert.Equal("LazySingleton", service.name);
			Assert.Equal("DontDestroyOnLoad", service.gameObject.scene.name);
			Assert.Same(service, LazyService.Instance);

			LazyService duplicate = new GameObject("Duplicate").AddComponent<LazyService>();
			PlayerLoop.RunFrame(0.1f);
			Assert.True(duplicate.gameObject == null);
			Assert.Same(service, LazyService.Instance);

			Object.DestroyImmediate(service.gameObject);
			// Once destroyed, the next read makes a new instance.
			Assert.NotSame(service, LazyService.Instance);
			Assert.True(LazyService.Instance != null);
		}

		/// <summary>
		/// Counts each step and yields null, so it steps once per frame until it is stopped.
		/// </summary>
		private static IEnumerator coroCount(int[] _arCounter)
		{
			while (true)
			{
				_arCounter[0]++;
				yield return null;
			}
		}

		[Fact]
		public void Coroutiner_RunsRoutinesOnItsSharedObject_StoppingThePreviousOne()
		{
			int[] arFirst = { 0 };
			int[] arSecond = { 0 };
			IEnumerator coroRunning = null;
			Coroutiner.StartCoroutineRef(ref coroRunning, coroCount(arFirst));
			Assert.Equal("Coroutiner", Coroutiner.Instance.name);
			Assert.NotNull(coroRunning);
			PlayerLoop.RunFrame(0.1f);
			// Two counts: one step when the routine starts and one in the frame.
			Assert.Equal(2, arFirst[0]);

			// Starting through the same ref stops the first routine, so its count stays at 2 while
			// the new one reaches 2.
			Coroutiner.StartCoroutineRef(ref coroRunning, coroCount(arSecond));
			PlayerLoop.RunFrame(0.1f);
			Assert.Equal(2, arFirst[0]);
			Assert.Equal(2, arSecond[0]);

			Coroutiner.StopCoroutineRef(ref coroRunning);
			Assert.Null(coroRunning);
			// Stopping clears the ref, and no more steps are counted.
			PlayerLoop.RunFrame(0.1f);
			Assert.Equal(2, arSecond[0]);
		}
	}
}
