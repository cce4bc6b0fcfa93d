/*
 * Holds PreviewInfo entries keyed by string, which UI3DImage looks up with its own key.
 */
using UnityEngine;

namespace MelreRen
{
    [AddComponentMenu("MelreRen/UI/3D/UI3DImagePreviewObject")]
    public class UI3DImagePreviewObject : MonoBehaviour
	{
		public StringPreviewInfoDictionary PreviewInfos => m_previewInfos;

		[SerializeField]
		private StringPreviewInfoDictionary m_previewInfos;
    }
}
