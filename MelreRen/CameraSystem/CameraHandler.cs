/*
 * Base for camera sources: a manager calls UpdateHandler and then reads the pose in Info, and each
 * handler draws its own axes in the editor when selected.
 */
using UnityEngine;

namespace MelreRen.CameraSystem {
    public abstract class CameraHandler : MonoBehaviour {
        /// <summary>
        /// It is not serialized, so each instance builds its own pose object at runtime; subclasses
        /// may replace it.
        /// </summary>
        [field: System.NonSerialized] public CameraInfo Info { get; protected set; } = new CameraInfo();
        [SerializeField] protected float m_baseFov = 91f;

        public virtual void EnableHandler() { }
        public abstract void UpdateHandler();
        public abstract void DisableHandler();

        void OnDrawGizmosSelected() {
            Gizmos.DrawWireSphere(transform.position, .1f);
            Gizmos.DrawLine(transform.position, transform.position + transform.up * .4f);
            Gizmos.color = Color.blue;
            Gizmos.DrawLine(transform.position, transform.position + transform.forward * .4f);
            Gizmos.color = Color.red;
            Gizmos.DrawLine(transform.position, transform.position + transform.right * .4f);
        }
    }
}
