/*
 * Extension helpers for Unity's Vector2 and Vector3: they clamp magnitudes and axes, take absolute
 * values, test sphere containment, check for NaN or infinity, check ranges and pick a random
 * value. The vectors are structs passed by value, so methods that assign to their parameter change
 * only a local copy and return it. The caller's vector is never altered.
 */
using UnityEngine;

namespace WelroRix.Unity.Extensions
{
    public static class UnityVectorExtensions
    {
        #region -- MAGNITUDE EXTENSIONS --
        /// <summary>
        /// Scales the unit direction by the smaller of the length and the limit. For example, (3,4)
        /// with a limit of 2 becomes 2·(0.6,0.8) = (1.2,1.6). A zero vector stays zero because its
        /// normalized form is zero.
        /// </summary>
        public static Vector2 ClampMagnitude(this Vector2 _v2, float _fMaxMagnitude)
        {
            return Mathf.Min(_v2.magnitude, _fMaxMagnitude) * _v2.normalized;
        }

        public static Vector3 ClampMagnitude(this Vector3 _v3, float _fMaxMagnitude)
        {
            return Mathf.Min(_v3.magnitude, _fMaxMagnitude) * _v3.normalized;
        }

        /// <summary>
        /// Clamps a vector to only be between a max and a min magnitude.
        /// </summary>
        /// <param name="_v3VectorToClamp">The vector to clamp.</param>
        /// <param name="_fMinLength">The minumum length to clamp the vector to.</param>
        /// <param name="_fMaxLength">The maxium length to clamp the vector to.</param>
        public static Vector3 ClampMagnitude(this Vector3 _v3VectorToClamp, float _fMinLength, float _fMaxLength)
        {
            // Squared lengths are compared so no square root is needed. The limits are widened to
            // double before squaring so that very large lengths cannot overflow float. For
            // example, (0,3,4) with a range of 1 to 2 has a squared length of 25, which is above
            // 4, so it becomes (0,1.2,1.6). A zero vector stays zero even when it is below the
            // minimum.
            float sqrMagnitude = _v3VectorToClamp.sqrMagnitude;
            // The maximum is tested first, so if the minimum exceeds the maximum, long vectors
            // still get the maximum and short ones get the minimum.
            if (sqrMagnitude > _fMaxLength * (double)_fMaxLength)
            {
                return _v3VectorToClamp.normalized * _fMaxLength;
            }
            else if (sqrMagnitude < _fMinLength * (double)_fMinLength)
            {
                return _v3VectorToClamp.normalized * _fMinLength;
            }
            return _v3VectorToClamp;
        }
        #endregion

        #region -- CLAMP --
        public static Vector2 ClampX(this Vector2 _v2, float _fXMin, float _fXMax)
        {
            _v2.x = Mathf.Clamp(_v2.x, _fXMin, _fXMax);
            return _v2;
        }

        public static Vector2 ClampY(this Vector2 _v2, float _fYMin, float _fYMax)
        {
            _v2.y = Mathf.Clamp(_v2.y, _fYMin, _fYMax);
            return _v2;
        }

        public static Vector2 ClampXY(this Vector2 _v2, Vector2 _v2ClampXBetween, Vector2 _v2ClampYBetween)
        {
            // In each range vector, x is used as the lower bound and y as the upper bound.
            return _v2.ClampXY(_v2ClampXBetween.x, _v2ClampXBetween.y, _v2ClampYBetween.x, _v2ClampYBetween.y);
        }

        public static Vector2 ClampXY(this Vector2 _v2, float _fXMin, float _fXMax, float _fYMin, float _fYMax)
        {
            _v2.x = Mathf.Clamp(_v2.x, _fXMin, _fXMax);
            _v2.y = Mathf.Clamp(_v2.y, _fYMin, _fYMax);
            return _v2;
        }
        #endregion

