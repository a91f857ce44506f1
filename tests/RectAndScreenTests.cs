/*
 * Tests RectTransform extensions, ScreenGizmos drawing and RectAdjustTargetSize. rtNew builds a
 * sized RectTransform under an optional parent. arCorners reads its world corners, so the tests
 * can compare placement before and after an anchor change with TestHost.AssertNear. The screen
 * tests use a 1920 by 1080 screen, a Canvas scale factor and the host's recorded Gizmos lists.
 */
using UnityEngine;
using WelroRix.Unity.Extensions;
using WelroRix.Unity.Gizmos;
using Xunit;

namespace WelroRix.Tests
{
	public class RectAndScreenTests
	{
		private static RectTransform rtNew(string _strName, Vector2 _v2Size, RectTransform _rtParent = null)
		{
			RectTransform rectTransform = new GameObject(_strName, typeof(RectTransform)).GetComponent<RectTransform>();
			// false keeps the local values instead of the world position, so the size and position
			// are set relative to the parent.
			rectTransform.SetParent(_rtParent, false);
			rectTransform.sizeDelta = _v2Size;
			return rectTransform;
		}

		private static Vector3[] arCorners(RectTransform _rectTransform)
		{
			Vector3[] arCorners = new Vector3[4];
			_rectTransform.GetWorldCorners(arCorners);
			return arCorners;
		}

		[Fact]
		public void SetAnchorsToCurrentSize_AnchorsEncloseTheRect_OrLogsAnError()
		{
			RectTransform rtParent = rtNew("Parent", new Vector2(200f, 100f));
			RectTransform rtChild = rtNew("Child", new Vector2(50f, 20f), rtParent);
			rtChild.anchoredPosition = new Vector2(10f, 5f);
			Vector3[] arBefore = arCorners(rtChild);
			Assert.True(rtParent.bContainsFully(rtChild));
			Assert.False(rtChild.bContainsFully(rtParent));
			// Starting from the largest min and smallest max lets the four corners alone set the
			// bounds: centered at the origin, 200 by 100.
			Bounds bounds = rtParent.ToWorldBounds(Vector3.one * float.MaxValue, Vector3.one * float.MinValue);
			Assert.Equal((Vector3.zero, new Vector3(200f, 100f, 0f)), (bounds.center, bounds.size));

			// Left edge -15 of -100..100 gives 0.425; right 35 gives 0.675; bottom -5 and top 15 of -50..50.
			rtChild.SetAnchorsToCurrentSize();
			Assert.Equal((new Vector2(0.425f, 0.45f), new Vector2(0.675f, 0.65f)), (rtChild.anchorMin, rtChild.anchorMax));
			// Zero offsets mean the anchors alone now set the rect, and the world corners stay
			// where they were.
			Assert.Equal((Vector2.zero, Vector2.zero), (rtChild.offsetMin, rtChild.offsetMax));
			TestHost.AssertNear(arBefore, arCorners(rtChild));

			rtChild.ResetAnchorsAndStretch();
			Assert.Equal((Vector2.zero, Vector2.one), (rtChild.anchorMin, rtChild.anchorMax));
			// Full-stretch anchors make the child cover the parent exactly.
			TestHost.AssertNear(arCorners(rtParent), arCorners(rtChild));

			RectTransform rtWide = rtNew("Wide", new Vector2(500f, 20f), rtParent);
			// Wide is 500 wide, so it sticks out of its 200-wide parent, and the parent has no
			// parent. Each call logs one error.
			string strLog = TestHost.strCaptureLog(() => { rtWide.SetAnchorsToCurrentSize(); rtParent.SetAnchorsToCurrentSize(); });
			Assert.Equal(2, strLog.Split("Error: RectTransform").Length - 1);
			Assert.Contains("Wide does not have a parent or its parent does not completely contain it!", strLog);
			Object.DestroyImmediate(rtParent.gameObject);

			// Anchors and pivot in the lower left corner: the rect keeps its place on screen.
			RectTransform rtScreen = rtNew("Screen", new Vector2(400f, 300f));
			RectTransform rtCorner = rtNew("Corner", new Vector2(80f, 30f), rtScreen);
			(rtCorner.anchorMin, rtCorner.anchorMax, rtCorner.pivot, rtCorner.anchoredPosition) = (Vector2.zero, Vector2.zero, Vector2.zero, new Vector2(20f, 10f));
			arBefore = arCorners(rtCorner);
			rtCorner.SetAnchorsToCurrentSize();
			// At (20, 10), 80 by 30 in 400 by 300 with a lower-left pivot, anchorMin is (20/400,
			// 10/300) and anchorMax is (100/400, 40/300).
			TestHost.AssertNear(new Vector3(0.05f, 10f / 300f, 0.25f), new Vector3(rtCorner.anchorMin.x, rtCorner.anchorMin.y, rtCorner.anchorMax.x));
			Assert.Equal(40f / 300f, rtCorner.anchorMax.y, 1E-4f);
			TestHost.AssertNear(arBefore, arCorners(rtCorner));
			Object.DestroyImmediate(rtScreen.gameObject);
		}

