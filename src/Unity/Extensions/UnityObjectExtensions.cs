using WelroRix.Maths;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace WelroRix.Unity.Extensions
{
    /// <summary>
    /// This class has extension methods that can be called on standard unity MonoBehaviours
    /// i.e Transform, Rigidbody, GameObject etc, which extend the fuctionality of the unity components
    /// </summary>
    public static class UnityObjectExtensions
    {
        /// <summary>
        /// A layer mask holds one bit per layer index, 0 to 31.
        /// </summary>
        public static bool bHasLayer(this LayerMask _layerMask, int _iLayer)
        {
            return MathHelper.bBitSet(_layerMask.value, _iLayer);
        }

        public static T Instantiate<T>(T _original, Vector3 _v3Position, Quaternion _qRotation, Scene _scene) where T : Component
        {
            T copy = Object.Instantiate(_original, _v3Position, _qRotation);

            // The copy is created in the active scene and then moved; the target scene must be
            // loaded.
            SceneManager.MoveGameObjectToScene(copy.gameObject, _scene);
            return copy;
        }
    }
}
