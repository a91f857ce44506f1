using System.Collections;
using UnityEngine;

namespace WelroRix.Unity.Extensions
{
public static class UnityTransformExtensions
{
    /// <summary>Destroy all children of a transform</summary>
    public static void DestroyAllChildren(this Transform _transform, bool _bIncludeInactive = false)
    {
        // Children are visited last to first, so one destroyed at once (DestroyImmediate) shifts
        // no child that is still to come.
        for (int i = _transform.childCount - 1; i >= 0; i--)
        {
            Transform child = _transform.GetChild(i);
            // Children are skipped unless active in the whole hierarchy, so a child under an
            // inactive parent counts as inactive too.
            if (!_bIncludeInactive && !child.gameObject.activeInHierarchy)
                continue;

            // Destroy is deferred to the end of the frame and not allowed in edit mode, so the
            // editor path uses DestroyImmediate instead.
            if (Application.isPlaying)
                UnityEngine.Object.Destroy(child.gameObject);
            else
                UnityEngine.Object.DestroyImmediate(child.gameObject);
        }
    }

    ///<summary>Destroy all children of a transform that have a component of type T</summary>
    public static void DestroyAllChildren<T>(this Transform _transform, bool _bIncludeInactive = false) where T : Component
    {
        // Last to first, as in the untyped overload.
        for (int i = _transform.childCount - 1; i >= 0; i--)
        {
            Transform child = _transform.GetChild(i);
            // Same activeInHierarchy filter as the untyped overload; only the child's own object
            // is checked for T, not its descendants.
            if (_bIncludeInactive || child.gameObject.activeInHierarchy)
            {
                if (child.GetComponent<T>() != null)
                {
                    if (Application.isPlaying)
                        UnityEngine.Object.Destroy(child.gameObject);
                    else
                        UnityEngine.Object.DestroyImmediate(child.gameObject);
                }
            }
        }
    }

    /// <summary>Find a child of the transform by name</summary>
    public static Transform tFindChildByName(this Transform _tParent, string _strName)
    {
        if (_tParent == null)
            return null;

        // The search is depth-first and includes the starting transform itself, so a parent with
        // the wanted name is returned before any child.
        if (_tParent.name.Equals(_strName))
            return _tParent;

        foreach (Transform tChild in _tParent)
        {
            // Returns the first match in child order; later children with the same name are never
            // reached.
            Transform response = tChild.tFindChildByName(_strName);
            if (response != null)
                return response;
        }

        return null;
    }

    /// <summary>Lerp a transform local scale from one vector3 to another</summary>
    public static IEnumerator coroLerpLocalScale(this Transform _transform, float _fDuration, Vector3 _v3StartScale, Vector3 _v3TargetScale, AnimationCurve _animationCurve, bool _bUnscaledTime = false)
    {
        // Time starts at zero, so the first frame applies the curve value at 0 rather than the
        // start scale directly.
        float fTime = 0.0f;
        // A duration of zero or less skips the loop and snaps straight to the target; this also
        // avoids dividing by zero below.
        while (fTime < _fDuration)
        {
            float normalizedTime = fTime / _fDuration;
            float curveValue = _animationCurve.Evaluate(normalizedTime);
            // LerpUnclamped lets curve values outside 0..1 overshoot or undershoot, e.g. a curve
            // value of 1.2 goes 20% past the target.
            _transform.localScale = Vector3.LerpUnclamped(_v3StartScale, _v3TargetScale, curveValue);

            // Unscaled time keeps the tween running while timeScale is 0, for example on a paused
            // menu.
            fTime += _bUnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            yield return null;
        }
        // The loop can end before the curve reaches 1, so the exact target is set after the last
        // frame.
        _transform.localScale = _v3TargetScale;
    }

