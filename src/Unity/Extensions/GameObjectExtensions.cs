using UnityEngine;

namespace WelroRix.Unity.Extensions
{
    public static class GameObjectExtensions
    {
        /// <summary>
        /// Layer 2 is Unity's built-in Ignore Raycast layer.
        /// </summary>
        public const int c_iIgnoreRaycastLayer = 2;

        /// <summary> Required when we do not want to use SetActive. This will set our current layer to the Ignore Raycast layer. This allows for us to turn off colliders
        /// on objects that are not setactive false.</summary> 
        //  EG: Mines that exist once a game starts but do not have a collider until it is used (e.g not set to false)
        /// <param name="_bEnable">Enable or disable the Game Object's collider</param>
        /// <param name="r_iCurrentLayer">The last layer number this game object had</param>
        /// <param name="_bDebug">Show debug logging</param>
        public static void CustomEnableCollider(this GameObject _go, bool _bEnable, ref int r_iCurrentLayer, bool _bDebug = false)
        {
            if (_bEnable)
            {
                // Restores whatever the caller stored, so r_iCurrentLayer must hold the object's
                // layer before the first enable.
                _go.layer = r_iCurrentLayer;
            }
            else
            {
                // Disabling again while already on layer 2 keeps the saved layer, so repeated
                // calls still restore the original.
                if(_go.layer != c_iIgnoreRaycastLayer)
                {
                    r_iCurrentLayer = _go.layer;

                    if (_bDebug)
                        Debug.Log($"{_go.name} Set Layer to {r_iCurrentLayer}", _go);

                    _go.layer = c_iIgnoreRaycastLayer;
                }
            }

            if(_bDebug)
                Debug.Log($"{_go.name} CustomEnableCollider {_bEnable} new Layer {_go.layer}", _go);
        }

        /// <summary> Check if this Game object has a collider </summary>
        public static bool bColliderEnabled(this GameObject _go)
        {
            // Only the layer is checked, so an object set to Ignore Raycast by other means reads
            // as disabled.
            return _go.layer != c_iIgnoreRaycastLayer;
        }
    }
}
