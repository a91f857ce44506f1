using System;
using UnityEngine;

namespace WelroRix.Unity.Extensions
{
    public static class ColliderExtensions
    {
        /// <summary>
        /// Compute the closest point on the surface of the provided collider from the given point
        /// in world space.
        /// </summary>
        /// <param name="collider">the collider whose surface should be probed</param>
        /// <param name="to">world space point</param>
        /// <returns>point on the collider's surface that is closest to the input point</returns>
        public static Vector3 ClosestPointOnSurface(this Collider collider, Vector3 to)
        {
            // Dispatches by concrete type; any other collider, such as MeshCollider, throws
            // NotImplementedException.
            switch (collider)
            {
                case SphereCollider sphere:
                    return sphere.ClosestPointOnSurface(to);

                case CapsuleCollider capsule:
                    return capsule.ClosestPointOnSurface(to);

                case BoxCollider box:
                    return box.ClosestPointOnSurface(to);

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Compute the closest point on the surface of the provided sphere collider from the given point
        /// in world space.
        /// </summary>
        /// <param name="collider">the collider whose surface should be probed</param>
        /// <param name="to">world space point</param>
        /// <returns>point on the collider's surface that is closest to the input point</returns>
        public static Vector3 ClosestPointOnSurface(this SphereCollider collider, Vector3 to)
        {
            var sphereToTarget = to - collider.transform.position;
            // A target at the centre normalizes to zero, so the centre itself is returned.
            sphereToTarget.Normalize();
            // Only the x scale applies to the radius: radius 0.5 with scale x 2 gives 1.
            sphereToTarget *= collider.radius * collider.transform.localScale.x;
            sphereToTarget += collider.transform.position;
            return sphereToTarget;
        }

        /// <summary>
        /// Compute the closest point on the surface of the provided box collider from the given point
        /// in world space.
        /// </summary>
        /// <param name="collider">the collider whose surface should be probed</param>
        /// <param name="to">world space point</param>
        /// <returns>point on the collider's surface that is closest to the input point</returns>
        public static Vector3 ClosestPointOnSurface(this BoxCollider collider, Vector3 to)
        {
            var tr = collider.transform;

            // Work in box's local space
            var local = tr.InverseTransformPoint(to) - collider.center;

            // Clamp the point to the box's extents
            var localPointOnSurface = new Vector3(
                Mathf.Clamp(local.x, -collider.size.x * 0.5f, collider.size.x * 0.5f),
                Mathf.Clamp(local.y, -collider.size.y * 0.5f, collider.size.y * 0.5f),
                Mathf.Clamp(local.z, -collider.size.z * 0.5f, collider.size.z * 0.5f));

            // An inside point stays inside after clamping, so the coordinate with the strictly
            // largest magnitude is snapped to its face: size 2 and (0.2, 0.5, 0.1) give (0.2, 1,
            // 0.1). On a tie nothing is snapped.
            if (Mathf.Abs(localPointOnSurface.x) > Mathf.Abs(localPointOnSurface.y) &&
                Mathf.Abs(localPointOnSurface.x) > Mathf.Abs(localPointOnSurface.z))
            {
                localPointOnSurface.x = Mathf.Sign(localPointOnSurface.x) * collider.size.x * 0.5f;
            }
            else if (Mathf.Abs(localPointOnSurface.y) > Mathf.Abs(localPointOnSurface.x) &&
                     Mathf.Abs(localPointOnSurface.y) > Mathf.Abs(localPointOnSurface.z))
            {
                localPointOnSurface.y = Mathf.Sign(localPointOnSurface.y) * collider.size.y * 0.5f;
            }
            else if (Mathf.Abs(localPointOnSurface.z) > Mathf.Abs(localPointOnSurface.x) &&
                     Mathf.Abs(localPointOnSurface.z) > Mathf.Abs(localPointOnSurface.y))
            {
                localPointOnSurface.z = Mathf.Sign(localPointOnSurface.z) * collider.size.z * 0.5f;
            }

            // Translate our point into world space
            localPointOnSurface += collider.center;

            return tr.TransformPoint(localPointOnSurface);
        }

        /// <summary>
        /// Compute the closest point on the surface of the provided capsule collider from the given point
        /// in world space.
        /// </summary>
        /// <param name="collider">the collider whose surface should be probed</param>
        /// <param name="to">world space point</param>
        /// <returns>point on the collider's surface that is closest to the input point</returns>
        public static Vector3 ClosestPointOnSurface(this CapsuleCollider collider, Vector3 to)
        {
            // halfHeightWhenCentered holds the cylinder's full length: height 2 and radius 0.5
            // give 1, so the hemisphere centres sit 0.5 above and below center.
            var tr = collider.transform;

            // We work in capsule's local space
            float halfHeightWhenCentered = collider.height - collider.radius * 2;
            // The capsule axis is always local Y.
            Vector3 up = Vector3.up;

            // note: Y is up
            Vector3 capsuleTop = up * halfHeightWhenCentered * 0.5f + collider.center;
            Vector3 capsuleBottom = -up * halfHeightWhenCentered * 0.5f + collider.center;

            // Convert input point into local space
            Vector3 point = tr.InverseTransformPoint(to);

            Vector3 localPointOnSurface;
            // Inside this band the nearest axis point shares the input's y; outside it, the nearer
            // hemisphere centre is used.
            if (point.y <= (halfHeightWhenCentered * 0.5f) &&
                point.y >= (-halfHeightWhenCentered * 0.5f))
            {
                // The point is within the cylindrical part. Project on the cylinder's skin
                localPointOnSurface = (up * point.y) + collider.center;
            }
            else
            {
                // Top or Bottom sphere
                localPointOnSurface = point.y > (halfHeightWhenCentered * 0.5f) ? capsuleTop : capsuleBottom;
            }

            // Get the target vector relative to the point we just computed
            Vector3 localCapsuleToTarget = point - localPointOnSurface;
            // A point on the axis normalizes to zero and returns the axis point; the radius is in
            // local units, so TransformPoint scales it.
            localCapsuleToTarget.Normalize();

            // Push the point out by the radius
            localCapsuleToTarget = localCapsuleToTarget * collider.radius + localPointOnSurface;

            // Translate our point into world space
            return tr.TransformPoint(localCapsuleToTarget);
        }
    }
}
