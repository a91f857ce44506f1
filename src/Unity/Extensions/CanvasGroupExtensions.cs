/*
 * Fades a CanvasGroup's alpha over a duration as an iterator that must be run as a coroutine. It
 * also switches a group's input on or off with one call.
 */
using System;
using System.Collections;
using UnityEngine;

namespace WelroRix.Unity.Extensions
{
    public static class CanvasGroupExtensions
    {
        public static IEnumerator coroFadeAlpha(this CanvasGroup _canvasGroup, float _fDuration, float _fTargetAlpha, AnimationCurve _animationCurve = null,
            float _fStartAlpha = -1, bool _bIgnoreTimeScale = false, Action _callback = null)
        {
            float fTime = 0;
            // A negative start alpha, such as the default -1, means the fade starts from the
            // group's current alpha.
            float fStartAlpha = _fStartAlpha >= 0 ? _fStartAlpha : _canvasGroup.alpha;
            while (fTime < _fDuration)
            {
                fTime += _bIgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                float fNormalizedTime = fTime / _fDuration;
                float fAlpha = _animationCurve != null ? _animationCurve.Evaluate(fNormalizedTime) : fNormalizedTime;
                // Mathf.Lerp clamps t to 0..1, so a last frame that overshoots is held at the
                // target: 0.4 s steps over 1 s give 1.2.
                _canvasGroup.alpha = Mathf.Lerp(fStartAlpha, _fTargetAlpha, fAlpha);
                yield return null;
            }
            // Ends exactly on the target; with a duration of 0 or less the loop is skipped and
            // this runs at once.
            _canvasGroup.alpha = _fTargetAlpha;
            _callback?.Invoke();
        }

        public static void SetInteractable(this CanvasGroup _canvasGroup, bool _bInteractable)
        {
            _canvasGroup.interactable = _bInteractable;
            _canvasGroup.blocksRaycasts = _bInteractable;
        }
    }
}
