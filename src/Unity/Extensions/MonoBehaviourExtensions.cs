using System.Collections;
using UnityEngine;

/// <summary> MonoBehaviour extensions that allow us to check a Coroutine Field is null and to stop the coroutine if it is running </summary>
namespace WelroRix.Unity.Extensions
{
    public static class MonoBehaviourExtensions
    {
        /// <summary> Allows us to start a coroutine and store a reference to it. Allows us to check if a coroutine reference is null. </summary>
        public static void StartCoroutine(this MonoBehaviour _monoBehaviour, ref IEnumerator r_coroField, IEnumerator _coroutine, bool _bStopFirst = true)
        {
            // With _bStopFirst false, the old coroutine keeps running but the field no longer
            // references it.
            if(_bStopFirst)
                _monoBehaviour.StopCoroutine(ref r_coroField);

            r_coroField = _coroutine;
            _monoBehaviour.StartCoroutine(r_coroField);
        }

        /// <summary> Stop the coroutine if it exists and clear the reference by setting it to null. </summary>
        /// <param name="r_coroField">The coroutine field we want to stop</param>
        public static void StopCoroutine(this MonoBehaviour _monoBehaviour, ref IEnumerator r_coroField)
        {
            // The field is not cleared when a coroutine ends by itself, so non-null does not mean
            // running.
            if (r_coroField != null)
            {
                _monoBehaviour.StopCoroutine(r_coroField);
                r_coroField = null;
            }
        }

        public static IEnumerator coroWaitForSeconds(this MonoBehaviour _monoBehaviour, float _fSeconds, bool _bIgnoreTimeScale = false)
        {
            float fTime = 0;
            // Zero or negative seconds ends without waiting a frame; otherwise the wait can
            // overshoot by up to one frame.
            while (fTime < _fSeconds)
            {
                fTime += _bIgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;

                yield return null;
            }
        }

        /// <summary> Lerps a float from 0 to 1  over a given amount of time.
        /// For e.g to lerp a transfrom by a distance you would do 
        /// transform.position = Vector3.Lerp(a, b, _fProgress); </summary>
        /// <param name="_fProgress">The normalised progress through the lerp (e.g 0.5 for half way)</param>
        public delegate void LerpDelegate(float _fProgress);

        /// <summary> Lerp between 0 and 1 over a certain amount of time. Allows us to customize
        /// What we want to do while lerping
        /// </summary>
        /// <param name="_delegate">What we want to do on lerp update</param>
        /// <param name="_fDuration">How long to lerp for</param>
        /// <param name="_animationCurve">Optional animation curve to apply to the lerp</param>
        public static IEnumerator coroTimeLerp(this MonoBehaviour _monoBehaviour, float _fDuration, LerpDelegate _delegate, AnimationCurve _animationCurve, bool _bIgnoreTimeScale = false)
        {
            // Time starts at one delta, so the first callback is already past 0: duration 1 with
            // 0.25 steps reports the curve at 0.25, 0.5, 0.75, then at 1. The curve must be
            // non-null.
            for (float fTime = _bIgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime; fTime < _fDuration; fTime += _bIgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime)
            {
                float fModifiedTime = _animationCurve.Evaluate(fTime / _fDuration);
                _delegate?.Invoke(fModifiedTime);

                yield return null;
            }
            _delegate?.Invoke(_animationCurve.Evaluate(1));
        }

        public static IEnumerator coroTimeLerp(this MonoBehaviour _monoBehaviour, float _fDuration, LerpDelegate _delegate, bool _bIgnoreTimeScale = false)
        {
            // Same stepping, linear: duration 1 and 0.25 steps report 0.25, 0.5, 0.75, 1. A
            // duration under one frame reports only 1, without yielding.
            for (float fTime = _bIgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime; fTime < _fDuration; fTime += _bIgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime)
            {
                float fRatio = fTime / _fDuration;
                _delegate?.Invoke(fRatio);

                yield return null;
            }
            _delegate?.Invoke(1);
        }
    }
}
