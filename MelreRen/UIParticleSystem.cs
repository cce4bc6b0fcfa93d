/*
 * Plays the ParticleSystem on this GameObject when its view starts showing, and once the view is
 * fully hidden, stops it and its children with the inspector-chosen stop behaviour.
 */
using UnityEngine;

namespace MelreRen
{
    [AddComponentMenu("MelreRen/UIBehaviours/UI Particle System")]
    public class UIParticleSystem : UIBehaviour
    {
        [SerializeField]
        private ParticleSystemStopBehavior  m_stopBehavior;

        private ParticleSystem m_particleSystem;

        protected void Awake()
        {
            m_particleSystem = GetComponent<ParticleSystem>();
        }

        public override void OnShow()
        {
            m_particleSystem.Play();
        }

        public override void OnHidden()
        {
            m_particleSystem.Stop(true, m_stopBehavior);
        }
    }
}