		[Fact]
		public void RelativePosition_ThroughOverlayOrCamera_AndMousePositionOverScaleFactor()
		{
			RectTransform rtTo = rtNew("To", new Vector2(100f, 100f));
			rtTo.position = new Vector3(100f, 50f, 0f);
			RectTransform rtFrom = rtNew("From", new Vector2(10f, 10f));
			rtFrom.position = new Vector3(130f, 80f, 0f);
			// Without a camera the result is the difference of world positions: (130 - 100, 80 -
			// 50).
			Assert.Equal(new Vector2(30f, 30f), rtFrom.v2GetRelativePositionTo(rtTo));

			Camera camera = new GameObject("Camera").AddComponent<Camera>();
			camera.transform.position = new Vector3(0f, 0f, -10f);
			rtTo.position = new Vector3(1f, 1f, 0f);
			rtFrom.position = new Vector3(3f, 4f, 5f);
			// The ray from the camera through (3, 4, 5) meets the plane z = 0 at (2, 8/3).
			Vector2 v2Relative = rtFrom.v2GetRelativePositionTo(rtTo, camera);
			// Minus the target's (1, 1), that meeting point gives (1, 5/3).
			TestHost.AssertNear(new Vector3(1f, 5f / 3f, 0f), v2Relative);

			Canvas canvas = new GameObject("Canvas").AddComponent<Canvas>();
			canvas.scaleFactor = 2f;
			Input.mousePosition = new Vector3(800f, 600f, 0f);
			rtFrom.SetToMousePosition(canvas);
			// The mouse position (800, 600) divided by the scale factor of 2 gives (400, 300).
			Assert.Equal(new Vector2(400f, 300f), rtFrom.anchoredPosition);
			Object.DestroyImmediate(camera.gameObject);
			Object.DestroyImmediate(canvas.gameObject);
			Object.DestroyImmediate(rtTo.gameObject);
			Object.DestroyImmediate(rtFrom.gameObject);
		}

