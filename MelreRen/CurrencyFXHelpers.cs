/*
 * Small helpers for the currency effects: a curve sampled and scaled, a haptic pulse through Nice
 * Vibrations, static fight start and end hooks, and a DOTween scale punch.
 */
using System;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using UnityEngine;

namespace MelreRen
{
    public static class CurveFunctions
    {
        /// <summary>
        /// The result is the curve's value scaled linearly; for example, a curve value of 0.5 with
        /// a multiplier of 2 gives 1.
        /// </summary>
        public static float Evaluate(AnimationCurve curve, float time, float multiplier)
        {
            return curve.Evaluate(time) * multiplier;
        }
    }

    public static class GameVibration
    {
        public static void HapticNotification(HapticTypes type)
        {
            MMVibrationManager.Haptic(type);
        }
    }

    // A game's fights raise these.
    public static class CombatManager
    {
        public static Action onFightStart;
        public static Action onFightEnd;
    }

    // Punches the text's scale when the value it shows changes.
    public class AutoTextAnimation : MonoBehaviour
    {
        [SerializeField] private float m_punchScale = 0.2f;
        [SerializeField] private float m_duration = 0.3f;

        private Tween m_tween;

        public void PlayAnimation()
        {
            // Kill(true) completes the running punch before killing it, so the text is back at its
            // rest scale before the next punch starts.
            m_tween?.Kill(true);
            m_tween = transform.DOPunchScale(Vector3.one * m_punchScale, m_duration);
        }
    }
}
