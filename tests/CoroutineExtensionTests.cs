/*
 * Tests the coroutine helpers by running a test MonoBehaviour through PlayerLoop.RunFrame with
 * fixed frame times and reading a shared string log. coroThen wraps a routine and logs a marker
 * once that routine ends. iFramesUntil steps frames until the marker appears, so the number of
 * frames becomes the value each test checks. Each test resets any Time.timeScale it changes and
 * destroys its host object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WelroRix.Unity.Extensions;
using Xunit;

namespace WelroRix.Tests
{
	public class CoroutineExtensionTests
	{
		public class Runner : MonoBehaviour { }

		/// <summary>
		/// Yields the given routine so the runner runs it as a nested routine, and this routine
		/// resumes only after that one ends; the marker is logged only then.
		/// </summary>
		private static IEnumerator coroThen(IEnumerator _routine, List<string> _liLog, string _strDone)
		{
			yield return _routine;
			_liLog.Add(_strDone);
		}

		/// <summary>
		/// Returns 0 if the entry is already logged. The 100-frame cap ends the loop for an entry
		/// that never comes, so a result of 100 means it was not reached.
		/// </summary>
		private static int iFramesUntil(List<string> _liLog, string _strEntry)
		{
			int iFrames = 0;
			while (!_liLog.Contains(_strEntry) && iFrames < 100)
			{
				PlayerLoop.RunFrame(0.125f);
				iFrames++;
			}
			return iFrames;
		}

		[Fact]
		public void StartAndStopCoroutineByRef_ReplaceAndClearTheStoredRoutine()
		{
			Runner runner = TestHost.Create<Runner>();
			List<string> liLog = new List<string>();
			IEnumerator coroField = null;
			// A routine's first step, at its start, counts the last frame's deltaTime.
			PlayerLoop.RunFrame(0.125f);
			runner.StartCoroutine(ref coroField, coroThen(runner.coroWaitForSeconds(0.15f), liLog, "first"));
			IEnumerator coroFirst = coroField;
			// Starting again through the same ref field replaces the stored routine and stops the
			// previous one, which is why "first" never gets logged.
			runner.StartCoroutine(ref coroField, coroThen(runner.coroWaitForSeconds(0.25f), liLog, "second"));
			Assert.NotSame(coroFirst, coroField);

			// A 0.25 s wait at 0.125 s per frame gives the two frames.
			Assert.Equal(2, iFramesUntil(liLog, "second"));
			Assert.DoesNotContain("first", liLog);

			runner.StartCoroutine(ref coroField, coroThen(runner.coroWaitForSeconds(0.15f), liLog, "third"));
			// Stopping by ref also nulls the field. The later iFramesUntil then runs all 100
			// frames, far longer than the 0.15 s wait, and "third" still never appears.
			runner.StopCoroutine(ref coroField);
			Assert.Null(coroField);
			iFramesUntil(liLog, "third");
			Assert.DoesNotContain("third", liLog);
			Object.DestroyImmediate(runner.gameObject);
		}

		[Fact]
		public void WaitForSeconds_CountsScaledOrUnscaledTime()
		{
			Runner runner = TestHost.Create<Runner>();
			List<string> liLog = new List<string>();
			Time.timeScale = 0.5f;
			PlayerLoop.RunFrame(0.125f);
			runner.StartCoroutine(coroThen(runner.coroWaitForSeconds(0.25f), liLog, "scaled"));
			// At timeScale 0.5 each 0.125 s frame counts as 0.0625 scaled seconds, so 0.25 s takes
			// four frames. Passing true counts unscaled time, so the next wait takes two.
			Assert.Equal(4, iFramesUntil(liLog, "scaled"));
			runner.StartCoroutine(coroThen(runner.coroWaitForSeconds(0.25f, true), liLog, "unscaled"));
			Assert.Equal(2, iFramesUntil(liLog, "unscaled"));
			Time.timeScale = 1f;
			Object.DestroyImmediate(runner.gameObject);
		}

		[Fact]
		public void TimeLerp_ReportsProgressEachFrame_EndingAtOne_LinearOrThroughTheCurve()
		{
			Runner runner = TestHost.Create<Runner>();
			List<float> liLinear = new List<float>();
			List<float> liCurved = new List<float>();
			PlayerLoop.RunFrame(0.25f);
			runner.StartCoroutine(runner.coroTimeLerp(1f, liLinear.Add));
			runner.StartCoroutine(runner.coroTimeLerp(1f, liCurved.Add, new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 3f))));
			for (int i = 0; i < 4; i++)
			{
				PlayerLoop.RunFrame(0.25f);
			}
			// Progress is elapsed time over the 1 s duration, reported once per 0.25 s step. The
			// curve maps 0.25, 0.5, 0.75 and 1 to 0.5, 1, 2 and 3, so curved values may go above
			// 1.
			Assert.Equal(new[] { 0.25f, 0.5f, 0.75f, 1f }, liLinear);
			Assert.Equal(new[] { 0.5f, 1f, 2f, 3f }, liCurved);
			Object.DestroyImmediate(runner.gameObject);
		}

		[Fact]
		public void FadeAlpha_FadesOverFrames_ThenCallsBack_AndSetInteractableSetsBothFlags()
		{
			CanvasGroup group = TestHost.Create<CanvasGroup>();
			Runner runner = group.gameObject.AddComponent<Runner>();
			List<float> liAlphas = new List<float>();
			bool bDone = false;
			PlayerLoop.RunFrame(0.25f);
			runner.StartCoroutine(group.coroFadeAlpha(1f, 0f, _callback: () => bDone = true));
			for (int i = 0; i < 4; i++)
			{
				// Alpha is read before each frame, so the first reading of 0.75 is the step taken
				// when the routine started. The callback has run by the time the fourth frame
				// ends.
				liAlphas.Add(group.alpha);
				PlayerLoop.RunFrame(0.25f);
			}
			Assert.Equal(new[] { 0.75f, 0.5f, 0.25f, 0f }, liAlphas);
			Assert.True(bDone);

			// From a given alpha, through a curve, in unscaled time while the game is paused.
			Time.timeScale = 0f;
			runner.StartCoroutine(group.coroFadeAlpha(1f, 1f, AnimationCurve.Linear(0f, 0f, 1f, 0.5f), 0.2f, true));
			// Checked straight after the start with no frame run, so 0.3 comes from the first step
			// alone, counted in unscaled time while timeScale is 0.
			Assert.Equal(0.3f, group.alpha, 4);
			Time.timeScale = 1f;

			// SetInteractable sets interactable and blocksRaycasts together to the given value.
			group.SetInteractable(false);
			Assert.False(group.interactable || group.blocksRaycasts);
			group.SetInteractable(true);
			Assert.True(group.interactable && group.blocksRaycasts);
			Object.DestroyImmediate(group.gameObject);
		}
	}
}
