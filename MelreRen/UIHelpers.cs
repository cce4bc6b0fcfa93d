using System;
using UnityEngine;

namespace MelreRen
{
	public static class UIHelpers
	{
		// How far the top of reference lies below the top of rect's parent, in the parent's units.
		public static float GetRectReferenceDistanceFromToParentRect(RectTransform reference, RectTransform rect)
		{
			RectTransform parent = (RectTransform)rect.parent;
			return parent.rect.yMax - parent.InverseTransformPoint(GetWorldTop(reference)).y;
		}

		// Moves content vertically so the top of reference is level with the top of rect.
		public static void MoveToSideRectTop(this RectTransform rect, RectTransform content, RectTransform reference)
		{
			if (reference == null) return;
			content.position += new Vector3(0, GetWorldTop(rect).y - GetWorldTop(reference).y, 0);
		}

		private static Vector3 GetWorldTop(RectTransform rect)
		{
			return rect.TransformPoint(new Vector3(0, rect.rect.yMax, 0));
		}

		// Runs the action after the given seconds, on CoroutineHelper's runner.
		public static void ScheduleCall(this object owner, float seconds, Action action)
		{
			UpdateManager.AddInvoke(CoroutineHelper.Runner, action, seconds);
		}
	}
}
