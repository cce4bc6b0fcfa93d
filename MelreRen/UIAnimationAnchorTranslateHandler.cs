/*
 * Moves a UI element's anchored position in a straight line between two configured points, each
 * resolved relative to the position recorded before the animation. SaveOriginalState records the
 * anchored position, Prepare resolves both endpoints against it, UpdateAnimation interpolates
 * between them, and RestoreOriginalState writes the record back. Prepare reads the recorded
 * position, so SaveOriginalState must run first; otherwise both endpoints resolve against a zero
 * vector.
 */
using System;
using UnityEngine;

namespace MelreRen
{
    /// <summary>
    /// Handler para animar la posición de un objetivo de tipo RectTransform, especificamente en las propiedades "anchoredPosition".
    /// </summary>
    [Serializable]
    public class UIAnimationAnchorTranslateHandler : UIAnimationHandler
    {
        [SerializeField] Vector3Relative m_from;
        [SerializeField] Vector3Relative m_to;

        /// <summary>
        /// Holds the last saved position; it keeps its old value when SaveOriginalState finds no
        /// RectTransform.
        /// </summary>
        Vector3 m_originalAnchoredPosition;

        public override void SaveOriginalState(UIAnimation animation)
        {
            base.SaveOriginalState(animation);

            RectTransform uiItem = UIMenuHelper.GetRectTransform(animation.Target);

            if (uiItem != null)
            {
                m_originalAnchoredPosition = uiItem.anchoredPosition;
            }
        }

        public override void RestoreOriginalState(UIAnimation animation)
        {
            base.RestoreOriginalState(animation);

            RectTransform uiItem = UIMenuHelper.GetRectTransform(animation.Target);

            if (uiItem != null)
            {
                uiItem.anchoredPosition = m_originalAnchoredPosition;
            }
        }

        public override void Prepare(UIAnimation animation)
        {
            RectTransform uiItem = UIMenuHelper.GetRectTransform(animation.Target);

            if (uiItem != null)
            {
                m_from.Prepare(m_originalAnchoredPosition);
                m_to.Prepare(m_originalAnchoredPosition);
            }
        }

        public override void UpdateAnimation(UIAnimation animation, float normalizedTime)
        {
            RectTransform uiItem = UIMenuHelper.GetRectTransform(animation.Target);

            if (uiItem != null)
            {
                // Vector3.Lerp clamps the time to 0..1; from (0,0,0) to (100,50,0) at 0.25 gives
                // (25,12.5,0).
                Vector3 pos = Vector3.Lerp(m_from.Value, m_to.Value, normalizedTime);
                // Assigning to the Vector2 anchoredPosition drops the z component.
                uiItem.anchoredPosition = pos;
            }
        }

        internal override AnimationTargetProperty GetTargetPropertyId() { return AnimationTargetProperty.POSITION; }
    }
}
