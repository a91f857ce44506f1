using UnityEngine;

namespace WelroRix.Unity.Extensions
{
    public static class UnityQuaternionExtensions
    {
        /// <summary> Returns true if the quaternion has any NaN values </summary>
        public static bool bHasNaNValue(this Quaternion _quaternion)
        {
            return
                float.IsNaN(_quaternion.x)
             || float.IsNaN(_quaternion.y)
             || float.IsNaN(_quaternion.z)
             || float.IsNaN(_quaternion.w);
        }

        /// <summary> Returns true if the quaternion has any infinity values </summary>
        public static bool bHasInfinityValue(this Quaternion _quaternion)
        {
            // Positive and negative infinity both count.
            return
                float.IsInfinity(_quaternion.x)
             || float.IsInfinity(_quaternion.y)
             || float.IsInfinity(_quaternion.z)
             || float.IsInfinity(_quaternion.w);
        }

        /// <summary> Returns true if the quaternion has any NaN values or infinity values </summary>
        public static bool bHasNaNOrInfinityValue(this Quaternion _quaternion)
        {
            // NaN is not infinity, so each check misses what the other catches; this one covers
            // both.
            return bHasNaNValue(_quaternion) || bHasInfinityValue(_quaternion);
        }
    }
}
