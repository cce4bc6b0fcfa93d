/*
 * Shakes a UI element's local rotation by adding a scaled punch offset, per axis, to the Euler
 * angles that SaveOriginalState records; RestoreOriginalState writes those angles back. Prepare
 * does no work, so the offset is used as configured, and a target without a RectTransform is left
 * untouched.
 */
using System;
using UnityEngine;

namespace MelreRen
{
    /// <summary>
    /// Handler para generar un "punch" en la rotación de un trget que especificamente es de tipo RectTransform (vía su propiedad "localRotation").
    /// </summary>
    [Serializable]
    public class UIAnimationPunchRotationHandler : UIAnimationHandler
    {
        [SerializeField] Vector3Punch m_punch;

        /// <summary>
        /// It is read from localEulerAngles, so the values come back in Unity's 0..360 range.
        /// </summary>
        Vector3 m_originalLocalEuler;

        public override void SaveOriginalState(UIAnimation animation)
        {
            base.SaveOriginalState(animation);

            RectTransform uiItem = UIMenuHelper.GetRectTransform(animation.Target);

            if (uiItem != null)
            {
                m_originalLocalEuler = uiItem.localEulerAngles;
            }
        }

        public override void RestoreOriginalState(UIAnimation animation)
        {
            base.RestoreOriginalState(animation);

            RectTransform uiItem = UIMenuHelper.GetRectTransform(animation.Target);

            if (uiItem != null)
            {
                uiItem.localEulerAngles = m_originalLocalEuler;
            }
        }
        public override void Prepare(UIAnimation animation) { }
        public override void UpdateAnimation(UIAnimation animation, float normalizedTime)
        {
            RectTransform uiItem = UIMenuHelper.GetRectTransform(animation.Target);

            if (uiItem != null)
            {
                // Each axis is offset from the saved angle; a saved (0,0,90), punch (0,0,30) and
                // factor 0.5 give (0,0,105).
                Vector3 euler = m_originalLocalEuler + m_punch.Punch * EvaluatePunch(normalizedTime);
                uiItem.localEulerAngles = euler;
            }
        }

        internal override AnimationTargetProperty GetTargetPropertyId() { return AnimationTargetProperty.ROTATION; }
    }
}
