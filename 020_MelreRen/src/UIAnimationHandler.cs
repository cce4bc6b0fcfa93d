using System;
using UnityEngine;

namespace MelreRen
{
	/// <summary>
	/// Generic class handling animation, has to be implemented with a specific property type
	/// </summary>
	[Serializable]
	public abstract class UIAnimationHandler
	{
		/// <summary>
		/// SaveOriginalState runs before Prepare, and UpdateAnimation relies on both having run.
		/// </summary>
		public abstract void SaveOriginalState(UIAnimation animation);
		public abstract void RestoreOriginalState(UIAnimation animation);
		public abstract void Prepare(UIAnimation animation);
		public abstract void UpdateAnimation(UIAnimation animation, float normalizedTime);
		internal abstract AnimationTargetProperty GetTargetPropertyId();
		/// <summary>
		/// Together with the property id, this decides whether two animations clash; the default 0
		/// makes all handlers of one property clash.
		/// </summary>
		public virtual int GetTargetSubPropertyId()
		{
			return 0;
		}
	}
}
