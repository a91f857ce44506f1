// Stand-in for the Unity engine's Transform and RectTransform: a real hierarchy with position,
// rotation and scale through the parent chain, and the engine's rect layout rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_liChildren = new List<Transform>();
		private Vector3 m_v3LocalPosition;

		public virtual Vector3 localPosition { get => m_v3LocalPosition; set => m_v3LocalPosition = value; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;
		public Transform parent { get => m_parent; set => SetParent(value); }
		public int childCount => m_liChildren.Count;

		public Vector3 position
		{
			get => m_parent != null ? m_parent.TransformPoint(localPosition) : localPosition;
			set => localPosition = m_parent != null ? m_parent.InverseTransformPoint(value) : value;
		}

		public Quaternion rotation
		{
			get => m_parent != null ? m_parent.rotation * localRotation : localRotation;
			set => localRotation = m_parent != null ? Quaternion.Inverse(m_parent.rotation) * value : value;
		}

		/// <summary>The scales of the parent chain multiplied per axis.</summary>
		public Vector3 lossyScale => m_parent != null ? Vector3.Scale(m_parent.lossyScale, localScale) : localScale;

		public Vector3 TransformPoint(Vector3 _v3Point)
		{
			Vector3 v3Point = localPosition + localRotation * Vector3.Scale(localScale, _v3Point);
			return m_parent != null ? m_parent.TransformPoint(v3Point) : v3Point;
		}

		public Vector3 InverseTransformPoint(Vector3 _v3Point)
		{
			Vector3 v3Point = Quaternion.Inverse(localRotation) * ((m_parent != null ? m_parent.InverseTransformPoint(_v3Point) : _v3Point) - localPosition);
			return new Vector3(v3Point.x / localScale.x, v3Point.y / localScale.y, v3Point.z / localScale.z);
		}

		public void SetParent(Transform _parent) => SetParent(_parent, true);

		/// <summary>Re-parents; by default the world position, rotation and scale are kept.</summary>
		public void SetParent(Transform _parent, bool _bWorldPositionStays)
		{
			Vector3 v3Position = position;
			Quaternion qRotation = rotation;
			Vector3 v3Scale = lossyScale;
			Scene scene = gameObject.scene;
			m_parent?.m_liChildren.Remove(this);
			m_parent = _parent;
			_parent?.m_liChildren.Add(this);
			if (_parent == null)
			{
				gameObject.m_scene = scene;
			}
			if (_bWorldPositionStays)
			{
				position = v3Position;
				rotation = qRotation;
				Vector3 v3ParentScale = _parent != null ? _parent.lossyScale : Vector3.one;
				localScale = new Vector3(v3Scale.x / v3ParentScale.x, v3Scale.y / v3ParentScale.y, v3Scale.z / v3ParentScale.z);
			}
			gameObject.WakeComponents();
		}

		public void SetPositionAndRotation(Vector3 _v3Position, Quaternion _qRotation)
		{
			position = _v3Position;
			rotation = _qRotation;
		}

		public Transform GetChild(int _iIndex) => m_liChildren[_iIndex];

		/// <summary>Enumerates the children.</summary>
		public IEnumerator GetEnumerator() => m_liChildren.ToArray().GetEnumerator();
	}

	/// <summary>
	/// Layout: size = sizeDelta + parent size x (anchorMax - anchorMin); the pivot sits at
	/// anchoredPosition from the anchors' reference point (between the anchors, by the pivot).
	/// A change of the rect's size sends OnRectTransformDimensionsChange to its GameObject and to
	/// those of the child rects it resizes.
	/// </summary>
	public class RectTransform : Transform
	{
		public enum Axis { Horizontal, Vertical }

		private Vector2 m_v2AnchorMin = new Vector2(0.5f, 0.5f);
		private Vector2 m_v2AnchorMax = new Vector2(0.5f, 0.5f);
		private Vector2 m_v2SizeDelta = new Vector2(100f, 100f);
		private Vector2 m_v2Pivot = new Vector2(0.5f, 0.5f);
		private float m_fZ;

		public Vector2 anchoredPosition { get; set; }
		public Vector2 anchorMin { get => m_v2AnchorMin; set => Resize(() => m_v2AnchorMin = value); }
		public Vector2 anchorMax { get => m_v2AnchorMax; set => Resize(() => m_v2AnchorMax = value); }
		public Vector2 sizeDelta { get => m_v2SizeDelta; set => Resize(() => m_v2SizeDelta = value); }
		public Vector2 pivot { get => m_v2Pivot; set => m_v2Pivot = value; }

		private Rect parentRect => m_parent is RectTransform rtParent ? rtParent.rect : default;

		/// <summary>The rect in local space, relative to the pivot.</summary>
		public Rect rect
		{
			get
			{
				Vector2 v2Size = m_v2SizeDelta + Vector2.Scale(parentRect.size, m_v2AnchorMax - m_v2AnchorMin);
				return new Rect(-m_v2Pivot.x * v2Size.x, -m_v2Pivot.y * v2Size.y, v2Size.x, v2Size.y);
			}
		}

		private Vector2 v2AnchorReference => parentRect.min + Vector2.Scale(parentRect.size, m_v2AnchorMin + Vector2.Scale(m_v2AnchorMax - m_v2AnchorMin, m_v2Pivot));

		public override Vector3 localPosition
		{
			get => new Vector3(v2AnchorReference.x + anchoredPosition.x, v2AnchorReference.y + anchoredPosition.y, m_fZ);
			set
			{
				anchoredPosition = (Vector2)value - v2AnchorReference;
				m_fZ = value.z;
			}
		}

		/// <summary>The lower left corner's distance from the lower left anchor.</summary>
		public Vector2 offsetMin
		{
			get => anchoredPosition - Vector2.Scale(m_v2SizeDelta, m_v2Pivot);
			set
			{
				Vector2 v2Offset = value - offsetMin;
				sizeDelta -= v2Offset;
				anchoredPosition += Vector2.Scale(v2Offset, Vector2.one - m_v2Pivot);
			}
		}

		/// <summary>The upper right corner's distance from the upper right anchor.</summary>
		public Vector2 offsetMax
		{
			get => anchoredPosition + Vector2.Scale(m_v2SizeDelta, Vector2.one - m_v2Pivot);
			set
			{
				Vector2 v2Offset = value - offsetMax;
				sizeDelta += v2Offset;
				anchoredPosition += Vector2.Scale(v2Offset, m_v2Pivot);
			}
		}

		public void SetSizeWithCurrentAnchors(Axis _eAxis, float _fSize)
		{
			int iAxis = (int)_eAxis;
			Vector2 v2SizeDelta = m_v2SizeDelta;
			v2SizeDelta[iAxis] = _fSize - parentRect.size[iAxis] * (m_v2AnchorMax[iAxis] - m_v2AnchorMin[iAxis]);
			sizeDelta = v2SizeDelta;
		}

		/// <summary>Bottom left, top left, top right, bottom right, in world space.</summary>
		public void GetWorldCorners(Vector3[] _arCorners)
		{
			Rect localRect = rect;
			_arCorners[0] = TransformPoint(new Vector3(localRect.xMin, localRect.yMin));
			_arCorners[1] = TransformPoint(new Vector3(localRect.xMin, localRect.yMax));
			_arCorners[2] = TransformPoint(new Vector3(localRect.xMax, localRect.yMax));
			_arCorners[3] = TransformPoint(new Vector3(localRect.xMax, localRect.yMin));
		}

		/// <summary>This rect and the child rects below it, at every depth.</summary>
		private IEnumerable<RectTransform> liSelfAndChildRects => m_liChildren.OfType<RectTransform>().SelectMany((RectTransform c) => c.liSelfAndChildRects).Prepend(this);

		/// <summary>Each of these rects whose size the change alters is told so, children stretched by their parent too.</summary>
		private void Resize(Action _change)
		{
			List<(RectTransform, Vector2)> liSizesBefore = liSelfAndChildRects.Select((RectTransform rt) => (rt, rt.rect.size)).ToList();
			_change();
			foreach ((RectTransform rt, Vector2 v2SizeBefore) in liSizesBefore)
			{
				if (rt.m_gameObject != null && rt.rect.size != v2SizeBefore)
				{
					rt.m_gameObject.SendMessageToComponents("OnRectTransformDimensionsChange");
				}
			}
		}
	}
}
