using System;
using System.Collections.Generic;
using TNRD.Utilities;
using UnityEngine;
using UnityEngine.SceneManagement;
using WelroRix.Unity;
using WelroRix.Unity.Animation;
using WelroRix.Unity.Extensions;
using WelroRix.Unity.Gizmos;
using WelroRix.Unity.ScriptableObjectVariables;
using Xunit;

namespace WelroRix.Tests
{
	public class ComponentAndAssetTests
	{
		/// <summary>
		/// Adds one log entry to the instance given to Initialize each time the base class runs
		/// Execute, so the log length counts executions.
		/// </summary>
		public class RecordingState : GenericAnimatorStateMachineBehaviour<List<string>>
		{
			protected override void Execute(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) => m_classInstance.Add("execute");
		}

		/// <summary>
		/// Counts Awake calls so the instantiate test can check that the copy is woken once;
		/// m_iValue is the serialized value the copy is expected to carry.
		/// </summary>
		public class Spawnable : MonoBehaviour
		{
			[SerializeField] private int m_iValue;
			[NonSerialized] public int iAwakeCount;
			public int iValue => m_iValue;
			private void Awake() { iAwakeCount++; }
		}

		[Fact]
		public void ParticleSystemStoppedCallbackReceiver_FiresWhenTheSystemStops()
		{
			GameObject goSystem = new GameObject("Sparks", typeof(ParticleSystem));
			ParticleSystem system = goSystem.GetComponent<ParticleSystem>();
			// The receiver is added while the object is inactive, so its field is set before it
			// wakes. The check after reactivation shows that waking switches the system's stop
			// action to Callback.
			goSystem.SetActive(false);
			ParticleSystemStoppedCallbackReceiver receiver = goSystem.AddComponent<ParticleSystemStoppedCallbackReceiver>();
			TestHost.SetFields(receiver, ("m_particleSystem", system));
			goSystem.SetActive(true);
			Assert.Equal(ParticleSystemStopAction.Callback, system.main.stopAction);

			int iStopped = 0;
			receiver.ParticleSystemStoppedEvent += () => iStopped++;
			system.Play();
			// With the Callback stop action, Stop sends OnParticleSystemStopped, and the receiver
			// raises its event once.
			system.Stop();
			Assert.Equal(1, iStopped);
			UnityEngine.Object.DestroyImmediate(goSystem);
		}

		/// <summary>
		/// The state-event value acts as flags: 1 executes on enter, 2 on exit, 3 on both, 0 on
		/// neither, as the expected counts show.
		/// </summary>
		[Theory]
		[InlineData(1, 1, 0)]
		[InlineData(2, 0, 1)]
		[InlineData(3, 1, 1)]
		[InlineData(0, 0, 0)]
		public void StateMachineBehaviour_ExecutesOnTheFlaggedStateEvents(int _iStateEvent, int _iOnEnter, int _iOnExit)
		{
			RecordingState state = ScriptableObject.CreateInstance<RecordingState>();
			TestHost.SetFields(state, ("m_eStateEvent", (RecordingState.StateEvent)_iStateEvent));
			List<string> liLog = new List<string>();
			state.Initialize(liLog);
			Animator animator = new GameObject("Animated").AddComponent<Animator>();

			state.OnStateEnter(animator, new AnimatorStateInfo(), 0);
			Assert.Equal(_iOnEnter, liLog.Count);
			state.OnStateExit(animator, new AnimatorStateInfo(), 0);
			// The log grows cumulatively, so after exit it holds the enter and exit executions
			// together.
			Assert.Equal(_iOnEnter + _iOnExit, liLog.Count);
			UnityEngine.Object.DestroyImmediate(animator.gameObject);
		}

		/// <summary>Makes the asset with a serialized default value, as loading it does.</summary>
		private static TVariable variableLoaded<TVariable>(object _defaultValue) where TVariable : ScriptableObject
		{
			TVariable variable = ScriptableObject.CreateInstance<TVariable>();
			TestHost.SetFields(variable, ("DefaultValue", _defaultValue));
			// OnEnable is found by name through the base types and called as loading would. The
			// flag test shows it copies DefaultValue into RuntimeValue.
			typeof(TVariable).GetMethodWithBaseTypes("OnEnable").Invoke(variable, null);
			return variable;
		}

		/// <summary>
		/// With the reference's default settings, Value gives the constant. After m_bUseConstant is
		/// turned off and a loaded variable is set, the implicit conversion gives the asset's
		/// value.
		/// </summary>
		private static void AssertReference<TReference, TValue, TVariable>(TValue _constant, TValue _assetValue)
			where TReference : VariableReferenceBase<TValue, TVariable>, new() where TVariable : VariableBase_SO<TValue>
		{
			TReference reference = new TReference();
			TestHost.SetFields(reference, ("m_constantValue", _constant));
			Assert.Equal(_constant, reference.Value);
			TestHost.SetFields(reference, ("m_bUseConstant", false), ("m_variable", variableLoaded<TVariable>(_assetValue)));
			Assert.Equal(_assetValue, (TValue)reference);
		}

