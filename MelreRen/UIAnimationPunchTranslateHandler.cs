/*
 * Shakes a UI element's local position, not its anchored position, by adding a scaled punch offset
 * to the position that SaveOriginalState records, and RestoreOriginalState writes that position
 * back. Prepare does no work, and a target without a RectTransform is left untouched.
 */
using System;
using UnityEngine;

namespace MelreRen
{
    /// <summary>
    /// Handler para generar un "punch" en la posición de un trget que especificamente es de tipo RectTransform (vía su propiedad "localPosition").
    /// </summary>
    [Serializable]
    public class UIAnimationPunchTranslateHandler : UIAnimationHandler
    {
        [SerializeField] Vector3Punch m_punch;

        Vector3 m_originalLocalPos;

        public override void SaveOriginalState(UIAnimation animation)
        {
            base.SaveOriginalState(animation);

            RectTransform uiItem = UIMenuHelper.GetRectTransform(animation.Target);

            if (uiItem != null)
            {
                m_originalLocalPos = uiItem.localPosition;
            }
        }

        public override void RestoreOriginalState(UIAnimation animation)
        {
            base.RestoreOriginalState(animation);

            RectTransform uiItem = UIMenuHelper.GetRectTransform(animation.Target);

            if (uiItem != null)
            {
                uiItem.localPosition = m_originalLocalPos;
            }
        }

        public override void Prepare(UIAnimation animation) { }

        public override void UpdateAnimation(UIAnimation animation, float normalizedTime)
        {
            RectTransform uiItem = UIMenuHelper.GetRectTransform(animation.Target);

            if (uiItem != null)
            {
                // Each call adds to the saved position, so updates do not build on each other; a
                // saved (5,5,0), punch (10,0,0) and factor 0.5 give (10,5,0).
                Vector3 pos = m_originalLocalPos + EvaluatePunch(normalizedTime) * m_punch.Punch;
                uiItem.localPosition = pos;
            }
        }

        /// <summary>
        /// Reports POSITION, the same id as both anchored-position handlers, although this handler
        /// writes localPosition.
        /// </summary>
        internal override AnimationTargetProperty GetTargetPropertyId() { return AnimationTargetProperty.POSITION; }
    }
}
