/*
 * Destroys its own GameObject once play starts, so it exists only in edit mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace MelreRen
{
	[AddComponentMenu("MelreRen/UI/3D/DestroyCamera"), ExecuteAlways]
	internal class DestroyCamera : MonoBehaviour
	{
		private void Start()
		{
            if (Application.isPlaying)
			{
				Destroy(gameObject);
			}
        }
	}
}
