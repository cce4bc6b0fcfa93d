/*
 * Shakes a UI element's anchored position around its recorded resting point by adding a scaled
 * punch offset. SaveOriginalState records the anchored position, Prepare hands it to the punch
 * through InitPunch, UpdateAnimation adds EvaluatePunch(t) times the offset, and
 * RestoreOriginalState writes the record back. Prepare reads the recorded position, so
 * SaveOriginalState must run first.
 */
using System;
using UnityEngine;

namespace MelreRen
{
    /// <summary>
    /// Handler para generar un "punch" en la posición de un trget que es específicamente de tipo RectTransform, en la propiedad "anchoredPosition".
    /// </summary>
    [Serializable]
    public class UIAnimationPunchAnchorTranslateHandler : UIAnimationHandler
    {
        [SerializeField] Vector3Punch m_punch;

        Vector3 m_originalAnchoredPos;

        public override void SaveOriginalState(UIAnimation animation)
        {
            base.SaveOriginalState(animation);

            RectTransform uiItem = UIMenuHelper.GetRectTransform(animation.Target);

            if (uiItem != null)
            {
                m_originalAnchoredPos = uiItem.anchoredPosition;
            }
        }

        public override void RestoreOriginalState(UIAnimation animation)
        {
            base.RestoreOriginalState(animation);

            RectTransform uiItem = UIMenuHelper.GetRectTransform(animation.Target);

            if (uiItem != null)
            {
                uiItem.anchoredPosition = m_originalAnchoredPos;
            }
        }

        public override void Prepare(UIAnimation animation)
        {
            var uiItem = UIMenuHelper.GetRectTransform(animation.Target);

            if (uiItem != null)
            {
                m_punch.InitPunch(m_originalAnchoredPos);
            }
        }

        public override void UpdateAnimation(UIAnimation animation, float normalizedTime)
        {
            var uiItem = UIMenuHelper.GetRectTransform(animation.Target);

            if (uiItem != null)
            {
                // The offset is added to the saved position, not the current one, so updates do
                // not build on each other; a saved (10,0,0), punch (0,20,0) and factor 0.5 give
                // (10,10,0).
                Vector3 pos = m_originalAnchoredPos + EvaluatePunch(normalizedTime) * m_punch.Punch;
                uiItem.anchoredPosition = pos;
            }
        }

        internal override AnimationTargetProperty GetTargetPropertyId() { return AnimationTargetProperty.POSITION; }
    }
}