		[Fact]
		public void Variables_StartFromTheirDefault_AndReferencesGiveConstantOrAssetValue()
		{
			BoolVariable_SO flag = variableLoaded<BoolVariable_SO>(true);
			Assert.True(flag.RuntimeValue);
			int iChanged = 0;
			flag.OnRuntimeValueChanged += () => iChanged++;
			// Writing the same value raises no change event; only a real change does, as the count
			// going 0 then 1 shows.
			flag.RuntimeValue = true;
			Assert.Equal(0, iChanged);
			flag.RuntimeValue = false;
			Assert.Equal(1, iChanged);
			Assert.False(flag.RuntimeValue);
			FloatVariable_SO speed = variableLoaded<FloatVariable_SO>(1f);
			speed.OnRuntimeValueChanged += () => iChanged++;
			speed.RuntimeValue = 2f;
			// The count is shared, so the float variable's change takes it to 2.
			Assert.Equal(2, iChanged);

			AssertReference<BoolReference, bool, BoolVariable_SO>(false, true);
			AssertReference<ColorReference, Color, ColorVariable_SO>(new Color(1f, 0f, 0f), new Color(0f, 0f, 1f, 0.5f));
			AssertReference<FloatReference, float, FloatVariable_SO>(1.5f, 2.5f);
			AssertReference<IntReference, int, IntVariable_SO>(3, 4);
			AssertReference<StringReference, string, StringVariable_SO>("constant", "asset");
			AssertReference<Vector2Reference, Vector2, Vector2Variable_SO>(new Vector2(1f, 2f), new Vector2(3f, 4f));
			AssertReference<Vector3Reference, Vector3, Vector3Variable_SO>(new Vector3(1f, 2f, 3f), new Vector3(4f, 5f, 6f));
		}

		[Fact]
		public void MeshGizmo_SetMeshes_DestroysTheHeldMeshes_AndKeepsTheNewList()
		{
			MeshGizmo gizmo = ScriptableObject.CreateInstance<MeshGizmo>();
			Mesh held = new Mesh { vertices = new[] { Vector3.one } };
			gizmo.m_liMeshes.Add(held);
			List<Mesh> liNew = new List<Mesh> { new Mesh() };

			gizmo.SetMeshes(liNew);
			// The engine's Object equality reports a destroyed mesh as null while the C# reference
			// still exists. So its vertices can still be read, and they are expected to be
			// cleared.
			Assert.True(held == null);
			Assert.Empty(held.vertices);
			// The gizmo keeps the very list passed in, not a copy.
			Assert.Same(liNew, gizmo.m_liMeshes);
			Assert.True(liNew[0] != null);
		}

		[Fact]
		public void GameObjectIcons_AreSetAndRemovedThroughIconManager()
		{
			GameObject gameObject = new GameObject("Marked");
			gameObject.SetIcon(IconManager.LabelIcon.Red);
			Assert.Equal(IconManager.LabelIcon.Red, IconManager.GetIcon(gameObject));
			// A shape icon replaces the label icon; RemoveIcon then leaves none.
			gameObject.SetIcon(IconManager.ShapeIcon.DiamondBlue);
			Assert.Equal(IconManager.ShapeIcon.DiamondBlue, IconManager.GetIcon(gameObject));
			gameObject.RemoveIcon();
			Assert.Null(IconManager.GetIcon(gameObject));
			UnityEngine.Object.DestroyImmediate(gameObject);
		}

		[Fact]
		public void UnityObjectExtensions_ReadLayerBits_AndInstantiateIntoAScene()
		{
			// 0b1010 sets bits 1 and 3, so only layers 1 and 3 are in the mask.
			LayerMask mask = 0b1010;
			Assert.True(mask.bHasLayer(1) && mask.bHasLayer(3));
			Assert.False(mask.bHasLayer(0) || mask.bHasLayer(2));

			Spawnable original = TestHost.Create<Spawnable>(("m_iValue", 7));
			Scene level = SceneManager.CreateScene("Level");
			// The copy is expected to be named with "(Clone)", keep the value 7, be woken once,
			// sit at the given pose and land in Level, while the original stays in SampleScene.
			Spawnable copy = UnityObjectExtensions.Instantiate(original, new Vector3(1f, 2f, 3f), Quaternion.Euler(0f, 90f, 0f), level);

			Assert.NotSame(original, copy);
			Assert.Equal("Spawnable(Clone)", copy.name);
			Assert.Equal(7, copy.iValue);
			Assert.Equal(1, copy.iAwakeCount);
			Assert.Equal(new Vector3(1f, 2f, 3f), copy.transform.position);
			// A 90° turn about y maps forward (0,0,1) to (1,0,0); AssertNear allows for float
			// error from the rotation.
			TestHost.AssertNear(new Vector3(1f, 0f, 0f), copy.transform.rotation * Vector3.forward);
			Assert.True(copy.gameObject.scene == level);
			Assert.Equal("SampleScene", original.gameObject.scene.name);
			UnityEngine.Object.DestroyImmediate(original.gameObject);
			UnityEngine.Object.DestroyImmediate(copy.gameObject);
		}
	}
}
