/*
 * Fits this RectTransform's offsets to the screen safe area once, at Start, on the axes chosen by
 * m_conformX and m_conformY. Start disables the component when its transform is not a
 * RectTransform. ApplySafeArea then reads the safe area and gives up on NaN edges. It re-reads
 * when the size is zero, then divides the pixel edges by the root canvas scale factor before it
 * writes offsetMin and offsetMax.
 */
using UnityEngine;

namespace MelreRen
{
	[AddComponentMenu("MelreRen/Layout & Alignment/Safe Area")]
	public class SafeArea : MonoBehaviour
	{
		private void Start()
		{
			this.m_panelTransform = (base.transform as RectTransform);
			if (this.m_panelTransform == null)
			{
				base.enabled = false;
				Debug.LogError("[MelreRen.SafeArea:Start] Failed to load Rect Transform for SafeArea on '" + base.name + "', disabling script and destroying self to avoid damage.");
				return;
			}
			this.ApplySafeArea(0);
		}

		private void ApplySafeArea(int retryCount = 0)
		{
			Rect safeArea = Workarounds.GetSafeArea();
			if (float.IsNaN(safeArea.xMin) || float.IsNaN(safeArea.yMin) || float.IsNaN(safeArea.xMax) || float.IsNaN(safeArea.yMax))
			{
				return;
			}
			// Only axes being conformed are checked, so a zero height is ignored when m_conformY
			// is off.
			if ((this.m_conformX && safeArea.width <= 0f) || (this.m_conformY && safeArea.height <= 0f))
			{
				if (retryCount >= 3)
				{
					return;
				}
				Debug.LogWarning("[MelreRen.SafeArea:ApplySafeArea] Invalid width or height returned by Screen.safeArea (" + safeArea.width.ToString() + ", " + safeArea.height.ToString() + "), retrying.");
				// The retry runs at once in the same frame, so with the limit of 3 the safe area
				// is read at most four times.
				this.ApplySafeArea(retryCount + 1);
				return;
			}
			Canvas canvas = base.GetComponentInParent<Canvas>();
			// Without a parent Canvas the pixel values are used unscaled.
			float scaleFactor = (canvas != null) ? canvas.rootCanvas.scaleFactor : 1f;
			if (this.m_conformX)
			{
				// Offsets are screen pixels over the canvas's scale factor, e.g. on a 1080 wide screen
				// a safe area of 40..1040 gives left 40 and right -40, or 20 and -20 at scale 2.
				this.m_panelTransform.offsetMin = new Vector2(safeArea.xMin / scaleFactor, this.m_panelTransform.offsetMin.y);
				this.m_panelTransform.offsetMax = new Vector2((safeArea.xMax - (float)Screen.width) / scaleFactor, this.m_panelTransform.offsetMax.y);
			}
			if (this.m_conformY)
			{
				this.m_panelTransform.offsetMin = new Vector2(this.m_panelTransform.offsetMin.x, safeArea.yMin / scaleFactor);
				// The top offset is yMax minus the screen height, so it is zero or negative and
				// pulls the top edge down.
				this.m_panelTransform.offsetMax = new Vector2(this.m_panelTransform.offsetMax.x, (safeArea.yMax - (float)Screen.height) / scaleFactor);
			}
			Debug.LogWarning(string.Concat(new string[]
			{
				"[MelreRen.SafeArea:ApplySafeArea] Resizing safe area on '",
				base.name,
				"' to (",
				this.m_panelTransform.offsetMin.x.ToString(),
				", ",
				this.m_panelTransform.offsetMin.y.ToString(),
				", ",
				this.m_panelTransform.rect.width.ToString(),
				", ",
				this.m_panelTransform.rect.height.ToString(),
				")"
			}));
		}

		private RectTransform m_panelTransform;

		[SerializeField]
		private bool m_conformX = true;

		[SerializeField]
		private bool m_conformY = true;
	}
}
