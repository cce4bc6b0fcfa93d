/*
 * Pulses a UI element's local scale by adding a scaled punch offset to the scale that
 * SaveOriginalState records, and RestoreOriginalState writes that scale back. Prepare does no
 * work, and a target without a RectTransform is left untouched at every step.
 */
using System;
using UnityEngine;

namespace MelreRen
{
    /// <summary>
    /// Handler para generar un "punch" en la escala de un trget que especificamente es de tipo RectTransform (vía su propiedad "localScale").
    /// </summary>
    [Serializable]
    public class UIAnimationPunchScaleHandler : UIAnimationHandler
    {
        [SerializeField] Vector3Punch m_punch;

        /// <summary>
        /// Keeps its previous value if SaveOriginalState finds no RectTransform.
        /// </summary>
        Vector3 m_originalScale;

        public override void SaveOriginalState(UIAnimation animation)
        {
            base.SaveOriginalState(animation);

            RectTransform uiItem = UIMenuHelper.GetRectTransform(animation.Target);

            if (uiItem != null)
            {
                m_originalScale = uiItem.localScale;
            }
        }

        public override void RestoreOriginalState(UIAnimation animation)
        {
            base.RestoreOriginalState(animation);

            RectTransform uiItem = UIMenuHelper.GetRectTransform(animation.Target);

            if (uiItem != null)
            {
                uiItem.localScale = m_originalScale;
            }
        }

        public override void Prepare(UIAnimation animation) { }

        public override void UpdateAnimation(UIAnimation animation, float normalizedTime)
        {
            RectTransform uiItem = UIMenuHelper.GetRectTransform(animation.Target);

            if (uiItem != null)
            {
                // The offset is added, not multiplied: a saved (1,1,1), punch (0.2,0.2,0) and
                // factor 1 give (1.2,1.2,1), and a factor of 0 gives back the saved scale.
                Vector3 scale = m_originalScale + EvaluatePunch(normalizedTime) * m_punch.Punch;
                uiItem.localScale = scale;
            }
        }

        internal override AnimationTargetProperty GetTargetPropertyId() { return AnimationTargetProperty.SCALE; }
    }
}
