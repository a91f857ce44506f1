using UnityEngine;

namespace WelroRix.Unity.Gizmos
{
    public static class ScreenGizmos
    {
        /// <summary>
        /// Draws a line using pixel coords
        /// </summary>
        /// <param name="canvas">The canvas for the game</param>
        /// <param name="camera">The camera being used to render the canvas</param>
        /// <param name="startPixelPos">The start pixel coord (e.g 50,50,0)</param>
        /// <param name="endPixelPos">The end pixel coord (e.g 200,200,0)</param>
        public static void DrawLine(Canvas canvas, Camera camera, Vector3 startPixelPos, Vector3 endPixelPos)
        {
            // Gizmo calls only draw from OnDrawGizmos or OnDrawGizmosSelected; a null camera or
            // canvas draws nothing.
            if (camera == null || canvas == null)
                return;

            Vector3 v3StartPos = PixelToCameraClipPlane(camera, canvas, startPixelPos);
            Vector3 v3EndPos = PixelToCameraClipPlane(camera, canvas, endPixelPos);

            UnityEngine.Gizmos.DrawLine(v3StartPos, v3EndPos);
        }

        /// <summary>
        /// Draws a wireframe sphere using a set screen position. 
        /// </summary>
        /// <param name="canvas">The canvas for the game</param>
        /// <param name="camera">The camera being used to render the canvas</param>
        /// <param name="_v3ScreenPosition">The position on screen. Z doesn't matter.</param>
        /// <param name="_fRadius">The sphere radius</param>
        public static void DrawWireSphere(Canvas canvas, Camera camera, Vector3 _v3ScreenPosition, float _fRadius)
        {
            if (camera == null || canvas == null)
                return;

            // The radius is passed unchanged, so it is in world units, not pixels.
            UnityEngine.Gizmos.DrawWireSphere(PixelToCameraClipPlane(camera, canvas, _v3ScreenPosition), _fRadius);
        }

        #region Private + Constants
        /// <summary>
        /// Keeps points just past the near plane so they are not clipped.
        /// </summary>
        private const float offset = 0.001f;

        /// <summary>
        /// Converts a screen position into world space on the clip plane. This accounts for the canvas scaling. 
        /// </summary>
        /// <param name="camera">The camera used for rendering (note, this must be a screen space camera)</param>
        /// <param name="canvas">The canvas</param>
        /// <param name="screenPos">The position in screen space, e.g (50, 50, 0)</param>
        /// <returns>The position in World Space after conversion</returns>
        private static Vector3 PixelToCameraClipPlane(Camera camera, Canvas canvas, Vector3 screenPos)
        {
            // Pixel coords are multiplied by the canvas scale factor: with scaleFactor 2, (50, 50)
            // becomes (100, 100).
            screenPos *= canvas.scaleFactor;

            // Any input z is replaced; with nearClipPlane 0.3 the depth becomes 0.301.
            screenPos.z = camera.nearClipPlane + offset;
            return camera.ScreenToWorldPoint(screenPos);
        }
        #endregion
    }
}
