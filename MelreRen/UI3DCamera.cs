/*
 * Renders one preview object into a RenderTexture from a spot far from the scene, placing the
 * object and the light from a PreviewInfo. Awake moves the rig to a fixed world point and caches
 * the child Camera, which Render needs. InitObject moves an object under the rig and onto the
 * visible layer. Render points the camera at the given texture, then places the object and sets
 * the light. The static helpers take either a PreviewInfo or its separate values.
 */
using UnityEngine;

namespace MelreRen
{
	[AddComponentMenu("MelreRen/UI/3D/UI3DCamera")]
	[ExecutionOrder(-9000)]
	public class UI3DCamera : MonoBehaviour
	{
		public static readonly int INVISIBLE_LAYER = 1;
		public static readonly int VISIBLE_LAYER = 2;

		public static readonly Vector3 CAMERA_WORLD_POSITION = new Vector3(0, 10000, 0);
		public static readonly Vector3 OBJECT_WORLD_POSITION = new Vector3(333, 6666, -999);

        public static readonly Vector3 OBJECT_WORLD_POSITION_PREVIEW = new Vector3(0, 177, 0);
        public static readonly Vector3 CAMERA_WORLD_POSITION_PREVIEW = new Vector3(-444, 177, -555);

        private Camera m_camera;
		[SerializeField]
		private Light m_light = null;

		private void Awake()
		{
			if (Application.isPlaying)
			{
                // In play mode the offset is added to the position set in the prefab; in edit mode
                // the position is replaced, so both object and rig use the preview positions.
                transform.position += CAMERA_WORLD_POSITION;
            }
			else
			{
                transform.position = CAMERA_WORLD_POSITION_PREVIEW;
            }

			// Inactive children are included; if no Camera is found, Render fails on its first
			// line.
			m_camera = GetComponentInChildren<Camera>(true);
		}

		public void InitObject(GameObject go)
		{
			// Reparenting and relayering run later through CoroutineHelper, with 2 passed as the
			// delay, not at once.
			CoroutineHelper.Start(
				CoroutineHelper.DelayedFrame(gameObject, delegate
				{
					go.SetParent(gameObject);
					go.layer = VISIBLE_LAYER;
					SetLayerRecursively(go.transform, VISIBLE_LAYER);
				}, 2));
        }

		public void Render(GameObject obj, RenderTexture renderTexture, PreviewInfo previewInfo, float time)
		{
			m_camera.targetTexture = renderTexture;
			m_camera.backgroundColor = previewInfo.m_backgroundColor;

            PlaceObjectForRender(obj.transform, previewInfo, !Application.isPlaying, time);
			ApplyLightForRendering(m_light, previewInfo);
		}

		internal static void SetLayerRecursively(Transform target, int newLayer)
		{
			target.gameObject.layer = newLayer;
			foreach (Transform item in target)
			{
				SetLayerRecursively(item, newLayer);
			}
		}

        internal static void PlaceObjectForRender(
            Transform target, PreviewInfo previewInfo, 
            bool isEditorPreview, float time)
        {
            PlaceObjectForRender(
                target, previewInfo.m_position,
                previewInfo.m_startRotation, previewInfo.m_rotationAxis,
                previewInfo.m_rotateAroundPoint, previewInfo.m_rotationSpace,
                previewInfo.m_rotationSpeed,
                isEditorPreview, time);
        }

        internal static void PlaceObjectForRender(
            Transform target, 
            Vector3 position,
            Vector3 startRotation, Vector3 rotationAxis,
            Vector3 rotateOrbit, Space rotationSpace, float rotationSpeed, 
            bool isEditorPreview, float time)
		{
            if (isEditorPreview)
            {
                target.position = OBJECT_WORLD_POSITION_PREVIEW;
            }
            else
            {
                target.position = OBJECT_WORLD_POSITION;
            }
            // The PreviewInfo position is an offset from the fixed base point: the default (0, 0,
            // 500) in play mode gives (333, 6666, -499).
            target.position += position;
            target.eulerAngles = startRotation;
            // The turn angle in degrees is speed times elapsed time, around the object's position
            // plus rotateOrbit, so speed 30 at time 2 turns 60 degrees. With Space.Self the axis
            // is first rotated by startRotation.
            target.RotateAround(target.position + rotateOrbit, rotationSpace == Space.Self ? target.rotation * rotationAxis.normalized : rotationAxis.normalized, rotationSpeed * time);
        }

        internal static void ApplyLightForRendering(Light targetLight, PreviewInfo previewInfo)
		{
			ApplyLightForRendering(targetLight, previewInfo.m_lightAngle, previewInfo.m_lightColor, previewInfo.m_lightIntensity);
		}

		internal static void ApplyLightForRendering(Light targetLight, Vector3 euler, Color color, float intensity)
		{
			// Local angles, so the light's direction is relative to its parent in the rig.
			targetLight.transform.localEulerAngles = euler;
			targetLight.color = color;
			targetLight.intensity = intensity;
		}
	}
}