        #region -- ABS --
        public static Vector2 Abs(this Vector2 _v2)
        {
            Vector2 v2Copy = _v2;
            v2Copy.x = Mathf.Abs(v2Copy.x);
            v2Copy.y = Mathf.Abs(v2Copy.y);

            return v2Copy;
        }

        public static Vector3 Abs(this Vector3 _v3)
        {
            Vector3 v3Copy = _v3;
            v3Copy.x = Mathf.Abs(v3Copy.x);
            v3Copy.y = Mathf.Abs(v3Copy.y);
            v3Copy.z = Mathf.Abs(v3Copy.z);

            return v3Copy;
        }
        #endregion

        public static bool bInsideSphere(this Vector3 _v3, SphereCollider _sphere, Transform _trans = null)
        {
            // Unity's implicit bool conversion also treats a destroyed Transform as missing, and
            // in that case the collider's own transform is used.
            if (!_trans)
                _trans = _sphere.transform;

            Vector3 v3Center = _trans.TransformPoint(_sphere.center);
            float fRadius = _sphere.radius;

            // The radius is multiplied by the mean of the three scale components. At the root,
            // localScale equals lossyScale. For example, a scale of (1,2,3) averages to 2, so a
            // radius of 0.5 becomes 1.
            if (_trans.parent == null)
                fRadius *= _trans.localScale.fAverage();
            else
                fRadius *= _trans.lossyScale.fAverage();

            return _v3.bInsideSphere(v3Center, fRadius);
        }

        public static bool bInsideSphere(this Vector3 _v3, Vector3 _v3Center, float _fRadius)
        {
            // The test uses strict less-than, so a point exactly on the surface counts as outside.
            return Vector3.Distance(_v3Center, _v3) < _fRadius;
        }

        public static float fAverage(this Vector3 _v3)
        {
            return (_v3.x + _v3.y + _v3.z) / 3f;
        }

        #region -- CONVERISIONS --
        public static Color colorConvert(this Vector3 _v3)
        {
            // The three-argument Color constructor sets alpha to 1, and it does not clamp the
            // components.
            return new Color(_v3.x, _v3.y, _v3.z);
        }
        #endregion

        #region -- NAN CHECK --
        public static bool bHasNaNValue(this Vector3 _v3)
        {
            return float.IsNaN(_v3.x) || float.IsNaN(_v3.y) || float.IsNaN(_v3.z);
        }

        public static bool bHasInfinityValue(this Vector3 _v3)
        {
            return float.IsInfinity(_v3.x) || float.IsInfinity(_v3.y) || float.IsInfinity(_v3.z);
        }

        public static bool bHasNaNOrInfinityValue(this Vector3 _v3)
        {
            return _v3.bHasNaNValue() || _v3.bHasInfinityValue();
        }
        #endregion

        #region -- BOUNDS --
        /// <summary>
        /// Both ends are inclusive. If the minimum exceeds the maximum, every value fails.
        /// </summary>
        public static bool bIsXWithinBounds(this Vector2 _v2, float _fXMin, float _fXMax)
        {
            return _v2.x >= _fXMin && _v2.x <= _fXMax;
        }

        public static bool bIsYWithinBounds(this Vector2 _v2, float _fYMin, float _fYMax)
        {
            return _v2.y >= _fYMin && _v2.y <= _fYMax;
        }

        public static bool bIsWithinBounds(this Vector2 _v2, float _fXMin, float _fXMax, float _fYMin, float _fYMax)
        {
            return _v2.bIsXWithinBounds(_fXMin, _fXMax) && _v2.bIsYWithinBounds(_fYMin, _fYMax);
        }
        #endregion

        #region -- RANDOM --
        public static float fGetRandomBetweenXY(this Vector2 _v2)
        {
            // Treats x as the lower end and y as the upper end; the float overload of Random.Range
            // can return either end.
            return Random.Range(_v2.x, _v2.y);
        }
        #endregion
    }
}
