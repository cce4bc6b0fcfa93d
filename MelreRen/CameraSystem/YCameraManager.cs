/*
 * Drives one Unity camera from the active handler on each LateUpdate. With no blend running, it
 * copies the handler's pose straight onto the camera. After SwitchToNewCamera, it eases from a
 * frozen snapshot of the camera toward the new handler's live pose over the given duration. The
 * timer and duration fields decide which of these two modes each frame uses.
 */
using UnityEngine;

namespace MelreRen.CameraSystem {
    public class YCameraManager : MonoBehaviour {
        [SerializeField] private Camera m_camera;
        [SerializeField] private CameraHandler m_startCameraHandler;

        private CameraHandler m_currentHandler;
        private CameraHandler m_targetHandler;

        private CameraInfo m_interruptCameraInfo;
        private float m_currentSwitchDuration;
        private float m_currentSwitchTimer;

        private bool m_isSwitching;
        private bool m_isInterrupted;

        private EasingType m_easing;

        void Awake() {
            m_currentHandler = m_startCameraHandler;
            m_camera.transform.rotation = Quaternion.identity;
            m_currentHandler.EnableHandler();
            m_targetHandler = m_currentHandler;
        }

        public void SetStartCameraHandler(CameraHandler handler) {
            m_currentHandler.DisableHandler();
            m_currentHandler = m_startCameraHandler = handler;
            // The blend timer is left alone, so a blend already running continues toward this
            // handler.
            m_camera.transform.rotation = Quaternion.identity;
            m_currentHandler.EnableHandler();
            m_targetHandler = m_currentHandler;
        }

        void LateUpdate() {
            // Both fields start at zero, so this direct-follow branch runs before any switch and
            // once a blend's timer reaches its duration. A zero duration gives an instant cut
            // here.
            if (m_currentSwitchTimer >= m_currentSwitchDuration) {
                if (m_isSwitching) {
                    m_isSwitching = false;
                    m_isInterrupted = false;
                }

                m_currentHandler.UpdateHandler();

                m_camera.transform.position = m_currentHandler.Info.Position;
                m_camera.transform.rotation = m_currentHandler.Info.Rotation;
                m_camera.fieldOfView = m_currentHandler.Info.Fov;

                return;
            }

            // A blend starts from the pose captured by SwitchToNewCamera.
            CameraInfo originCameraInfo = m_isInterrupted ? m_interruptCameraInfo : GetCurrentCameraInfo();
            // The timer grows only after the camera is set, so the first blend frame shows the
            // snapshot. With duration 1 and 0.25 s frames, percent runs 0, 0.25, 0.5, 0.75, and
            // then the follow branch places the camera exactly.
            float percent = m_currentSwitchTimer / m_currentSwitchDuration;
            // Any other easing value leaves the blend linear in time.
            float alpha = percent;

            switch (m_easing) {
                case EasingType.Sigmoid:
                    alpha = Easing.Get(EasingType.Sigmoid)(percent);
                    break;
                case EasingType.Linear:
                    alpha = Mathf.Lerp(0, 1, percent);
                    break;
            }

            // The handler keeps updating during the blend, so the end point tracks its moving
            // pose.
            m_currentHandler.UpdateHandler();

            // Every method that sets one handler field sets the other to the same handler, so
            // either choice here reads the same pose.
            CameraInfo newInfo = LerpCameraInfo(originCameraInfo, m_isSwitching ? m_targetHandler.Info : m_currentHandler.Info, alpha);

            RefreshCamera(newInfo);

            m_currentSwitchTimer += Time.deltaTime;
        }

        public void SwitchToNewCamera(CameraHandler cameraHandler, float duration = 1f, EasingType easing = EasingType.Sigmoid) {
            // The camera's current pose is frozen as the blend origin, so a switch during a blend
            // starts from the pose it interrupts and the camera never jumps.
            m_isInterrupted = true;
            // GetCurrentCameraInfo returns a new object, so this snapshot stays fixed while the
            // camera moves.
            m_interruptCameraInfo = GetCurrentCameraInfo();

            m_currentHandler.DisableHandler();
            cameraHandler.EnableHandler();

            m_currentSwitchTimer = 0;
            m_currentHandler = cameraHandler;
            m_targetHandler = cameraHandler;

            m_currentSwitchDuration = duration;
            m_isSwitching = (m_currentSwitchDuration != 0);
            m_easing = easing;
        }

        private void RefreshCamera(Vector3 pos, Quaternion rot, float fov) {
            m_camera.transform.position = pos;
            m_camera.transform.rotation = rot;
            m_camera.fieldOfView = fov;
        }

        private void RefreshCamera(CameraInfo cameraInfo) {
            m_camera.transform.position = cameraInfo.Position;
            m_camera.transform.rotation = cameraInfo.Rotation;
            m_camera.fieldOfView = cameraInfo.Fov;
        }

        private CameraInfo LerpCameraInfo(CameraInfo ci1, CameraInfo ci2, float alpha) {
            // Building a new object each frame leaves both source poses untouched.
            return new CameraInfo {
                Position = Vector3.Lerp(ci1.Position, ci2.Position, alpha),
                Rotation = Quaternion.Slerp(ci1.Rotation, ci2.Rotation, alpha),
                Fov = Mathf.Lerp(ci1.Fov, ci2.Fov, alpha)
            };
        }

        private CameraInfo GetCurrentCameraInfo() {
            return new CameraInfo {
                Position = m_camera.transform.position,
                Rotation = m_camera.transform.rotation,
                Fov = m_camera.fieldOfView
            };
        }
    }

    public class CameraInfo {
        public Vector3 Position;
        public Quaternion Rotation;
        public float Fov;
    }
}
