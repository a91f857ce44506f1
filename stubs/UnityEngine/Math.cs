// Stand-in for the Unity engine's value and maths types (Vector2, Vector3, Quaternion, Mathf,
// Color, Rect, Bounds, LayerMask, Random, AnimationCurve), with the engine's definitions.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float _fX, float _fY) { x = _fX; y = _fY; }

		public static Vector2 zero => new Vector2(0f, 0f);
		public static Vector2 one => new Vector2(1f, 1f);
		public float sqrMagnitude => x * x + y * y;
		public float magnitude => MathF.Sqrt(sqrMagnitude);
		public Vector2 normalized => magnitude > 1E-05f ? this / magnitude : zero;

		/// <summary>
		/// Any index other than 0 reads or writes y in this stub, whereas Unity throws
		/// IndexOutOfRangeException for any index outside 0 and 1.
		/// </summary>
		public float this[int _iIndex]
		{
			get => _iIndex == 0 ? x : y;
			set { if (_iIndex == 0) x = value; else y = value; }
		}

		public static Vector2 Lerp(Vector2 _a, Vector2 _b, float _t) => LerpUnclamped(_a, _b, Mathf.Clamp01(_t));
		public static Vector2 LerpUnclamped(Vector2 _a, Vector2 _b, float _t) => _a + (_b - _a) * _t;
		public static Vector2 Scale(Vector2 _a, Vector2 _b) => new Vector2(_a.x * _b.x, _a.y * _b.y);

		public static Vector2 operator +(Vector2 _a, Vector2 _b) => new Vector2(_a.x + _b.x, _a.y + _b.y);
		public static Vector2 operator -(Vector2 _a, Vector2 _b) => new Vector2(_a.x - _b.x, _a.y - _b.y);
		public static Vector2 operator -(Vector2 _a) => new Vector2(-_a.x, -_a.y);
		public static Vector2 operator *(Vector2 _a, float _f) => new Vector2(_a.x * _f, _a.y * _f);
		public static Vector2 operator *(float _f, Vector2 _a) => _a * _f;
		public static Vector2 operator /(Vector2 _a, float _f) => new Vector2(_a.x / _f, _a.y / _f);
		/// <summary>Approximate equality, as in the engine.</summary>
		public static bool operator ==(Vector2 _a, Vector2 _b) => (_a - _b).sqrMagnitude < 1E-10f;
		public static bool operator !=(Vector2 _a, Vector2 _b) => !(_a == _b);
		public static implicit operator Vector3(Vector2 _v2) => new Vector3(_v2.x, _v2.y, 0f);
		public static implicit operator Vector2(Vector3 _v3) => new Vector2(_v3.x, _v3.y);

		public override bool Equals(object _other) => _other is Vector2 v2 && x == v2.x && y == v2.y;
		public override int GetHashCode() => HashCode.Combine(x, y);
		public override string ToString() => $"({x:F2}, {y:F2})";
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float _fX, float _fY, float _fZ) { x = _fX; y = _fY; z = _fZ; }
		public Vector3(float _fX, float _fY) : this(_fX, _fY, 0f) { }

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 forward => new Vector3(0f, 0f, 1f);
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => MathF.Sqrt(sqrMagnitude);
		public Vector3 normalized => magnitude > 1E-05f ? this / magnitude : zero;

		public void Normalize() { this = normalized; }

		/// <summary>
		/// Any index other than 0 or 1 reads or writes z in this stub, whereas Unity throws
		/// IndexOutOfRangeException for any index outside 0 to 2.
		/// </summary>
		public float this[int _iIndex]
		{
			get => _iIndex == 0 ? x : _iIndex == 1 ? y : z;
			set { if (_iIndex == 0) x = value; else if (_iIndex == 1) y = value; else z = value; }
		}

		public static float Distance(Vector3 _a, Vector3 _b) => (_a - _b).magnitude;
		public static float Dot(Vector3 _a, Vector3 _b) => _a.x * _b.x + _a.y * _b.y + _a.z * _b.z;
		public static Vector3 Cross(Vector3 _a, Vector3 _b) => new Vector3(_a.y * _b.z - _a.z * _b.y, _a.z * _b.x - _a.x * _b.z, _a.x * _b.y - _a.y * _b.x);
		public static Vector3 Scale(Vector3 _a, Vector3 _b) => new Vector3(_a.x * _b.x, _a.y * _b.y, _a.z * _b.z);
		public static Vector3 Min(Vector3 _a, Vector3 _b) => new Vector3(MathF.Min(_a.x, _b.x), MathF.Min(_a.y, _b.y), MathF.Min(_a.z, _b.z));
		public static Vector3 Max(Vector3 _a, Vector3 _b) => new Vector3(MathF.Max(_a.x, _b.x), MathF.Max(_a.y, _b.y), MathF.Max(_a.z, _b.z));
		public static Vector3 Lerp(Vector3 _a, Vector3 _b, float _t) => LerpUnclamped(_a, _b, Mathf.Clamp01(_t));
		public static Vector3 LerpUnclamped(Vector3 _a, Vector3 _b, float _t) => _a + (_b - _a) * _t;

		/// <summary>
		/// Critically damped spring towards the target over Time.deltaTime, reaching it in about
		/// smoothTime and never overshooting it.
		/// </summary>
		public static Vector3 SmoothDamp(Vector3 _v3Current, Vector3 _v3Target, ref Vector3 r_v3Velocity, float _fSmoothTime)
		{
			float fDeltaTime = Time.deltaTime;
			float fOmega = 2f / MathF.Max(0.0001f, _fSmoothTime);
			float fX = fOmega * fDeltaTime;
			float fExp = 1f / (1f + fX + 0.48f * fX * fX + 0.235f * fX * fX * fX);
			Vector3 v3Change = _v3Current - _v3Target;
			Vector3 v3Temp = (r_v3Velocity + v3Change * fOmega) * fDeltaTime;
			r_v3Velocity = (r_v3Velocity - v3Temp * fOmega) * fExp;
			Vector3 v3Output = _v3Target + (v3Change + v3Temp) * fExp;
			// Passing the target stops on it.
			if (Dot(_v3Target - _v3Current, v3Output - _v3Target) > 0f)
			{
				v3Output = _v3Target;
				r_v3Velocity = zero;
			}
			return v3Output;
		}

		public static Vector3 operator +(Vector3 _a, Vector3 _b) => new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z);
		public static Vector3 operator -(Vector3 _a, Vector3 _b) => new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z);
		public static Vector3 operator -(Vector3 _a) => new Vector3(-_a.x, -_a.y, -_a.z);
		public static Vector3 operator *(Vector3 _a, float _f) => new Vector3(_a.x * _f, _a.y * _f, _a.z * _f);
		public static Vector3 operator *(float _f, Vector3 _a) => _a * _f;
		public static Vector3 operator /(Vector3 _a, float _f) => new Vector3(_a.x / _f, _a.y / _f, _a.z / _f);
		/// <summary>Approximate equality, as in the engine.</summary>
		public static bool operator ==(Vector3 _a, Vector3 _b) => (_a - _b).sqrMagnitude < 1E-10f;
		public static bool operator !=(Vector3 _a, Vector3 _b) => !(_a == _b);

		public override bool Equals(object _other) => _other is Vector3 v3 && x == v3.x && y == v3.y && z == v3.z;
		public override int GetHashCode() => HashCode.Combine(x, y, z);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float _fX, float _fY, float _fZ, float _fW) { x = _fX; y = _fY; z = _fZ; w = _fW; }

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		/// <summary>Rotates about z, then x, then y (degrees), as the engine does.</summary>
		public static Quaternion Euler(float _fX, float _fY, float _fZ) => AngleAxis(_fY, Vector3.up) * AngleAxis(_fX, new Vector3(1f, 0f, 0f)) * AngleAxis(_fZ, Vector3.forward);
		public static Quaternion Euler(Vector3 _v3Euler) => Euler(_v3Euler.x, _v3Euler.y, _v3Euler.z);

		public static Quaternion AngleAxis(float _fDegrees, Vector3 _v3Axis)
		{
			float fHalf = _fDegrees * Mathf.Deg2Rad * 0.5f;
			Vector3 v3Axis = _v3Axis.normalized * MathF.Sin(fHalf);
			return new Quaternion(v3Axis.x, v3Axis.y, v3Axis.z, MathF.Cos(fHalf));
		}

		/// <summary>The rotation whose forward (z) axis points along the given direction, with y towards up.</summary>
		public static Quaternion LookRotation(Vector3 _v3Forward, Vector3 _v3Up)
		{
			Vector3 v3Z = _v3Forward.normalized;
			Vector3 v3X = Vector3.Cross(_v3Up, v3Z).normalized;
			if (v3Z == Vector3.zero || v3X == Vector3.zero)
			{
				return identity;
			}
			Vector3 v3Y = Vector3.Cross(v3Z, v3X);
			float fTrace = v3X.x + v3Y.y + v3Z.z;
			if (fTrace > 0f)
			{
				float fS = MathF.Sqrt(fTrace + 1f) * 2f;
				return new Quaternion((v3Y.z - v3Z.y) / fS, (v3Z.x - v3X.z) / fS, (v3X.y - v3Y.x) / fS, 0.25f * fS);
			}
			if (v3X.x > v3Y.y && v3X.x > v3Z.z)
			{
				float fS = MathF.Sqrt(1f + v3X.x - v3Y.y - v3Z.z) * 2f;
				return new Quaternion(0.25f * fS, (v3Y.x + v3X.y) / fS, (v3Z.x + v3X.z) / fS, (v3Y.z - v3Z.y) / fS);
			}
			if (v3Y.y > v3Z.z)
			{
				float fS = MathF.Sqrt(1f + v3Y.y - v3X.x - v3Z.z) * 2f;
				return new Quaternion((v3Y.x + v3X.y) / fS, 0.25f * fS, (v3Z.y + v3Y.z) / fS, (v3Z.x - v3X.z) / fS);
			}
			float fSz = MathF.Sqrt(1f + v3Z.z - v3X.x - v3Y.y) * 2f;
			return new Quaternion((v3Z.x + v3X.z) / fSz, (v3Z.y + v3Y.z) / fSz, 0.25f * fSz, (v3X.y - v3Y.x) / fSz);
		}

		public static Quaternion LookRotation(Vector3 _v3Forward) => LookRotation(_v3Forward, Vector3.up);

		/// <summary>Interpolates along the shorter way and normalises the result.</summary>
		public static Quaternion LerpUnclamped(Quaternion _a, Quaternion _b, float _t)
		{
			float fSign = Dot(_a, _b) < 0f ? -1f : 1f;
			Quaternion q = new Quaternion(_a.x + (fSign * _b.x - _a.x) * _t, _a.y + (fSign * _b.y - _a.y) * _t, _a.z + (fSign * _b.z - _a.z) * _t, _a.w + (fSign * _b.w - _a.w) * _t);
			float fLength = MathF.Sqrt(Dot(q, q));
			return new Quaternion(q.x / fLength, q.y / fLength, q.z / fLength, q.w / fLength);
		}

		public static float Dot(Quaternion _a, Quaternion _b) => _a.x * _b.x + _a.y * _b.y + _a.z * _b.z + _a.w * _b.w;

		public static Quaternion Inverse(Quaternion _q)
		{
			float fNorm = Dot(_q, _q);
			return new Quaternion(-_q.x / fNorm, -_q.y / fNorm, -_q.z / fNorm, _q.w / fNorm);
		}

		public static Quaternion operator *(Quaternion _a, Quaternion _b) => new Quaternion(
			_a.w * _b.x + _a.x * _b.w + _a.y * _b.z - _a.z * _b.y,
			_a.w * _b.y + _a.y * _b.w + _a.z * _b.x - _a.x * _b.z,
			_a.w * _b.z + _a.z * _b.w + _a.x * _b.y - _a.y * _b.x,
			_a.w * _b.w - _a.x * _b.x - _a.y * _b.y - _a.z * _b.z);

		public static Vector3 operator *(Quaternion _q, Vector3 _v3)
		{
			Vector3 v3Q = new Vector3(_q.x, _q.y, _q.z);
			Vector3 v3T = Vector3.Cross(v3Q, _v3) * 2f;
			return _v3 + v3T * _q.w + Vector3.Cross(v3Q, v3T);
		}

		public override string ToString() => $"({x:F3}, {y:F3}, {z:F3}, {w:F3})";
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180f;

		public static float Abs(float _f) => MathF.Abs(_f);
		public static float Min(float _a, float _b) => _a < _b ? _a : _b;
		public static float Max(float _a, float _b) => _a > _b ? _a : _b;
		public static float Clamp(float _f, float _fMin, float _fMax) => _f < _fMin ? _fMin : (_f > _fMax ? _fMax : _f);
		public static float Clamp01(float _f) => Clamp(_f, 0f, 1f);
		/// <summary>1 for zero and positive values, -1 for negative ones.</summary>
		public static float Sign(float _f) => _f >= 0f ? 1f : -1f;
		public static float Lerp(float _a, float _b, float _t) => _a + (_b - _a) * Clamp01(_t);
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float _fR, float _fG, float _fB, float _fA) { r = _fR; g = _fG; b = _fB; a = _fA; }
		public Color(float _fR, float _fG, float _fB) : this(_fR, _fG, _fB, 1f) { }
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float _fX, float _fY, float _fWidth, float _fHeight) { x = _fX; y = _fY; width = _fWidth; height = _fHeight; }

		public float xMin => x;
		public float yMin => y;
		public float xMax => x + width;
		public float yMax => y + height;
		public Vector2 min => new Vector2(xMin, yMin);
		public Vector2 size => new Vector2(width, height);
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 _v3Center, Vector3 _v3Size) { center = _v3Center; size = _v3Size; }

		public Vector3 extents => size * 0.5f;
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;

		public bool Contains(Vector3 _v3Point) =>
			_v3Point.x >= min.x && _v3Point.x <= max.x && _v3Point.y >= min.y && _v3Point.y <= max.y && _v3Point.z >= min.z && _v3Point.z <= max.z;
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask _mask) => _mask.value;
		public static implicit operator LayerMask(int _iValue) => new LayerMask { value = _iValue };
	}

	public static class Random
	{
		private static readonly System.Random s_random = new System.Random();

		/// <summary>A float between min and max, both ends included.</summary>
		public static float Range(float _fMin, float _fMax) => _fMin + (_fMax - _fMin) * (float)(s_random.Next(0, 16777217) / 16777216.0);
	}

	public struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe(float _fTime, float _fValue) { time = _fTime; value = _fValue; }
	}

	/// <summary>
	/// A curve through its keys, interpolated linearly between them and held at both ends.
	/// </summary>
	public class AnimationCurve
	{
		private readonly Keyframe[] m_arKeys;

		public AnimationCurve(params Keyframe[] _arKeys)
		{
			m_arKeys = (Keyframe[])_arKeys.Clone();
			Array.Sort(m_arKeys, (Keyframe a, Keyframe b) => a.time.CompareTo(b.time));
		}

		public static AnimationCurve Linear(float _fTimeStart, float _fValueStart, float _fTimeEnd, float _fValueEnd) =>
			new AnimationCurve(new Keyframe(_fTimeStart, _fValueStart), new Keyframe(_fTimeEnd, _fValueEnd));

		public float Evaluate(float _fTime)
		{
			if (m_arKeys.Length == 0)
			{
				return 0f;
			}
			if (_fTime <= m_arKeys[0].time)
			{
				return m_arKeys[0].value;
			}
			for (int i = 1; i < m_arKeys.Length; i++)
			{
				if (_fTime <= m_arKeys[i].time)
				{
					Keyframe previous = m_arKeys[i - 1];
					// Unity evaluates between keys as a Hermite curve shaped by each key's in and
					// out tangents. Keys in this stub carry no tangents and are joined by straight
					// lines, which matches Unity only where the tangents follow the slope between
					// keys, as AnimationCurve.Linear sets them. For keys (0, 0) and (2, 4), time
					// 0.5 gives 0 + (4 - 0) × (0.5 - 0) / (2 - 0) = 1.
					return previous.value + (m_arKeys[i].value - previous.value) * (_fTime - previous.time) / (m_arKeys[i].time - previous.time);
				}
			}
			return m_arKeys[m_arKeys.Length - 1].value;
		}
	}
}