    /// <summary>Lerp a transform position from one vector3 to another</summary>
    public static IEnumerator coroLerpPosition(this Transform _transform, float _fDuration, Vector3 _v3StartPosition, Vector3 _v3TargetPosition, AnimationCurve _animationCurve, bool _bLocalPosition = true, bool _bUnscaledTime = false)
    {
        float fTime = 0.0f;
        while (fTime < _fDuration)
        {
            float normalizedTime = fTime / _fDuration;
            float curveValue = _animationCurve.Evaluate(normalizedTime);
            Vector3 v3NewPosition = Vector3.LerpUnclamped(_v3StartPosition, _v3TargetPosition, curveValue);

            if (_bLocalPosition)
                _transform.localPosition = v3NewPosition;
            else
                _transform.position = v3NewPosition;

            fTime += _bUnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            yield return null;
        }

        // Snap to the exact target in the same space the loop wrote to.
        if (_bLocalPosition)
            _transform.localPosition = _v3TargetPosition;
        else
            _transform.position = _v3TargetPosition;
    }

    /// <summary>Lerp a transform anchored position from one vector2 to another</summary>
    public static IEnumerator coroLerpAnchoredPosition(this RectTransform _rectTransform, float _fDuration, Vector2 _v2StartPosition, Vector2 _v2TargetPosition, AnimationCurve _animationCurve, bool _bUnscaledTime = false)
    {
        float fTime = 0.0f;
        while (fTime < _fDuration)
        {
            float normalizedTime = fTime / _fDuration;
            float curveValue = _animationCurve.Evaluate(normalizedTime);
            _rectTransform.anchoredPosition = Vector2.LerpUnclamped(_v2StartPosition, _v2TargetPosition, curveValue);

            fTime += _bUnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            yield return null;
        }

        // Snap to the exact target once elapsed time passes the duration.
        _rectTransform.anchoredPosition = _v2TargetPosition;
    }

    /// <summary>Lerp a transform rotation from one euler to another</summary>
    public static IEnumerator coroLerpRotation(this Transform _transform, float _fDuration, Vector3 _v3StartRotation, Vector3 _v3TargetRotation, AnimationCurve _animationCurve, bool _bLocalPosition = true, bool _bUnscaledTime = false)
    {
        // Euler angles are turned into quaternions once here, so the tween takes the quaternion
        // path and never interpolates angles component by component.
        yield return coroLerpRotation(_transform, _fDuration, Quaternion.Euler(_v3StartRotation), Quaternion.Euler(_v3TargetRotation), _animationCurve, _bLocalPosition, _bUnscaledTime);
    }

    /// <summary>Lerp a transform rotation from one quaternion to another</summary>
    public static IEnumerator coroLerpRotation(this Transform _transform, float _fDuration, Quaternion _startRotation, Quaternion _targetRotation, AnimationCurve _animationCurve, bool _bLocalPosition = true, bool _bUnscaledTime = false)
    {
        float fTime = 0.0f;
        while (fTime < _fDuration)
        {
            float normalizedTime = fTime / _fDuration;
            float curveValue = _animationCurve.Evaluate(normalizedTime);
            // Quaternion.LerpUnclamped normalises its result, so the turn rate is not constant;
            // curve values above 1 extrapolate past the target.
            Quaternion qNewRotation = Quaternion.LerpUnclamped(_startRotation, _targetRotation, curveValue);

            if (_bLocalPosition)
                _transform.localRotation = qNewRotation;
            else
                _transform.rotation = qNewRotation;

            fTime += _bUnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            yield return null;
        }

        // Here _bLocalPosition selects localRotation or world rotation, matching the loop.
        if (_bLocalPosition)
            _transform.localRotation = _targetRotation;
        else
            _transform.rotation = _targetRotation;
    }

    /// <summary>Set the position in the world without needing to re-declare the Y and Z values</summary>
    public static void SetPositionX(this Transform _transform, float _fX, bool _bLocalPosition = true)
    {
        if (_bLocalPosition)
            _transform.localPosition = new Vector3(_fX, _transform.localPosition.y, _transform.localPosition.z);
        else
            _transform.position = new Vector3(_fX, _transform.position.y, _transform.position.z);
    }

