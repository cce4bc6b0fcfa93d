using System.Collections;
using DarkTonic.MasterAudio;
using TMPro;
using UnityEngine;
using MelreRen;
using DG.Tweening;

/// <summary>
/// transfers a particle to its following coin after traveling via animation.
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public partial class CurrencyFXUI : MonoBehaviour
{
    private ParticleSystem           m_system;
    private ParticleSystem.Particle[]m_particles;

    [SerializeField]                  private Transform      m_posToReach;
    [SerializeField]                  private EasingType     m_easingType;
    [SerializeField]                  private float          m_startLifetime;
    [SoundGroup] [SerializeField]     private string         m_sound;
    [SoundGroup] [SerializeField]     private string         m_spawnSound;
    [SerializeField]                  private TMP_Text       m_textCoin;
    [SerializeField]                  private CanvasGroup    m_textGroup;
                  private                   int             m_lastParticleAmount;
    [SerializeField]                  private GCurrency      m_currency;
                  private                   Vector3         m_originalScale;

                  private                   UIView          m_uiView;
                  private                   Tween           m_lastPunchTween;
                  private                   Sequence        m_textSequence;
    public Transform PosToReach
    {
        get => m_posToReach;
        set => m_posToReach = value;
    }

    static float                       m_lastHapticTime;


    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
    static void RunOnStart()
    {
#if !UNITY_EDITOR
        CombatManager.onFightStart += () => m_lastHapticTime = 0;
        CombatManager.onFightEnd += () => m_lastHapticTime   = 0;
#endif
    }

    /// Start is called before the first frame update
    void Start()
    {
        UIViewManager.GetView<ScreenView>("GameView")
                 .OnShowOrAlreadyShow(() =>
                 {
                     m_uiView = UIViewManager.GetView<ScreenView>("coinView");
                     InitIfNecessary();
                 });
    }

    void InitIfNecessary()
    {
        if (m_system == null)
        {
            m_system         = GetComponent<ParticleSystem>();
            m_particles      = new ParticleSystem.Particle[m_system.main.maxParticles];
            m_originalScale  = m_posToReach.localScale;
            m_posToReach     = m_uiView.GetComponent<ScreenView>().GetItem(m_currency.Icon);

            if (m_currency.Time > 0)
                GlobalCurrencies.Instance.OnCurrencyChanged += OnCurrencyChanged;
        }
    }


    void LateUpdate()
    {
        // Nothing to steer until the game view has shown and InitIfNecessary has run.
        if (!this || m_system == null) return;

        var numParticlesAlive                                          = m_system.GetParticles(m_particles);
        if (numParticlesAlive != m_lastParticleAmount) HandleParticleChange(numParticlesAlive);

        var separationDist = m_currency.SeparationDist;

        for (var i = 0; i < numParticlesAlive; i++)
        {
            var followingPos = m_posToReach.GetComponent<UICurrencyIcon>().transform;
            m_particles[i].remainingLifetime          -= Time.deltaTime * m_currency.ParticleLifeTimeMultiplier;
            if (m_particles[i].remainingLifetime <= 0) continue;

            var particlePosition = m_system.transform.TransformPoint(m_particles[i].position);

            var lerpVal = 1 - (m_particles[i].remainingLifetime / m_startLifetime);

            var easingVal = EaseFunction.GetEasingFunction(m_easingType)(lerpVal, 1);

            var finalPos = Vector3.Lerp(particlePosition, followingPos.position, easingVal);

            var scaleFactor = CurveFunctions.Evaluate(m_currency.ScaleFactor,
                                                      time: lerpVal,
                                                      multiplier: m_currency.ScaleFactorMultiplier);
#if !UNITY_EDITOR
            if (lerpVal >= 0.99f)
            {
                if (m_lastHapticTime <= 0)
                {
                    m_lastHapticTime = Time.time + m_currency.NotificationOnReachDelay;
                    GameVibration.HapticNotification(m_currency.NotificationOnReachStyle);
                }
                else if (m_lastHapticTime <= Time.time) m_lastHapticTime = 0;
            }
#endif
            finalPos += new Vector3(1, 1) * Mathf.Sin(lerpVal * separationDist * 25) / 30;


            m_particles[i].position = m_system.transform.InverseTransformPoint(finalPos);
            m_particles[i].startSize = Mathf.Lerp(m_particles[i].startSize, 0,
                                                  scaleFactor * Time.deltaTime);
        }
        

        m_system.SetParticles(m_particles, numParticlesAlive);
    }

    void HandleParticleChange(int numParticlesAlive)
    {
        if (Mathf.Abs(numParticlesAlive - m_lastParticleAmount) / 2 == 1)
        {
            if (!m_currency.DisableSoundOnNoParticleChange)
                GlobalCurrencies.Instance.PlayCurrencySound(m_currency);
        }
        else
        {
            if (m_lastPunchTween == null || m_lastPunchTween.CompletedLoops() >= m_currency.NumberOfLoopsForSound)
            {
                if (!m_currency.DisableSoundOnNoParticleChange)
                    m_lastPunchTween =
                        GlobalCurrencies.Instance.PlayCurrencySound(m_currency);
            }
        }

        m_lastParticleAmount = numParticlesAlive;
    }

    public void Play(int coinToGive, bool displayText = false, int cycleCount = 10, int particlePerCycle = 1)
    {
        var displayableTextString = m_currency.CurrencyTextString;

        m_textCoin.richText = true;
        m_textCoin.text     = $"+{displayableTextString}{coinToGive}";
        m_textCoin.enabled  = displayText;
        m_textGroup.enabled = displayText;
        m_textGroup.alpha   = 0;
        m_textSequence?.Kill();
        if (displayText)
            m_textSequence = DOTween.Sequence().Append(m_textGroup.DOFade(1, 0.2f)).AppendInterval(m_startLifetime)
                                    .Append(m_textGroup.DOFade(0, 0.2f));

        if (coinToGive <= 0 || m_currency.ParticlePerCoin == 0) FinallyIncrement(coinToGive);
        else
        {
            if (coinToGive > cycleCount * m_currency.ParticlePerCoin)
            {
                var emissionRate = m_system.emission.rateOverTime.constant;

                var numParticleEmitted =
                    (int) (m_startLifetime *
                           emissionRate); //number of particles emitted in startLifeTime seconds.

                cycleCount =
                    (Mathf.CeilToInt(
                         (float) coinToGive / numParticleEmitted));

                particlePerCycle =
                    (coinToGive / (m_currency.ParticlePerCoin * cycleCount)) + 1;

                StartCoroutine(CoinIncrementAfterDelay(m_startLifetime + 0.1f/*wait for coin to reach destination*/, coinToGive));
            }
            else
            {
                if (particlePerCycle <= 0) particlePerCycle  = Mathf.CeilToInt(coinToGive / cycleCount);
                if (cycleCount       <  coinToGive) cycleCount = coinToGive;

                StartCoroutine(CoinIncrement(coinToGive));
            }
        }
    }

    IEnumerator CoinIncrement(int coinToGive)
    {
        var spawnPosition = m_currency.ParticlePerCoin < 0
                    ? GlobalCurrencies.Instance.Text.GetComponent<RectTransform>().position
                    : m_posToReach.GetComponent<RectTransform>().position;

        var emission = m_system.emission;


        var timing = ((m_startLifetime / m_currency.MaximumParticlesInScene) * (coinToGive + 1)) *
                     m_currency.ParticlePerCoin;


        for (var j = 0; j < coinToGive + 1; j++)
        {
            var burst = new ParticleSystem.Burst(0.0f, 1);
            m_system.transform.position = spawnPosition;

            emission.SetBurst(0, burst);

            m_system.Emit(1);

            yield return new WaitForSeconds(timing);
        }

        yield return new WaitForSeconds(m_startLifetime); //wait for the last coin to reach destination
        FinallyIncrement(coinToGive);
    }

    IEnumerator CoinIncrementAfterDelay(float lifeTime, int coinToGive)
    {
        yield return new WaitForSeconds(lifeTime);
        FinallyIncrement(coinToGive);
    }
}
