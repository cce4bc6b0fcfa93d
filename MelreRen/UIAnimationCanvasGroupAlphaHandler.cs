/*
 * Fades a CanvasGroup by interpolating its alpha between two fixed values; SaveOriginalState
 * records the alpha, and RestoreOriginalState writes it back. For a target that is not a
 * CanvasGroup, every step does nothing, since the `as` cast yields null.
 */
using System;
using UnityEngine;

namespace MelreRen
{
    /// <summary>
    /// Handler para animar la transparencia de un objetivo de tipo CanvasGroup vía su propiedad "alpha".
    /// </summary>
    [Serializable]
    public class UIAnimationCanvasGroupAlphaHandler : UIAnimationHandler
    {
        /// <summary>
        /// These are absolute alpha values; nothing resolves them against the saved alpha, so
        /// Prepare has no work to do.
        /// </summary>
        [SerializeField] float m_from;
        [SerializeField] float m_to;

        float m_originalAlpha;

        public override void SaveOriginalState(UIAnimation animation)
        {
            base.SaveOriginalState(animation);

            CanvasGroup canvasGroup = animation.Target as CanvasGroup;

            if (canvasGroup != null)
            {
                m_originalAlpha = canvasGroup.alpha;
            }
        }

        public override void RestoreOriginalState(UIAnimation animation)
        {
            base.RestoreOriginalState(animation);

            CanvasGroup canvasGroup = animation.Target as CanvasGroup;

            if (canvasGroup != null)
            {
                canvasGroup.alpha = m_originalAlpha;
            }
        }

        public override void Prepare(UIAnimation animation) { }
        public override void UpdateAnimation(UIAnimation animation, float normalizedTime)
        {
            CanvasGroup canvasGroup = animation.Target as CanvasGroup;

            if (canvasGroup != null)
            {
                // Mathf.Lerp clamps the time to 0..1; from 0 to 1 at 0.5 gives 0.5.
                float alpha = Mathf.Lerp(m_from, m_to, normalizedTime);
                canvasGroup.alpha = alpha;
            }
        }

        internal override AnimationTargetProperty GetTargetPropertyId() { return AnimationTargetProperty.CANVAS_GROUP_ALPHA; }
    }
}
