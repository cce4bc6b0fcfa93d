using UnityEngine;

namespace MelreRen
{
	[System.Serializable]
    public class PreviewInfo : ISerializationCallbackReceiver
	{
		[SerializeField, HideInInspector]
		private bool m_serialized = false;

		public Vector3 m_position;
		public Vector3 m_startRotation;
		public Vector3 m_rotationAxis;
		public float m_rotationSpeed;
		public Space m_rotationSpace;
        public Vector3 m_rotateAroundPoint;

		public Vector3 m_lightAngle;
		public Color m_lightColor;
		public float m_lightIntensity;

		public Vector2Int m_textureSize;
		public Color m_backgroundColor;
        public bool m_hasAlpha;
        public bool m_hasStencil;

		public string m_animationName;
		[Range(0, 1)]
		public float m_animationNormalizedTime;

		public Texture m_bakedTexture;

		public void SetDefaults()
		{
			// By default the model sits 500 units along z from the object anchor and has speed 0,
			// so it does not spin.
			this.m_position = new Vector3(0, 0, 500);
			this.m_startRotation = Vector3.zero;
			this.m_rotationAxis = new Vector3(0, 1, 0);
            this.m_rotationSpeed = 0;
            this.m_rotationSpace = Space.Self;
            this.m_rotateAroundPoint = new Vector3(0, 0, 0);

            this.m_lightAngle = new Vector3(55, -145, 0);
			// Multiplying scales alpha too, which gives (0.7, 0.7, 0.7, 0.7).
			this.m_lightColor = Color.white * 0.7f;
			this.m_lightIntensity = 1;

			this.m_textureSize = new Vector2Int(512, 512);
			this.m_backgroundColor = new Color(0, 0, 0, 0);
            this.m_hasAlpha = false;
            this.m_hasStencil = true;
            this.m_animationName = string.Empty;
		}

		/// <summary>
		/// Every field is a value, a string or a shared asset, so a memberwise copy is a full copy.
		/// </summary>
		public PreviewInfo DeepCopy() => (PreviewInfo)MemberwiseClone();

		public void OnBeforeSerialize()
		{
			m_serialized = true;
		}

		public void OnAfterDeserialize()
		{
			// An entry never serialized before is a new one: it starts from the defaults.
			if (!m_serialized) SetDefaults();
		}
	}
}