		[Fact]
		public void ScreenGizmos_DrawAtTheNearPlane_FromScaledPixels_OnlyWithCameraAndCanvas()
		{
			Camera camera = new GameObject("Camera").AddComponent<Camera>();
			Canvas canvas = new GameObject("Canvas").AddComponent<Canvas>();
			canvas.scaleFactor = 2f;
			UnityEngine.Gizmos.drawnLines.Clear();
			UnityEngine.Gizmos.drawnWireSpheres.Clear();
			// With no canvas or no camera nothing is drawn, so both lists stay empty.
			ScreenGizmos.DrawLine(null, camera, Vector3.zero, Vector3.one);
			ScreenGizmos.DrawWireSphere(canvas, null, Vector3.zero, 1f);
			Assert.Empty(UnityEngine.Gizmos.drawnLines);
			Assert.Empty(UnityEngine.Gizmos.drawnWireSpheres);

			// Pixel (480, 270) at scale 2 is the centre of the 1920 x 1080 screen.
			ScreenGizmos.DrawLine(canvas, camera, new Vector3(480f, 270f, 0f), new Vector3(960f, 540f, 7f));
			ScreenGizmos.DrawWireSphere(canvas, camera, new Vector3(480f, 270f, 0f), 0.5f);
			(Vector3 v3Start, Vector3 v3End) = UnityEngine.Gizmos.drawnLines[0];
			// The line starts at world (0, 0, 0.301), just past the near plane. (960, 540) times 2
			// lands on the screen corner (1920, 1080) at the same depth, even though the given z
			// is 7.
			TestHost.AssertNear(new Vector3(0f, 0f, 0.301f), v3Start);
			TestHost.AssertNear(new Vector3(1920f, 1080f, 0.301f), camera.WorldToScreenPoint(v3End));
			// The sphere is centered where the line starts and keeps its radius.
			Assert.Equal((v3Start, 0.5f), UnityEngine.Gizmos.drawnWireSpheres[0]);
			Object.DestroyImmediate(camera.gameObject);
			Object.DestroyImmediate(canvas.gameObject);
		}

		[Fact]
		public void RectAdjustTargetSize_SizesTheTargetOnStart_AndWhenItsOwnRectChanges()
		{
			RectTransform rtTarget = rtNew("Target", new Vector2(10f, 10f));
			GameObject gameObject = new GameObject("Adjuster", typeof(RectTransform));
			RectTransform rtOwn = gameObject.GetComponent<RectTransform>();
			rtOwn.sizeDelta = new Vector2(200f, 50f);
			// The object is inactive while the component is added and its fields are set, so its
			// callbacks run only after setup. Activation alone does not resize the target.
			gameObject.SetActive(false);
			RectAdjustTargetSize adjuster = gameObject.AddComponent<RectAdjustTargetSize>();
			TestHost.SetFields(adjuster, ("m_rectTransform", rtOwn), ("m_rtTarget", rtTarget),
				("m_bXOffset", true), ("m_fOffsetX", -20f), ("m_bMinX", true), ("m_fMinX", 250f), ("m_bYOffset", true), ("m_fOffsetY", 10f));
			gameObject.SetActive(true);
			Assert.Equal(new Vector2(10f, 10f), rtTarget.rect.size);
			PlayerLoop.RunFrame(0.1f);
			// On the first frame the width 200 - 20 = 180 is raised to the minimum of 250, and the
			// height is 50 + 10 = 60.
			Assert.Equal(new Vector2(250f, 60f), rtTarget.rect.size);

			rtOwn.sizeDelta = new Vector2(400f, 100f);
			// A change to the own rect resizes the target without a frame: 400 - 20 = 380 and 100
			// + 10 = 110.
			Assert.Equal(new Vector2(380f, 110f), rtTarget.rect.size);

			// Stretched across a header, the own rect changes with the header, and so does the target.
			RectTransform rtHeader = rtNew("Header", new Vector2(420f, 100f));
			rtOwn.SetParent(rtHeader, false);
			(rtOwn.anchorMin, rtOwn.anchorMax, rtOwn.sizeDelta) = (Vector2.zero, Vector2.one, new Vector2(-20f, 0f));
			rtHeader.sizeDelta = new Vector2(620f, 100f);
			// The header at 620 minus the -20 delta makes the own width 600, so the target gets
			// 580; the height stays 100 + 10.
			Assert.Equal(new Vector2(580f, 110f), rtTarget.rect.size);
			Object.DestroyImmediate(rtHeader.gameObject);
			Object.DestroyImmediate(rtTarget.gameObject);
		}
	}
}
