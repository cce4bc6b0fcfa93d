/*
 * Hosts a ShineEffectHandler on a UI object: Awake builds its material, each VisibleUpdate
 * advances it by the frame's delta time, and enabling or disabling the component returns it to
 * idle with both shine values at 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace MelreRen
{
	[AddComponentMenu("MelreRen/UI/UI Shine Effect")]
	public class UIShineEffect : UIBehaviour
	{
		protected void Awake()
		{
			this.m_shineHandler.Init();
		}

		public override void VisibleUpdate()
		{
			if (this.m_shineHandler == null)
			{
				return;
			}
			this.m_shineHandler.Update(Time.deltaTime);
		}

		protected override void OnEnable()
		{
			if (this.m_shineHandler == null)
			{
				return;
			}
			this.m_shineHandler.Reset();
		}

		protected override void OnDisable()
		{
			if (this.m_shineHandler == null)
			{
				return;
			}
			this.m_shineHandler.Reset();
		}

		public UIShineEffect()
		{
		}

		[SerializeField]
		private ShineEffectHandler m_shineHandler;
	}
}
