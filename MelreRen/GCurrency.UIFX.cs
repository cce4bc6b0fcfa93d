/*
 * Per-currency settings for the coin-fly effect and the coin counter, kept as public serialized
 * fields grouped under the UI FX header in the inspector.
 */
using DarkTonic.MasterAudio;
using MoreMountains.NiceVibrations;
using UnityEngine;

namespace MelreRen
{
    // The coin-fly and counter settings read by CurrencyFXUI and CoinText.
    public abstract partial class GCurrency
    {
        [Header("UI FX")]
        [Tooltip("Name of the icon registered on the coin view (UICurrencyIcon)")]
        public string Icon;
        public string CurrencyTextString;
        /// <summary>
        /// SoundGroup makes the inspector offer MasterAudio sound group names;
        /// GlobalCurrencies.PlayCurrencySound plays this name.
        /// </summary>
        [SoundGroup] public string Sound;
        [Tooltip("Above 0, the coin UI follows changes of this currency")]
        public float Time;
        public int ParticlePerCoin = 1;
        public int MaximumParticlesInScene;
        public float ParticleLifeTimeMultiplier = 1;
        public float SeparationDist;
        public AnimationCurve ScaleFactor;
        public float ScaleFactorMultiplier = 1;
        public float NotificationOnReachDelay;
        public HapticTypes NotificationOnReachStyle;
        public bool DisableSoundOnNoParticleChange;
        public int NumberOfLoopsForSound;
    }
}
