using System;
using UnityEngine;
using UnityEngine.UI;

namespace MelreRen {
    /// <summary>
    /// Handler para generar un "punch" en la propiedad "color" de un trget que es especificamente de tipo UI Graphic.
    /// </summary>
    [Serializable]
    public class UIAnimationGraphicPunchColorHandler : UIAnimationPunchColorHandler {
        /// <summary>
        /// Devuelve el color especificado por el target.
        /// </summary>
        public override Color GetColor(UnityEngine.Object target) { return ((Graphic) target).color; }

        /// <summary>
        /// Establece el color especificado por el target.
        /// </summary>
        public override void SetColor(UnityEngine.Object target, Color color) { ((Graphic) target).color = color; }

        /// <summary>
        /// Shares the GRAPHIC_COLOR id with the plain color handler; the cast in GetColor and
        /// SetColor throws if the target is not a Graphic.
        /// </summary>
        internal override AnimationTargetProperty GetTargetPropertyId() { return AnimationTargetProperty.GRAPHIC_COLOR; }
    }
}
