/*
 * Asset holding a list of meshes; SetMeshes clears and destroys each mesh in the old list before
 * taking the new one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WelroRix.Unity.Gizmos
{
    [CreateAssetMenu(fileName = "MeshGizmo_", menuName = "Gizmos/Mesh Gizmo")]
    public class MeshGizmo : ScriptableObject
    {
        public List<Mesh> m_liMeshes = new List<Mesh>();

        public void SetMeshes(List<Mesh> _liMeshes)
        {
            if (m_liMeshes != null && m_liMeshes.Count > 0)
            {
                // Walks backwards so that RemoveAt never shifts an entry not yet visited.
                for(int i = m_liMeshes.Count - 1; i >= 0; i--)
                {
                    m_liMeshes[i].Clear();
                    DestroyImmediate(m_liMeshes[i]);
                    m_liMeshes.RemoveAt(i);
                }
            }
            // Stores the caller's list itself, not a copy.
            m_liMeshes = _liMeshes;
        }
    }
}
