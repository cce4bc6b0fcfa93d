using UnityEngine;
using UnityEngine.UI;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace MelreRen
{
	internal enum AnimationTargetProperty
	{
		SCALE,
		POSITION,
		ROTATION,
		GRAPHIC_COLOR,
		MATERIAL_PROPERTY,
		CANVAS_GROUP_ALPHA
	}
}