    /// <summary>Set the position in the world without needing to re-declare the X and Z values</summary>
    public static void SetPositionY(this Transform _transform, float _fY, bool _bLocalPosition = true)
    {
        if (_bLocalPosition)
            _transform.localPosition = new Vector3(_transform.localPosition.x, _fY, _transform.localPosition.z);
        else
            _transform.position = new Vector3(_transform.position.x, _fY, _transform.position.z);
    }

    /// <summary>Set the position in the world without needing to re-declare the X and Y values</summary>
    public static void SetPositionZ(this Transform _transform, float _fZ, bool _bLocalPosition = true)
    {
        if (_bLocalPosition)
            _transform.localPosition = new Vector3(_transform.localPosition.x, _transform.localPosition.y, _fZ);
        else
            _transform.position = new Vector3(_transform.position.x, _transform.position.y, _fZ);
    }

    /// <summary>Set the local scale without needing to re-declare the Y and Z values</summary>
    public static void SetLocalScaleX(this Transform _transform, float _fX)
    {
        _transform.localScale = new Vector3(_fX, _transform.localScale.y, _transform.localScale.z);
    }

    /// <summary>Set the local scale without needing to re-declare the X and Z values</summary>
    public static void SetLocalScaleY(this Transform _transform, float _fY)
    {
        _transform.localScale = new Vector3(_transform.localScale.x, _fY, _transform.localScale.z);
    }

    /// <summary>Set the local scale without needing to re-declare the X and Y values</summary>
    public static void SetLocalScaleZ(this Transform _transform, float _fZ)
    {
        _transform.localScale = new Vector3(_transform.localScale.x, _transform.localScale.y, _fZ);
    }

    /// <summary>Set this RectTransform's anchors to the size it is right now.
    /// Only works when the parent contains this rect transform fully.</summary>
    public static void SetAnchorsToCurrentSize(this RectTransform _rectTransform)
    {
        // The parent must be a RectTransform; anything else casts to null and goes to the error
        // branch.
        RectTransform rectTransformParent = _rectTransform.parent as RectTransform;

        if (rectTransformParent != null && rectTransformParent.bContainsFully(_rectTransform))
        {
            // Calculate the new anchor values.
            // The anchors are the rect's corners in the parent's rect (its local position plus its
            // rect), as fractions of the parent's size.
            float minX = (_rectTransform.localPosition.x + _rectTransform.rect.xMin - rectTransformParent.rect.xMin) / rectTransformParent.rect.size.x;
            float minY = (_rectTransform.localPosition.y + _rectTransform.rect.yMin - rectTransformParent.rect.yMin) / rectTransformParent.rect.size.y;
            float maxX = (_rectTransform.localPosition.x + _rectTransform.rect.xMax - rectTransformParent.rect.xMin) / rectTransformParent.rect.size.x;
            float maxY = (_rectTransform.localPosition.y + _rectTransform.rect.yMax - rectTransformParent.rect.yMin) / rectTransformParent.rect.size.y;

            // Set the new anchors.
            _rectTransform.anchorMin = new Vector2(minX, minY);
            _rectTransform.anchorMax = new Vector2(maxX, maxY);

            // Offsets are zeroed after the anchors are set, so the rect takes the exact size its
            // new anchors enclose.
            _rectTransform.StretchToAnchors();
        }
        else
        {
            Debug.LogError("RectTransform " + _rectTransform.name + " does not have a parent or its parent does not completely contain it!");
        }
    }

