/*
 * Makes the camera trail this object's transform, easing rotation by a per-frame slerp and
 * position by damped smoothing, with field of view held at the base value.
 */
using UnityEngine;

namespace MelreRen.CameraSystem {
    public class CameraFollower : CameraHandler {
        [SerializeField] private float m_smoothTime;
        [SerializeField] private float m_rotationSpeed;

        private Vector3 m_velocity;

        public override void EnableHandler() {
            Info.Rotation = transform.rotation;
            Info.Position = transform.position;
            // Clearing the carried velocity keeps a re-enabled follower from resuming with speed
            // left over from its last use.
            m_velocity = Vector3.zero;

            Info.Fov = m_baseFov;
        }

        public override void UpdateHandler() {
            Info.Rotation = Quaternion.Slerp(Info.Rotation, transform.rotation, m_rotationSpeed * Time.deltaTime);

            Info.Position = Vector3.SmoothDamp(Info.Position, transform.position,
                ref m_velocity, m_smoothTime);

            Info.Fov = m_baseFov;
        }

        public override void DisableHandler() { }
    }
}
