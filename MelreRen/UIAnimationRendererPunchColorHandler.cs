using System;
using UnityEngine;

namespace MelreRen {
    /// <summary>
    /// Handler para generar un "punch" en la propiedad "color" de un trget que es especificamente de tipo Renderer, incluyendo Materiales.
    /// </summary>
    [Serializable]
    public class UIAnimationRendererPunchColorHandler : UIAnimationPunchColorHandler {
        /// <summary>
        /// NO USAR. ID del color a usar en propiedades personalizadas del material.
        /// </summary>
        [SerializeField]
        int m_colorPropertyId;

        /// <summary>
        /// ATENCIÓN! Si el objetivo de la animacion es un componente Renderer, durante la animación se llegue un material especial específico para la animación, y no tendrá
        /// ningún impacto en los materiales personalizados originales. Pero antes de iniciar la animación (y tan pronto esta finalice), deberías llamar a "SaveOriginalState" para tomar
        /// una copia de los valores originales y asegurar que la animación ignoren cualquier modificación subsecuente en el material original.
        /// </summary>
        Material m_targetMaterial;

        public override void SaveOriginalState(UIAnimation animation) {
            base.SaveOriginalState(animation);

            // The material is cached after the base save, while GetColor and SetColor still look
            // the material up from the target every call.
            m_targetMaterial = GetMaterialToChange(animation.Target);
        }

        /// <summary>
        /// Devuelve el color especificado por el target.
        /// </summary>
        public override Color GetColor(UnityEngine.Object target) {
            // si target = UnityEngine.Renderer
            Material mat = GetMaterialToChange(target);

            // Without a Renderer this returns default, transparent black, and that is what later
            // gets saved as the original color.
            return mat?.GetColor(m_colorPropertyId) ?? default;
        }

        /// <summary>
        /// Establece el color especificado por el target.
        /// </summary>
        public override void SetColor(UnityEngine.Object target, Color color) {
            // si target = UnityEngine.Renderer
            Material mat = GetMaterialToChange(target);

            // A missing material skips the write, so a punch on a wrong target type does nothing
            // visible.
            if (mat != null) {
                mat.SetColor(m_colorPropertyId, color);
            }
        }

        Material GetMaterialToChange(UnityEngine.Object target) {
            Renderer rend = target as Renderer;

            // Renderer.material returns a per-renderer instance, so punches never alter the shared
            // material asset; any target that is not a Renderer gives null.
            return rend?.material ?? null;
        }

        internal override AnimationTargetProperty GetTargetPropertyId() { return AnimationTargetProperty.MATERIAL_PROPERTY; }

        /// <summary>
        /// Reports the shader property id so handlers on the same renderer can be told apart by
        /// which color they drive.
        /// </summary>
        public override int GetTargetSubPropertyId() { return m_colorPropertyId; }
    }
}
