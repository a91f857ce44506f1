/*
 * Resizes a target RectTransform to this object's own rect size plus a per-axis offset, optionally
 * raised to a minimum. It runs on Start and whenever this rect's dimensions change, in edit mode
 * too. An axis whose offset flag is off keeps the target's current size.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
[ExecuteInEditMode]
public class RectAdjustTargetSize : MonoBehaviour
{
	[SerializeField]
	private RectTransform m_rectTransform;

	[SerializeField]
	private RectTransform m_rtTarget;

	[SerializeField]
	private bool m_bXOffset;

	[SerializeField]
	private float m_fOffsetX;

	[SerializeField]
	private bool m_bMinX;

	[SerializeField]
	private float m_fMinX;

	[SerializeField]
	private bool m_bYOffset;

	[SerializeField]
	private float m_fOffsetY;

	[SerializeField]
	private bool m_bMinY;

	[SerializeField]
	private float m_fMinY;

	public RectTransform transRectTarget => m_rtTarget;

	private void Start()
	{
		ResizeRect();
	}

	private void OnRectTransformDimensionsChange()
	{
		ResizeRect();
	}

	private void ResizeRect()
	{
		// A target equal to this rect would grow by the offset on every dimension change it causes
		// itself.
		if (m_rtTarget != null && m_rtTarget != m_rectTransform)
		{
			Vector2 v2OwnSize = m_rectTransform.rect.size;
			Vector2 v2TargetSize = m_rtTarget.rect.size;
			if (m_bXOffset)
			{
				float fWidth = v2OwnSize.x + m_fOffsetX;
				// For example, an own width of 200, an offset of 20 and a minimum of 300 give
				// max(300, 220) = 300. Without the minimum flag the width is 220.
				v2TargetSize.x = (m_bMinX ? Mathf.Max(m_fMinX, fWidth) : fWidth);
			}
			if (m_bYOffset)
			{
				float fHeight = v2OwnSize.y + m_fOffsetY;
				v2TargetSize.y = (m_bMinY ? Mathf.Max(m_fMinY, fHeight) : fHeight);
			}
			// Both axes are set each time, so an unflagged axis is written back with its current
			// size.
			m_rtTarget.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, v2TargetSize.x);
			m_rtTarget.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, v2TargetSize.y);
		}
	}
}
