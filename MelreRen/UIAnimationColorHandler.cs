/*
 * Interpolates a color between two endpoints resolved against a base color, and leaves reading and
 * writing the color to subclasses through GetColor and SetColor. SaveOriginalState records the
 * color through GetColor, RestoreOriginalState writes it back, and each UpdateAnimation call
 * resolves both endpoints again before blending.
 */
using System;
using UnityEngine;

namespace MelreRen
{
    /// <summary>
    /// Handler base para animar la propiedad "color" de un objetivo. Es de tipo abstracto y se debería usar alguno de sus derivados.
    /// </summary>
    [Serializable]
    public abstract class UIAnimationColorHandler : UIAnimationHandler
    {
        [SerializeField] ColorRelative m_from;
        [SerializeField] ColorRelative m_to;

        Color m_originalColor;

        public abstract Color GetColor(UnityEngine.Object target);
        public abstract void SetColor(UnityEngine.Object target, Color color);

        public override void SaveOriginalState(UIAnimation animation)
        {
            base.SaveOriginalState(animation);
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
            Color oldColor = m_originalColor;

            // With UseCurrent, the base is the target's color at this call, which includes the
            // color the previous update wrote; otherwise the base is the saved color.
            if (m_from.UseCurrent)
            {
                oldColor = GetColor(animation.Target);
            }

            m_from.Prepare(oldColor);
            m_to.Prepare(oldColor);

            SetColor(animation.Target, Color.Lerp(m_from.Value, m_to.Value, normalizedTime));
        }
    }
}
