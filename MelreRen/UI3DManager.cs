using System.Collections.Generic;
using UnityEngine;

namespace MelreRen
{
	/// <summary>
	/// Pool of UI3DCamera instances for UI3DImage. The prefab is m_cameraPrefab, else the shop's
	/// Icon3DRendererPrefab. A returned camera is deactivated and handed out again later.
	/// </summary>
	[AddComponentMenu("MelreRen/UI/3D/UI3DManager")]
	public class UI3DManager : MonoBehaviour
	{
		public static UI3DManager Instance { get; private set; }

		[SerializeField]
		private UI3DCamera m_cameraPrefab;

		private readonly Stack<UI3DCamera> m_pool = new Stack<UI3DCamera>();

		private void Awake()
		{
			Instance = this;
		}

		public bool CreateUI3DCamera(out UI3DCamera camera)
		{
			camera = m_pool.Count > 0 ? m_pool.Pop() : null;
			if (camera == null)
			{
				UI3DCamera prefab = m_cameraPrefab != null ? m_cameraPrefab
					: MelreRenController.Instance != null ? MelreRenController.Instance.ShopSettings.Icon3DRendererPrefab : null;
				if (prefab == null) return false;
				camera = Instantiate(prefab, transform);
			}
			camera.gameObject.SetActive(true);
			return true;
		}

		/// <summary>
		/// Takes the preview object placed under a camera: the object is destroyed and its camera
		/// goes back to the pool.
		/// </summary>
		public void ReturnUI3DCamera(GameObject previewObject)
		{
			UI3DCamera camera = previewObject.GetComponentInParent<UI3DCamera>();
			Destroy(previewObject);
			camera.gameObject.SetActive(false);
			m_pool.Push(camera);
		}
	}
}
