using System;
using UnityEngine;

namespace MelreRen {
    /// <summary>
    /// Handler para animar la propiedad "color" de un trget que es especificamente de tipo Renderer, incluyendo Materiales.
    /// </summary>
    [Serializable]
    public class UIAnimationRendererColorHandler : UIAnimationColorHandler {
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

            // The cached material is stored here but the color calls fetch the material again from
            // the target each time.
            m_targetMaterial = GetMaterialToChange(animation.Target);
        }

        /// <summary>
        /// Devuelve el color especificado por el target.
        /// </summary>
        public override Color GetColor(UnityEngine.Object target) {
            // si target = UnityEngine.Renderer
            Material mat = GetMaterialToChange(target);

            // A null material, meaning the target is not a Renderer, reads as default, which is
            // transparent black, so a saved original on such a target restores to that.
            return mat?.GetColor(m_colorPropertyId) ?? default;
        }

        /// <summary>
        /// Establece el color especificado por el target.
        /// </summary>
        public override void SetColor(UnityEngine.Object target, Color color) {
            // si target = UnityEngine.Renderer
            Material mat = GetMaterialToChange(target);

            // Writes to a non-Renderer target are silently ignored rather than throwing.
            if (mat != null) {
                mat.SetColor(m_colorPropertyId, color);
            }
        }

        Material GetMaterialToChange(UnityEngine.Object target) {
            Renderer rend = target as Renderer;
            
            // Renderer.material hands back a per-renderer material instance, so color changes here
            // leave the shared asset untouched; a non-Renderer target yields null.
            return rend?.material ?? null;
        }

        internal override AnimationTargetProperty GetTargetPropertyId() { return AnimationTargetProperty.MATERIAL_PROPERTY; }

        /// <summary>
        /// The sub-id is the serialized shader property id, so two handlers on the same renderer
        /// differ only through this value.
        /// </summary>
        public override int GetTargetSubPropertyId() { return m_colorPropertyId; }
    }
}
