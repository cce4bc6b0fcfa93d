using System;
using UnityEngine;

namespace MelreRen
{
    /// <summary>
    /// Handler base para generar un "punch" en la propiedad "color" de un trget. Es de tipo abstracto y se debería usar alguno de sus derivados.
    /// </summary>
    [Serializable]
    public abstract class UIAnimationPunchColorHandler : UIAnimationHandler
    {
        [SerializeField]
        ColorPunch m_punch;

        Color m_originalColor;

        public abstract Color GetColor(UnityEngine.Object target);
        public abstract void SetColor(UnityEngine.Object target, Color color);

        public override void SaveOriginalState(UIAnimation animation)
        {
            base.SaveOriginalState(animation);
            // Every frame is computed from this saved color, so it must be taken before the first
            // update.
            m_originalColor = GetColor(animation.Target);
        }

        public override void RestoreOriginalState(UIAnimation animation)
        {
            base.RestoreOriginalState(animation);
            SetColor(animation.Target, m_originalColor);
        }

        public override void Prepare(UIAnimation animation) { }

        public override void UpdateAnimation(UIAnimation animation, float normalizedTime)
        {
            // Color addition is unclamped per channel, e.g. original alpha 1 plus punch 0.5 at
            // curve 1 gives 1.5; what the target does with it is up to the target.
            Color newColor = m_originalColor + m_punch.Punch * EvaluatePunch(normalizedTime);
            SetColor(animation.Target, newColor);
        }
    }
}
