/*
 * Shows a 3D object in a RawImage by rendering it through a pooled UI3DCamera into a temporary
 * RenderTexture. RefreshSetup needs a prefab, a key and a matching PreviewInfo. It takes a camera
 * from UI3DManager, instantiates the prefab under it, and builds the texture from the chosen
 * PreviewInfo. VisibleUpdate then renders every visible update, advancing time for the rotation,
 * or renders once when static. OnDestroy returns the camera to the manager and frees the texture.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering;
using UnityEngine.UI;

namespace MelreRen
{
    [AddComponentMenu("MelreRen/UI/3D/UI3DImage")]
    public class UI3DImage : UIBehaviour
	{
		[SerializeField]
		private UI3DImagePreviewObject m_imagePreviewObject = null;
		[SerializeField]
		private string m_previewInfoKey = null;
		[SerializeField, Min(0)]
		private Vector2Int m_overrideDynamicTextureSize = Vector2Int.zero;
		[SerializeField]
		private bool m_isStatic = false;

		private RawImage m_rawImage;

		public RawImage RawImage => m_rawImage;
		public UI3DImagePreviewObject InstancedObject { get; private set; }
		public RenderTexture InstancedRenderTexture { get; private set; }

		private PreviewInfo m_previewInfo;
		private UI3DCamera m_camera;
		private float m_time;
		private bool m_isDirty = false;

        protected new void Awake()
		{
			base.Awake();
			m_rawImage = GetComponent<RawImage>();
            RefreshSetup();
		}

        /// <summary>
        /// Any missing input or lookup ends the setup silently, leaving any earlier setup in place.
        /// </summary>
        private void RefreshSetup()
        {
            if (m_imagePreviewObject == null) return;
            if (m_previewInfoKey == null) return;
            if (m_imagePreviewObject.PreviewInfos == null || !m_imagePreviewObject.PreviewInfos.TryGetValue(m_previewInfoKey, out var previewInfo))
            {
                return;
            }

            if (UI3DManager.Instance == null) return;
            if (UI3DManager.Instance.CreateUI3DCamera(out var instanced))
            {
                if (InstancedObject != null)
                {
                    // A previous setup's object is returned before it is replaced, so a change of
                    // preview object leaves only one of them.
                    UI3DManager.Instance.ReturnUI3DCamera(InstancedObject.gameObject);
                }
                
                InstancedObject = Instantiate(m_imagePreviewObject, instanced.transform)
                    .GetOrAddComponent<UI3DImagePreviewObject>();
                instanced.InitObject(InstancedObject.gameObject);
                m_camera = instanced;

                m_rawImage.texture = null;
                m_previewInfo = previewInfo;

                if (m_overrideDynamicTextureSize != Vector2Int.zero)
                {
                    // The copy keeps the size override out of the PreviewInfo shared in the
                    // prefab's dictionary.
                    m_previewInfo = m_previewInfo.DeepCopy();

                    m_previewInfo.m_textureSize = m_overrideDynamicTextureSize;
                }

                CreateRenderTexture();
                m_isDirty = true;

                // Resetting time also restarts a static image that has already drawn its single
                // frame.
                m_time = 0;
            }   
        }

        public override void VisibleUpdate()
		{
			base.VisibleUpdate();
			// A negative time marks a static image as already drawn. SetDirty alone does not draw
			// it again; only RefreshSetup sets time back to 0.
			if (m_time < 0.0) return;
			if (m_isStatic && !m_isDirty) return;

            Render();

            if (m_isStatic)
            {
                m_time = -1.0f;
            }
            else
            {
                m_time += Time.deltaTime;
            }

			m_isDirty = false; // 刷新结束改为false
        }

		public void Render()
		{
			var instanced = this.InstancedObject;
            if (instanced != null)
            {
                // Render moves the object again from the PreviewInfo after this.
                instanced.transform.position = m_camera.transform.position;
                instanced.transform.rotation = m_camera.transform.rotation;

                m_camera.Render(instanced.gameObject,
                    this.InstancedRenderTexture, m_previewInfo, m_time);
            }
            
            // Opaque white shows the texture unchanged, undoing the clear color set by OnHidden.
            m_rawImage.color = Color.white;
        }

		public void ChangePreviewObject(UI3DImagePreviewObject imagePreviewObject, string previewInfoKey)
		{
			m_imagePreviewObject = imagePreviewObject;
			m_previewInfoKey = previewInfoKey;
			RefreshSetup();
		}

		public override void OnHidden()
		{
			base.OnHidden();
			if (m_rawImage != null)
			{
				m_rawImage.color = Color.clear;
			}
		}

        private void CreateRenderTexture()
        {
            if (m_previewInfo == null) return;
            // Temporary textures come from a shared pool, so the old one is released before a new
            // one is taken.
            if (InstancedRenderTexture != null)
            {
                RenderTexture.ReleaseTemporary(InstancedRenderTexture);
            }

            // Depth is 24 bits; ARGB32 keeps alpha, and RGB565 has no alpha channel.
            InstancedRenderTexture = RenderTexture.GetTemporary(m_previewInfo.m_textureSize.x, m_previewInfo.m_textureSize.y, 24, m_previewInfo.m_hasAlpha ? RenderTextureFormat.ARGB32 : RenderTextureFormat.RGB565);
			InstancedRenderTexture.name = m_previewInfo.ToString() + InstancedObject.name;
            if (m_previewInfo.m_hasStencil)
            {
				InstancedRenderTexture.stencilFormat = GraphicsFormat.R8_UInt;
		    }
            else
            {
				InstancedRenderTexture.stencilFormat = GraphicsFormat.None;
            }

            m_rawImage.texture = InstancedRenderTexture;
        }

		private void OnDestroy()
		{
			if (InstancedObject != null && UI3DManager.Instance != null)
			{
				UI3DManager.Instance.ReturnUI3DCamera(InstancedObject.gameObject);
			}
			// Runs even when no texture was created, since setup may have stopped early.
			RenderTexture.ReleaseTemporary(InstancedRenderTexture);
		}

		public void SetDirty()
		{
            m_isDirty = true;
        }
    }
}
