/*
 * Runs a repeating shine on a set of UI graphics by giving them one shared material of a shine
 * shader and animating its glow and bar float properties. Init has to run first: it builds the
 * material and sets Initialized, and Update does nothing until then. Update is a timed state
 * machine that goes IDLE, GLOW, BETWEEN_GLOW_BAR, BAR and back to IDLE, and each change of step
 * resets m_time to 0. Shine starts a cycle and Reset stops it; both zero the two properties on
 * every graphic.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MelreRen
{
	[Serializable]
	public class ShineEffectHandler
	{
		public bool Initialized { get; private set; }

		public void Init()
		{
			if (this.m_elementsToShine == null || this.m_elementsToShine.Length == 0)
			{
				return;
			}
			// One material of the shine shader for all graphics.
			this.m_material = new Material(ShineEffectHandler.s_shader);
			foreach (Graphic graphic in this.m_elementsToShine)
			{
				if (!(graphic == null))
				{
					// Every non-null graphic gets the same material, so the single write in
					// SetPercent reaches all of them.
					graphic.material = this.m_material;
				}
			}
			this.Initialized = true;
		}

		public void Shine()
		{
			// Restarts at the glow with both properties at 0, whatever step was running.
			this.m_step = ShineEffectHandler.ShineStep.GLOW;
			this.m_time = 0f;
			if (this.m_elementsToShine == null || this.m_elementsToShine.Length == 0)
			{
				return;
			}
			for (int i = 0; i < this.m_elementsToShine.Length; i++)
			{
				Graphic graphic = this.m_elementsToShine[i];
				if (!(graphic == null))
				{
					graphic.material.SetFloat(ShineEffectHandler.ShineBarPercent, 0f);
					graphic.material.SetFloat(ShineEffectHandler.GlowPercent, 0f);
				}
			}
		}

		public void Reset()
		{
			this.m_step = ShineEffectHandler.ShineStep.IDLE;
			this.m_time = 0f;
			if (this.m_elementsToShine == null || this.m_elementsToShine.Length == 0)
			{
				return;
			}
			for (int i = 0; i < this.m_elementsToShine.Length; i++)
			{
				Graphic graphic = this.m_elementsToShine[i];
				if (!(graphic == null))
				{
					graphic.material.SetFloat(ShineEffectHandler.ShineBarPercent, 0f);
					graphic.material.SetFloat(ShineEffectHandler.GlowPercent, 0f);
				}
			}
		}

		/// <summary>
		/// Advances the shine: the glow rises at m_glowSpeed per second, a pause, the bar crosses at
		/// m_barSpeed, then IDLE waits m_delayBetweenLoop before the next shine.
		/// </summary>
		public void Update(float deltaTime)
		{
			if (!this.Initialized)
			{
				return;
			}
			this.m_time += deltaTime;
			switch (this.m_step)
			{
			case ShineEffectHandler.ShineStep.IDLE:
				// The step starts as IDLE with time 0, so the first shine also waits
				// m_delayBetweenLoop.
				if (this.m_time >= this.m_delayBetweenLoop)
				{
					this.Shine();
				}
				break;
			case ShineEffectHandler.ShineStep.GLOW:
				// Percent is elapsed time times speed, e.g. an m_glowSpeed of 2 reaches 1 after
				// 0.5 seconds.
				this.SetPercent(ShineEffectHandler.GlowPercent, this.m_time * this.m_glowSpeed, ShineEffectHandler.ShineStep.BETWEEN_GLOW_BAR);
				break;
			case ShineEffectHandler.ShineStep.BETWEEN_GLOW_BAR:
				if (this.m_time >= this.m_delayBetweenShineAndBar)
				{
					this.m_step = ShineEffectHandler.ShineStep.BAR;
					this.m_time = 0f;
				}
				break;
			case ShineEffectHandler.ShineStep.BAR:
				this.SetPercent(ShineEffectHandler.ShineBarPercent, this.m_time * this.m_barSpeed, ShineEffectHandler.ShineStep.IDLE);
				break;
			}
		}

		/// <summary>
		/// Writes the shader value, and moves to the next step once it reaches 1.
		/// </summary>
		private void SetPercent(int propertyId, float percent, ShineEffectHandler.ShineStep nextStep)
		{
			this.m_material.SetFloat(propertyId, Mathf.Min(percent, 1f));
			// Time past 1 is dropped: the next step starts at 0 and the written value stays
			// clamped at 1.
			if (percent >= 1f)
			{
				this.m_step = nextStep;
				this.m_time = 0f;
			}
		}

		static ShineEffectHandler()
		{
			// The shader and both property IDs are looked up once for the type, when it is first
			// used.
			if (ShineEffectHandler.s_shader == null)
			{
				ShineEffectHandler.s_shader = Shader.Find("Norririx/UI/ShineShader");
			}
			if (ShineEffectHandler.ShineBarPercent == 0)
			{
				ShineEffectHandler.ShineBarPercent = Shader.PropertyToID("_ShineBarPercent");
			}
			if (ShineEffectHandler.GlowPercent == 0)
			{
				ShineEffectHandler.GlowPercent = Shader.PropertyToID("_GlowPercent");
			}
		}

		private static Shader s_shader;

		private static readonly int ShineBarPercent;

		private static readonly int GlowPercent;

		[SerializeField]
		private float m_barSpeed;

		[SerializeField]
		private float m_glowSpeed;

		[SerializeField]
		private float m_delayBetweenShineAndBar;

		[SerializeField]
		private float m_delayBetweenLoop;

		[SerializeField]
		private Graphic[] m_elementsToShine;

		private ShineEffectHandler.ShineStep m_step;

		private float m_time;

		private Material m_material;

		private Material[] m_originalMaterials;

		private enum ShineStep
		{
			IDLE,
			GLOW,
			BETWEEN_GLOW_BAR,
			BAR
		}
	}
}
