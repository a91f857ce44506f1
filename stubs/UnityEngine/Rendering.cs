// Stand-in for the Unity engine's camera, canvas, gizmos, particle system and animator parts.
// Nothing is rendered: the camera does the projection maths, and Gizmos keeps what was drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A perspective camera looking along its transform's forward (z) axis.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		/// <summary>Host: the screen's size in pixels.</summary>
		public int pixelWidth = 1920;
		public int pixelHeight = 1080;

		/// <summary>The first live (enabled, active) camera whose GameObject is tagged "MainCamera".</summary>
		public static Camera main => PlayerLoop.s_liComponents.OfType<Camera>().FirstOrDefault((Camera c) => c.bLive && c.gameObject.tag == "MainCamera");

		private float fHalfHeightAtOne => MathF.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
		private float fAspect => (float)pixelWidth / pixelHeight;

		/// <summary>Pixels from the bottom left; z is the depth along the view direction.</summary>
		public Vector3 WorldToScreenPoint(Vector3 _v3World)
		{
			Vector3 v3View = Quaternion.Inverse(transform.rotation) * (_v3World - transform.position);
			return new Vector3(
				(v3View.x / (v3View.z * fHalfHeightAtOne * fAspect) + 1f) * 0.5f * pixelWidth,
				(v3View.y / (v3View.z * fHalfHeightAtOne) + 1f) * 0.5f * pixelHeight,
				v3View.z);
		}

		/// <summary>The world point at depth z in front of the given pixel.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 _v3Screen)
		{
			Vector3 v3View = new Vector3(
				(_v3Screen.x / pixelWidth * 2f - 1f) * _v3Screen.z * fHalfHeightAtOne * fAspect,
				(_v3Screen.y / pixelHeight * 2f - 1f) * _v3Screen.z * fHalfHeightAtOne,
				_v3Screen.z);
			return transform.position + transform.rotation * v3View;
		}
	}

	public class Canvas : Behaviour
	{
		public float scaleFactor = 1f;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public static class RectTransformUtility
	{
		/// <summary>A null camera means a screen-space overlay canvas, where world x and y are pixels.</summary>
		public static Vector2 WorldToScreenPoint(Camera _camera, Vector3 _v3World) => _camera == null ? (Vector2)_v3World : (Vector2)_camera.WorldToScreenPoint(_v3World);

		/// <summary>Where the ray through the screen point meets the rect's plane, in the rect's local space.</summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform _rect, Vector2 _v2Screen, Camera _camera, out Vector2 o_v2Local)
		{
			Vector3 v3Origin = _camera == null ? new Vector3(_v2Screen.x, _v2Screen.y, -100f) : _camera.transform.position;
			Vector3 v3Direction = _camera == null ? Vector3.forward : _camera.ScreenToWorldPoint(new Vector3(_v2Screen.x, _v2Screen.y, 1f)) - v3Origin;
			Vector3 v3Normal = _rect.rotation * Vector3.forward;
			float fFacing = Vector3.Dot(v3Direction, v3Normal);
			o_v2Local = Vector2.zero;
			if (MathF.Abs(fFacing) < 1E-6f)
			{
				return false;
			}
			Vector3 v3Hit = v3Origin + v3Direction * (Vector3.Dot(_rect.position - v3Origin, v3Normal) / fFacing);
			o_v2Local = _rect.InverseTransformPoint(v3Hit);
			return true;
		}
	}

	public static class Gizmos
	{
		/// <summary>Host: the lines drawn, as start and end.</summary>
		public static readonly List<(Vector3, Vector3)> drawnLines = new List<(Vector3, Vector3)>();
		/// <summary>Host: the wire spheres drawn, as centre and radius.</summary>
		public static readonly List<(Vector3, float)> drawnWireSpheres = new List<(Vector3, float)>();

		public static void DrawLine(Vector3 _v3From, Vector3 _v3To) => drawnLines.Add((_v3From, _v3To));

		public static void DrawWireSphere(Vector3 _v3Center, float _fRadius) => drawnWireSpheres.Add((_v3Center, _fRadius));
	}

	public enum ParticleSystemStopAction { None, Disable, Destroy, Callback }

	public class ParticleSystem : Component
	{
		private ParticleSystemStopAction m_eStopAction;

		public bool isPlaying { get; private set; }

		/// <summary>The main module; a copy still writes through to the system.</summary>
		public MainModule main => new MainModule(this);

		public struct MainModule
		{
			private readonly ParticleSystem m_system;

			internal MainModule(ParticleSystem _system) { m_system = _system; }

			public ParticleSystemStopAction stopAction { get => m_system.m_eStopAction; set => m_system.m_eStopAction = value; }
		}

		public void Play() => isPlaying = true;

		/// <summary>Stops; with the Callback stop action, OnParticleSystemStopped goes to the GameObject's scripts.</summary>
		public void Stop()
		{
			isPlaying = false;
			if (m_eStopAction == ParticleSystemStopAction.Callback)
			{
				gameObject.SendMessageToComponents("OnParticleSystemStopped");
			}
		}
	}

	public class Animator : Behaviour
	{
	}

	public struct AnimatorStateInfo
	{
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator _animator, AnimatorStateInfo _stateInfo, int _iLayerIndex) { }

		public virtual void OnStateExit(Animator _animator, AnimatorStateInfo _stateInfo, int _iLayerIndex) { }
	}
}