    public static bool bContainsFully(this RectTransform _rectTransform, RectTransform _rectTransformTarget)
    {
        // The seeds start at ±float.MaxValue, so Min and Max in ToWorldBounds take the values of
        // the corners alone.
        Vector3 minTarget = Vector3.one * float.MaxValue;
        Vector3 maxTarget = -minTarget;
        Bounds targetBounds = _rectTransformTarget.ToWorldBounds(minTarget, maxTarget);

        // This rect's depth is widened to ±1000 so the flat world corners of a rect at a different
        // z still count as inside. Only x and y really matter.
        minTarget.z = -1000f;
        maxTarget.z = 1000f;
        Bounds boundsOfThis = _rectTransform.ToWorldBounds(minTarget, maxTarget);

        // Checking only the min and max corners is enough because both boxes are axis-aligned in
        // world space.
        return boundsOfThis.Contains(targetBounds.min) && boundsOfThis.Contains(targetBounds.max);
    }

    /// <summary>
    /// The incoming min and max are starting extremes that the four corners are folded into.
    /// Passing tighter values grows the result to include them.
    /// </summary>
    public static Bounds ToWorldBounds(this RectTransform _rect, Vector3 v3Min, Vector3 v3Max)
    {
        Vector3[] corners = new Vector3[4];
        _rect.GetWorldCorners(corners);

        for (int i = 0; i < corners.Length; i++)
        {
            v3Min = Vector3.Min(v3Min, corners[i]);
            v3Max = Vector3.Max(v3Max, corners[i]);
        }

        Vector3 size = v3Max - v3Min;
        // Bounds needs a center and size. Example: min (0,0,0), max (4,2,0) gives center (2,1,0)
        // and size (4,2,0).
        Vector3 center = v3Min + (size / 2f);

        return new Bounds(center, size);
    }

    /// <summary>Will stretch the rect to fit the parent bounds -- Anchors have to be spread apart for this to make sense!</summary>
    public static void StretchToAnchors(this RectTransform _rectTransform)
    {
        _rectTransform.offsetMin = Vector2.zero;
        _rectTransform.offsetMax = Vector2.zero;
    }

    /// <summary>Reset the anchors to span the whole parent, aka 0 0 to 1 1</summary>
    public static void ResetAnchors(this RectTransform _rectTransform)
    {
        _rectTransform.anchorMin = Vector2.zero;
        _rectTransform.anchorMax = Vector2.one;
    }

    /// <summary>Reset the anchors to span the whole parent and then also stretch the rect to match the spread of the anchors</summary>
    public static void ResetAnchorsAndStretch(this RectTransform _rectTransform)
    {
        _rectTransform.ResetAnchors();
        _rectTransform.StretchToAnchors();
    }

    public static void SetAnchoredPositionX(this RectTransform _rectTransform, float _fX)
    {
        _rectTransform.anchoredPosition = new Vector2(_fX, _rectTransform.anchoredPosition.y);
    }

    public static void SetAnchoredPositionY(this RectTransform _rectTransform, float _fY)
    {
        _rectTransform.anchoredPosition = new Vector2(_rectTransform.anchoredPosition.x, _fY);
    }

    /// <summary>Get the anchored position for a child UI element relative to the parents anchor points</summary>
    public static Vector2 v2GetRelativePositionTo(this RectTransform _rtFrom, RectTransform _rtTo, Camera _uiCam = null)
    {
        // Convert through screen space so the two rects can sit under different parents. A null
        // camera suits Screen Space Overlay canvases.
        Vector2 screenPoint = RectTransformUtility.WorldToScreenPoint(_uiCam, _rtFrom.position);// screenPoint is our position on the screen, however this position can be outside the bounds of the nested RT
        Vector2 local;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_rtTo, screenPoint, _uiCam, out local);
        return local;
    }

    /// <summary>Set the anchored position to the current mouse position - aka follow the mouse</summary>
    public static void SetToMousePosition(this RectTransform _transRectThis, Canvas _canvas)
    {
        // Dividing by scaleFactor turns screen pixels into canvas units. Example: mouse at 800
        // with scale 2 gives 400. It assumes the anchors sit at the bottom-left.
        _transRectThis.anchoredPosition = (Vector2)Input.mousePosition / _canvas.scaleFactor;
    }

}
}
