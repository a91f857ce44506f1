/*
 * Holds the serialized settings for one collider shape (box, sphere, capsule or mesh) and turns
 * them into Unity collider components. Settings flow from the inspector fields either into a newly
 * added component through GenerateCollider or into an existing one through CopyDataToCollider.
 * CopyFrom duplicates every field, and the mesh is copied by reference, so both instances point at
 * the same Mesh asset. ScaleCollider changes only the stored values, so it affects only colliders
 * generated or updated after it runs.
 */
using System;
using UnityEngine;

namespace WelroRix.Unity.Colliders
{
/// <summary>This class is intended to be a way to quickly and easily define a CHANGEABLE collision zone that you can copy and paste somewhere else in less than a second</summary>
[Serializable]
public class GenericColliderData
{
    public enum ColliderType
    {
        Box,
        Sphere,
        Capsule,
        Mesh
    }

    /// <summary>
    /// Read-only views of the settings; inside this class only CopyFrom and ScaleCollider change
    /// the fields after construction.
    /// </summary>
    public ColliderType eColliderType => m_eColliderType;
    public bool bIsTrigger => m_bIsTrigger;
    public Vector3 v3Center => m_v3Center;
    public Vector3 v3BoxSize => m_v3BoxSize;
    public float fRadius => m_fRadius;
    public float fCapsuleHeight => m_fCapsuleHeight;

    /// <summary>
    /// The defaults describe a non-trigger capsule at the local origin with height 2 and radius
    /// 0.5. Box size and mesh keep their values but are ignored until the type selects them.
    /// </summary>
    [SerializeField] private ColliderType m_eColliderType = ColliderType.Capsule;
    [SerializeField] private bool m_bIsTrigger = false;
    [SerializeField] private Vector3 m_v3Center = Vector3.zero;
    [SerializeField] private Vector3 m_v3BoxSize = Vector3.one;
    [SerializeField] private float m_fRadius = 0.5f;
    [SerializeField] private float m_fCapsuleHeight = 2f;
    [SerializeField] private Mesh m_sharedMesh;

    private bool bUseRadius => m_eColliderType == ColliderType.Capsule || m_eColliderType == ColliderType.Sphere;

    #region -- CONSTRUCTORS --
    public GenericColliderData()
    {
        //nothing to be done here
    }

    /// <summary>
    /// A null argument throws a NullReferenceException inside CopyFrom.
    /// </summary>
    public GenericColliderData(GenericColliderData _copyFrom)
    {
        this.CopyFrom(_copyFrom);
    }
    #endregion //CONSTRUCTORS

    #region -- INITIALIZATION --
    public void CopyFrom(GenericColliderData _copyFrom)
    {
        this.m_eColliderType = _copyFrom.m_eColliderType;
        this.m_bIsTrigger = _copyFrom.m_bIsTrigger;
        this.m_v3Center = _copyFrom.m_v3Center;
        this.m_v3BoxSize = _copyFrom.m_v3BoxSize;
        this.m_fRadius = _copyFrom.m_fRadius;
        this.m_fCapsuleHeight = _copyFrom.m_fCapsuleHeight;
        this.m_sharedMesh = _copyFrom.m_sharedMesh;
    }

    /// <summary>
    /// Each call adds a new component, so calling it twice on one object leaves two colliders. Only
    /// an enum value outside the four named shapes reaches the default case, which returns null
    /// without adding anything.
    /// </summary>
    public Collider GenerateCollider(GameObject _goTarget)
    {
        Collider newCollider;
        switch (this.eColliderType)
        {
            case ColliderType.Box:
                BoxCollider newBoxCol = _goTarget.AddComponent<BoxCollider>();
                newBoxCol.center = m_v3Center;
                newBoxCol.size = m_v3BoxSize;

                newCollider = newBoxCol;
                break;

            case ColliderType.Sphere:
                SphereCollider newSphereCol = _goTarget.AddComponent<SphereCollider>();
                newSphereCol.center = m_v3Center;
                newSphereCol.radius = m_fRadius;

                newCollider = newSphereCol;
                break;

            case ColliderType.Capsule:
                CapsuleCollider newCapsuleCol = _goTarget.AddComponent<CapsuleCollider>();
                newCapsuleCol.center = m_v3Center;
                newCapsuleCol.height = m_fCapsuleHeight;
                newCapsuleCol.radius = m_fRadius;

                newCollider = newCapsuleCol;
                break;

            // The mesh case uses neither the stored center nor any size or radius; the shape comes
            // only from the shared mesh.
            case ColliderType.Mesh:
                MeshCollider newMeshCol = _goTarget.AddComponent<MeshCollider>();
                newMeshCol.sharedMesh = m_sharedMesh;
                // Unity allows a mesh collider to be a trigger or to sit on a non-kinematic
                // rigidbody only when it is convex.
                newMeshCol.convex = true;

                newCollider = newMeshCol;
                break;

            default:
                return null;
        }

        // Set after the switch so every shape gets the trigger flag in one place.
        newCollider.isTrigger = this.bIsTrigger;
        return newCollider;
    }

    /// <summary>
    /// The runtime type of the target decides which values are written, and the stored collider
    /// type is ignored. A collider of any other type gets only the trigger flag, and a null target
    /// throws at that final assignment.
    /// </summary>
    public void CopyDataToCollider(Collider _copyTo)
    {
        if (_copyTo is BoxCollider box)
        {
            box.center = this.v3Center;
            box.size = this.v3BoxSize;
        }
        else if (_copyTo is SphereCollider sphere)
        {
            sphere.center = this.v3Center;
            sphere.radius = this.fRadius;
        }
        else if (_copyTo is CapsuleCollider capsule)
        {
            capsule.center = this.v3Center;
            capsule.radius = this.fRadius;
            capsule.height = this.fCapsuleHeight;
        }
        else if (_copyTo is MeshCollider mesh)
        {
            mesh.sharedMesh = m_sharedMesh;
            mesh.convex = true;
        }

        _copyTo.isTrigger = m_bIsTrigger;
    }

    /// <summary>
    /// Lengths are scaled uniformly, and the center is scaled too so the offset stays proportional.
    /// For example, a factor of 2 turns radius 0.5 and height 2 into 1 and 4. The mesh is not
    /// rescaled.
    /// </summary>
    public void ScaleCollider(float _fScaleFactor)
    {
        m_v3Center *= _fScaleFactor;
        m_v3BoxSize *= _fScaleFactor;
        m_fRadius *= _fScaleFactor;
        m_fCapsuleHeight *= _fScaleFactor;
    }
    #endregion //INITIALIZATION
}
}
