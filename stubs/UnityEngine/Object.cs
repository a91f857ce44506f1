// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject and Coroutine. A destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_bDestroyed;
		private string m_strName = "";

		public virtual string name { get => m_strName; set => m_strName = value; }

		private static bool bIsNull(Object _object) => ReferenceEquals(_object, null) || _object.m_bDestroyed;

		public static bool operator ==(Object _a, Object _b) => bIsNull(_a) || bIsNull(_b) ? bIsNull(_a) && bIsNull(_b) : ReferenceEquals(_a, _b);
		public static bool operator !=(Object _a, Object _b) => !(_a == _b);
		public static implicit operator bool(Object _object) => !bIsNull(_object);
		public override bool Equals(object _other) => _other is Object other ? this == other : _other == null && bIsNull(this);
		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name;

		/// <summary>Destroys the object at the end of the current frame.</summary>
		public static void Destroy(Object _object)
		{
			if (!bIsNull(_object))
			{
				PlayerLoop.s_liDestroyQueue.Add(_object);
			}
		}

		public static void DestroyImmediate(Object _object)
		{
			if (!bIsNull(_object))
			{
				_object.DestroyNow();
			}
		}

		internal virtual void DestroyNow()
		{
			m_bDestroyed = true;
		}

		/// <summary>Moves a root GameObject, or the GameObject of a component, to the "DontDestroyOnLoad" scene.</summary>
		public static void DontDestroyOnLoad(Object _target)
		{
			GameObject gameObject = _target as GameObject ?? (_target as Component)?.gameObject;
			if (gameObject != null && gameObject.transform.parent == null)
			{
				SceneManager.MoveGameObjectToScene(gameObject, SceneManager.s_dontDestroyOnLoad);
			}
		}

		/// <summary>
		/// Copies the original's GameObject with its children and its components' serialized field values into
		/// the active scene, at the given pose, named "name(Clone)"; Awake runs on the copy.
		/// </summary>
		public static T Instantiate<T>(T _original, Vector3 _v3Position, Quaternion _qRotation) where T : Object
		{
			GameObject original = _original as GameObject ?? ((Component)(Object)_original).gameObject;
			GameObject copy = GameObject.Clone(original, null);
			copy.name = original.name + "(Clone)";
			copy.transform.SetPositionAndRotation(_v3Position, _qRotation);
			copy.SetActive(original.activeSelf);
			if (_original is GameObject)
			{
				return copy as T;
			}
			return (T)(Object)copy.m_liComponents[original.m_liComponents.IndexOf((Component)(Object)_original)];
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> m_liComponents = new List<Component>();
		internal Scene m_scene;
		private bool m_bActiveSelf = true;

		public int layer;
		public string tag = "Untagged";

		public Transform transform { get; }

		/// <summary>
		/// A new root object in the active scene; RectTransform among the types makes its transform a RectTransform.
		/// </summary>
		public GameObject(string _strName, params Type[] _arComponents)
		{
			name = _strName;
			m_scene = SceneManager.GetActiveScene();
			transform = _arComponents.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.m_gameObject = this;
			m_liComponents.Add(transform);
			foreach (Type type in _arComponents.Where((Type t) => !typeof(Transform).IsAssignableFrom(t)))
			{
				AddComponent(type);
			}
		}

		public Scene scene => transform.parent != null ? transform.parent.gameObject.scene : m_scene;
		public bool activeSelf => m_bActiveSelf;
		public bool activeInHierarchy => m_bActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>Activating runs Awake and OnEnable of components that are waiting for it, here and in the children.</summary>
		public void SetActive(bool _bActive)
		{
			m_bActiveSelf = _bActive;
			WakeComponents();
		}

		internal void WakeComponents()
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (Component component in m_liComponents.ToArray())
			{
				component.Wake();
			}
			foreach (Transform child in transform)
			{
				child.gameObject.WakeComponents();
			}
		}

		/// <summary>Sends the message to each of this object's components that has woken.</summary>
		internal void SendMessageToComponents(string _strMessage)
		{
			foreach (Component component in m_liComponents.ToArray().Where((Component c) => c.m_bAwoken))
			{
				PlayerLoop.SendMessage(component, _strMessage);
			}
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>Awake and OnEnable run at once when the object is active in the hierarchy, else on activation.</summary>
		public Component AddComponent(Type _type)
		{
			Component component = (Component)Activator.CreateInstance(_type, true);
			component.m_gameObject = this;
			m_liComponents.Add(component);
			PlayerLoop.s_liComponents.Add(component);
			if (activeInHierarchy)
			{
				component.Wake();
			}
			return component;
		}

		public T GetComponent<T>() => m_liComponents.Where((Component c) => !c.m_bDestroyed).OfType<T>().FirstOrDefault();

		/// <summary>Destroys the children and the components (sending OnDestroy), then the object itself.</summary>
		internal override void DestroyNow()
		{
			foreach (Transform child in transform)
			{
				DestroyImmediate(child.gameObject);
			}
			foreach (Component component in m_liComponents.ToArray().Reverse())
			{
				component.DestroyNow();
			}
			transform.m_parent?.m_liChildren.Remove(transform);
			transform.m_bDestroyed = true;
			base.DestroyNow();
		}

		/// <summary>Public fields not marked NonSerialized, and those marked SerializeField or OdinSerialize.</summary>
		private static bool bSerialized(FieldInfo _field) => !_field.IsInitOnly &&
			(_field.IsPublic && !_field.IsDefined(typeof(NonSerializedAttribute)) || _field.IsDefined(typeof(SerializeField)) || _field.IsDefined(typeof(Sirenix.Serialization.OdinSerializeAttribute)));

		/// <summary>A copy with its children and its components' serialized field values, inactive until the caller activates it.</summary>
		internal static GameObject Clone(GameObject _original, Transform _parent)
		{
			GameObject copy = new GameObject(_original.name, _original.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			copy.m_bActiveSelf = false;
			copy.layer = _original.layer;
			copy.tag = _original.tag;
			copy.transform.SetParent(_parent, false);
			copy.transform.localPosition = _original.transform.localPosition;
			copy.transform.localRotation = _original.transform.localRotation;
			copy.transform.localScale = _original.transform.localScale;
			foreach (Component component in _original.m_liComponents.Where((Component c) => !(c is Transform)))
			{
				Component componentCopy = copy.AddComponent(component.GetType());
				for (Type type = component.GetType(); type != typeof(Component) && type != typeof(Behaviour); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(bSerialized))
					{
						field.SetValue(componentCopy, field.GetValue(component));
					}
				}
			}
			foreach (Transform child in _original.transform)
			{
				Clone(child.gameObject, copy.transform).m_bActiveSelf = child.gameObject.activeSelf;
			}
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;
		internal bool m_bAwoken;

		public GameObject gameObject => m_gameObject;
		public Transform transform => m_gameObject.transform;
		public override string name { get => m_gameObject.name; set => m_gameObject.name = value; }

		public T GetComponent<T>() => m_gameObject.GetComponent<T>();

		internal virtual void Wake()
		{
			m_bAwoken = true;
		}

		/// <summary>Sends OnDestroy, then removes the component; a Transform goes only with its GameObject.</summary>
		internal override void DestroyNow()
		{
			if (this is Transform)
			{
				return;
			}
			if (m_bAwoken)
			{
				PlayerLoop.SendMessage(this, "OnDestroy");
			}
			base.DestroyNow();
			m_gameObject.m_liComponents.Remove(this);
			PlayerLoop.s_liComponents.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		internal bool m_bStarted;

		internal bool bLive => !m_bDestroyed && m_bAwoken && enabled && m_gameObject.activeInHierarchy;

		internal override void Wake()
		{
			if (m_bAwoken)
			{
				return;
			}
			base.Wake();
			PlayerLoop.SendMessage(this, "Awake");
			if (!m_bDestroyed)
			{
				PlayerLoop.SendMessage(this, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine at once up to its first yield; it resumes each frame after Update.</summary>
		public Coroutine StartCoroutine(IEnumerator _routine)
		{
			Coroutine coroutine = new Coroutine(this, _routine);
			PlayerLoop.s_liCoroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		/// <summary>Stops the routine that was started with this same enumerator.</summary>
		public void StopCoroutine(IEnumerator _routine)
		{
			foreach (Coroutine coroutine in PlayerLoop.s_liCoroutines.Where((Coroutine c) => c.m_owner == this && c.m_routine == _routine))
			{
				coroutine.m_bDone = true;
			}
		}
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour m_owner;
		internal readonly IEnumerator m_routine;
		internal readonly int m_iStartFrame = PlayerLoop.s_iFrame;
		internal bool m_bDone;
		private readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();

		internal Coroutine(MonoBehaviour _owner, IEnumerator _routine)
		{
			m_owner = _owner;
			m_routine = _routine;
			m_stack.Push(_routine);
		}

		/// <summary>Runs to the next plain yield; a yielded enumerator runs to its end first.</summary>
		internal void Step()
		{
			while (!m_bDone && m_stack.Count > 0)
			{
				IEnumerator top = m_stack.Peek();
				if (!top.MoveNext())
				{
					m_stack.Pop();
				}
				else if (top.Current is IEnumerator inner)
				{
					m_stack.Push(inner);
				}
				else
				{
					return;
				}
			}
			m_bDone = true;
		}
	}

	public class ScriptableObject : Object
	{
		/// <summary>Creates the asset and runs its Awake and OnEnable.</summary>
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			T instance = (T)Activator.CreateInstance(typeof(T), true);
			PlayerLoop.SendMessage(instance, "Awake");
			PlayerLoop.SendMessage(instance, "OnEnable");
			return instance;
		}
	}
}
