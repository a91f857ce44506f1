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
            var center = collider.transform.TransformPoint(collider.center);
            var sphereToTarget = to - center;
            // A target at the centre normalizes to zero, so the centre itself is returned.
            sphereToTarget.Normalize();
            // The radius is scaled by the mean world (lossy) scale, as bInsideSphere scales it.
            sphereToTarget *= collider.radius * collider.transform.lossyScale.fAverage();
            sphereToTarget += center;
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

            // An inside point stays inside after clamping, so the coordinate nearest its face (the
            // smallest gap to its half size) is snapped to it: size (10, 1, 1) and (4, 0.4, 0) give
            // (4, 0.5, 0). A point already on the surface has a gap of 0 and stays.
            var gap = collider.size * 0.5f - localPointOnSurface.Abs();
            if (gap.x <= gap.y && gap.x <= gap.z)
            {
                localPointOnSurface.x = Mathf.Sign(localPointOnSurface.x) * collider.size.x * 0.5f;
            }
            else if (gap.y <= gap.z)
            {
                localPointOnSurface.y = Mathf.Sign(localPointOnSurface.y) * collider.size.y * 0.5f;
            }
            else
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
            // The cylinder's length is the height less both hemispheres: height 2 and radius 0.5
            // give 1, so the hemisphere centres sit 0.5 above and below center.
            var tr = collider.transform;

            // We work in capsule's local space
            float cylinderLength = collider.height - collider.radius * 2;
            // The capsule axis is the collider's direction: 0 is local X, 1 is Y, 2 is Z.
            Vector3 up = Vector3.zero;
            up[collider.direction] = 1f;

            // note: up is the capsule's axis
            Vector3 capsuleTop = up * cylinderLength * 0.5f;
            Vector3 capsuleBottom = -up * cylinderLength * 0.5f;

            // Convert input point into local space, relative to the capsule's center
            Vector3 point = tr.InverseTransformPoint(to) - collider.center;
            float fAlongAxis = Vector3.Dot(point, up);

            Vector3 localPointOnSurface;
            // Inside this band the nearest axis point shares the input's height along the axis;
            // outside it, the nearer hemisphere centre is used.
            if (fAlongAxis <= (cylinderLength * 0.5f) &&
                fAlongAxis >= (-cylinderLength * 0.5f))
            {
                // The point is within the cylindrical part. Project on the cylinder's skin
                localPointOnSurface = up * fAlongAxis;
            }
            else
            {
                // Top or Bottom sphere
                localPointOnSurface = fAlongAxis > (cylinderLength * 0.5f) ? capsuleTop : capsuleBottom;
            }

            // Get the target vector relative to the point we just computed
            Vector3 localCapsuleToTarget = point - localPointOnSurface;
            // A point on the axis normalizes to zero and returns the axis point; the radius is in
            // local units, so TransformPoint scales it.
            localCapsuleToTarget.Normalize();

            // Push the point out by the radius
            localCapsuleToTarget = localCapsuleToTarget * collider.radius + localPointOnSurface + collider.center;

            // Translate our point into world space
            return tr.TransformPoint(localCapsuleToTarget);
        }
    }
}
